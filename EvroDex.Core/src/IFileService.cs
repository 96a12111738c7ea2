using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvroDex.Core
{
    /// <summary>
    /// Service for managing files
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Generic over T so any serializable list can be stored under a file name; SaveList and
        /// ReadList must use the same name and type.
        /// </summary>
        Task<IList<T>> ReadList<T>(string fileName);
        Task SaveList<T>(IList<T> list, string fileName);
    }
}
