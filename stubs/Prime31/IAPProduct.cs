// Stand-in for Prime31's IAPProduct: a store product as the game reads it.
namespace Prime31
{
	public class IAPProduct
	{
		public string productId;
		public string price;
		public string currencyCode;
	}
}
