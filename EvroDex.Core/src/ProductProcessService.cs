/*
 * Caches the product list, fetched once from the data service, and answers catalog queries over it
 * while hiding products whose category the user has filtered out. The filtered queries all build
 * on GetAllFilteredProducts, which reads the user's filter on every call, so a changed preference
 * applies at once. Until LoadAll finishes, every query returns an empty result.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace EvroDex.Core
{
    public class ProductProcessService : IProductProcessService
    {
        private readonly IProductDataService _productDataService;
        private readonly IUserPreferencesService _userPreferenceService;

        private IList<Product> _loadedProducts;

        public ProductProcessService(IProductDataService productDataService, IUserPreferencesService userPreferenceService)
        {
            _productDataService = productDataService;
            _userPreferenceService = userPreferenceService;
        }

        public IList<Product> GetAllFilteredProducts()
        {
            // Products whose Category appears in FilteredCategories are dropped; with "A"
            // filtered, a product in "A" is left out of every filtered result.
            IList<Product> products = _loadedProducts ?? new List<Product>();

            var filter = _userPreferenceService.FilteredCategories;
            return products
                .Where(x => !filter.Contains(x.Category))
                .ToList();
        }

        public IList<Product> GetAllFilteredProducts(string category)
        {
            return GetAllFilteredProducts()
                .Where(x => string.Equals(x.Category, category))
                .ToList();
        }

        public IList<Product> GetAllFilteredProducts(string category, string family)
        {
            return GetAllFilteredProducts()
                .Where(x => string.Equals(x.Category, category) &&
                    string.Equals(x.Family, family))
                .ToList();
        }

        public IList<string> GetCategories(bool enableFilter = true)
        {
            IList<Product> products = _loadedProducts ?? new List<Product>();

            // With the filter on, categories come from the filtered list, so a hidden category is
            // not returned.
            if (enableFilter)
            {
                products = GetAllFilteredProducts();
            }

            return products
                .Select(x => x.Category)
                .Distinct()
                .ToList();
        }

        public IList<string> GetAllFilteredFamilies(string category)
        {
            return GetAllFilteredProducts(category)
                .Select(x => x.Family)
                .Distinct()
                .ToList();
        }

        public Product GetByDeviceId(string id, bool enableFilter = true)
        {
            IList<Product> products = _loadedProducts ?? new List<Product>();

            if (enableFilter)
            {
                // With the filter on, a product in a hidden category is not found, and
                // DoesProductMatchFilterCriteria relies on this.
                products = GetAllFilteredProducts();
            }

            return products.FirstOrDefault(x => string.Equals(x.Id, id));
        }

        public bool DoesProductMatchFilterCriteria(string productId)
        {
            return GetByDeviceId(productId) != null;
        }

        public async Task LoadAll()
        {
            // Fetches only while the cache is null; if the data service returned null, the next
            // call tries again.
            if (_loadedProducts == null)
            {
                _loadedProducts = await _productDataService.FetchProducts();
            }
        }

        public string GetPreviewImagePathForProduct(Product product)
        {
            return product.PreviewImage;
        }
    }
}
