/*
 * Holds web address constants for the shop, specification and imprint pages; the first two hold
 * the same value.
 */
namespace EvroDex.Core
{
	public static class Constants
	{
		public const string FennobexShopUrl = "http://www.vendor.example/product-finder/safety/";
		public const string SpecificationUrl = "http://www.vendor.example/product-finder/safety/";
		public const string ImprintUrl = "https://www.vendor.example/contact-2/";
	}
}
