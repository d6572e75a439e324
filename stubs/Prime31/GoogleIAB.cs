// Stand-in for Prime31's GoogleIAB (Google Play billing): there is no store here, so billing
// answers "not supported" and nothing is paid. Only a test's own call to DeclareSupportedForTest
// makes it supported, with the product catalogue that IAP.requestProductData then answers from.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		internal static List<IAPProduct> catalogue;

		/// <summary>Test only: billing supported with this catalogue; null makes it unsupported again.</summary>
		public static void DeclareSupportedForTest(List<IAPProduct> products)
		{
			catalogue = products;
		}

		public static void init(string publicKey)
		{
			if (catalogue != null)
			{
				GoogleIABManager.billingSupported();
			}
			else
			{
				GoogleIABManager.billingNotSupported("Billing is not supported on this device");
			}
		}

		public static void enableLogging(bool shouldEnable)
		{
			Debug.Log("GoogleIAB: logging " + (shouldEnable ? "on" : "off"));
		}
	}
}
