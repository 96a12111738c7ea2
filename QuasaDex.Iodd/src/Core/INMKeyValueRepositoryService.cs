/*
 * Keeps values per value reference, with a try-get lookup, Set and Clear.
 */
using MvvmCross.Platform.Platform;

namespace QuasaDex.Iodd.Core
{
    public interface INMKeyValueRepositoryService
    {
        bool TryGetStoredVariableValue(IValueReference valueReference, out object value);
        void Set(IValueReference valueReference, object value);
        void Clear();
    }
}
