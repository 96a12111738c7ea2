/*
 * Pairs an awaited load with synchronous product queries by device id, category and family, where
 * some calls take an enableFilter flag that can turn filtering off.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvroDex.Core;

namespace EvroDex.Core
{
    public interface IProductProcessService
    {
        Task LoadAll();

        Product GetByDeviceId(string id, bool enableFilter = true);

        IList<Product> GetAllFilteredProducts();

        IList<Product> GetAllFilteredProducts(string category);

        IList<Product> GetAllFilteredProducts(string category, string family);

        IList<string> GetCategories(bool enableFilter = true);

        IList<string> GetAllFilteredFamilies(string category);

        /// <summary>
        /// Checks a single product id against the filter criteria.
        /// </summary>
        bool DoesProductMatchFilterCriteria(string productId);

        string GetPreviewImagePathForProduct(Product product);
    }
}
