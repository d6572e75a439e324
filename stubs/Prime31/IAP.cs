// Stand-in for Prime31's IAP (cross-store product queries): answers from the catalogue a test
// declared through GoogleIAB, the requested products that it holds in the order asked; with no
// billing the answer is null.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class IAP
	{
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			if (GoogleIAB.catalogue == null)
			{
				completionHandler(null);
				return;
			}
			List<IAPProduct> products = new List<IAPProduct>();
			foreach (string sku in androidSkus)
			{
				IAPProduct product = GoogleIAB.catalogue.Find(p => p.productId == sku);
				if (product != null)
				{
					products.Add(product);
				}
			}
			completionHandler(products);
		}
	}
}
