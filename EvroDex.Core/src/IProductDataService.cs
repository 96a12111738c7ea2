using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvroDex.Core
{
    /// <summary>
    /// Service to handle <see cref="Product" />-related data access.
    /// </summary>
    public interface IProductDataService
    {
        /// <summary>
        /// Fetches all products from the datastore (e.g. database/file system).
        /// </summary>
        /// <returns>The products.</returns>
        Task<IList<Product>> FetchProducts();
    }
}
