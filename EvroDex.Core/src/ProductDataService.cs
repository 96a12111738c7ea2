/*
 * Loads the device product list from a bundled JSON asset on a background task, returning null
 * when the file cannot be opened, read or parsed.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

using MvvmCross.Platform;

namespace EvroDex.Core
{
    public class ProductDataService : IProductDataService
    {
		private const string _productsDataFileName = "DeviceDatabase.json";

		private readonly IAssetFileStreamService _assetStreamService;
        private readonly IJsonConverterService _jsonConverterService;

        public ProductDataService(
            IAssetFileStreamService assetStreamService,
            IJsonConverterService jsonConverterService)
        {
            _assetStreamService = assetStreamService;
			_jsonConverterService = jsonConverterService;
        }

		public async Task<IList<Product>> FetchProducts()
		{
			return await ReadProducts(_productsDataFileName);
		}

        private Task<IList<Product>> ReadProducts(string fileName)
        {
            return Task.Run(() =>
			{
                IList<Product> products = null;

				try
				{
					// A null or unreadable stream skips parsing and leaves products null.
					Stream stream = _assetStreamService.Open(fileName);
                    if (stream != null && stream.CanRead)
					{
						using (var sr = new StreamReader(stream, Encoding.UTF8))
						{
							var singleJsonFileContents = sr.ReadToEnd();
							// The whole file is read as UTF-8 and parsed in one pass into a list
							// of Product.
							products = _jsonConverterService.Deserialize<IList<Product>>(singleJsonFileContents);
						}
					}
				}
				catch (System.Exception e)
				{
					// Errors are logged and swallowed, so callers get null instead of an exception
					// and must check for it.
					Mvx.Error("ERROR: Failed to read list data from {0} with exception: {1}", fileName, e);
				}
                return products;
            });
        }
    }
}
