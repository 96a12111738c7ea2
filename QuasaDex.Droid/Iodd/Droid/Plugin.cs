/*
 * Registers the Iodd services with the MvvmCross container as lazily constructed singletons. Each
 * service is built on its first resolve, and that instance is shared by every later resolve.
 * Because construction waits for that first resolve, services that take others from this list in
 * their constructors can be registered in any order here.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using QuasaDex.Iodd.Serialization;

namespace QuasaDex.Iodd.Droid
{
    /// <summary>
    /// Android part of the Iodd plugin: registers the Iodd services, each as a single instance,
    /// and the file-stream service that reads the CSDD files from the app's assets.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        /// <summary>
        /// Must run before any of these interfaces is resolved, since resolving an unregistered
        /// interface fails in the container.
        /// </summary>
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMCsddFileStreamService, NMCsddFileStreamService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddSerializationService, NMCsddSerializationService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddStandardService, NMCsddStandardService>();
            Mvx.LazyConstructAndRegisterSingleton<INMTextResolvingService, NMTextResolvingService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddDatatypeQueryService, NMCsddDatatypeQueryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMValueDefinitionService, NMValueDefinitionService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddVariableValueDefinitionQueryService, NMCsddVariableValueDefinitionQueryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddProcessDataQueryService, NMCsddProcessDataQueryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddProcessDataRefQueryService, NMCsddProcessDataRefQueryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddEventQueryService, NMCsddEventQueryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddErrorQueryService, NMCsddErrorQueryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddUnitQueryService, NMCsddUnitQueryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMCsddDisplayFormatService, NMCsddDisplayFormatService>();
            Mvx.LazyConstructAndRegisterSingleton<INMDefaultValueStringParserService, NMDefaultValueStringParserService>();
            Mvx.LazyConstructAndRegisterSingleton<INMKeyValueRepositoryService, NMKeyValueRepositoryService>();
            Mvx.LazyConstructAndRegisterSingleton<INMValueReferenceService, NMValueReferenceService>();
            // As a singleton, this service is one shared instance for every resolver, together
            // with whatever state it holds.
            Mvx.LazyConstructAndRegisterSingleton<INMMasterCacheService, NMMasterCacheService>();
            Mvx.LazyConstructAndRegisterSingleton<INMMenuBuilderService, NMMenuBuilderService>();
            Mvx.LazyConstructAndRegisterSingleton<INMProcessDataMenuBuilderService, NMProcessDataMenuBuilderService>();
            Mvx.LazyConstructAndRegisterSingleton<INMValueRepresentationService, NMValueRepresentationService>();
            Mvx.LazyConstructAndRegisterSingleton<INMValueDisplayStringService, NMValueDisplayStringService>();
        }
    }
}
