// Stands in for MvvmCross 5's Json plugin (MvvmCross.Plugins.Json): a JSON text serializer on Newtonsoft.Json,
// which the Android setup uses to carry view-model requests.
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;
using Newtonsoft.Json;

namespace MvvmCross.Plugins.Json
{
    public interface IMvxJsonConverter : IMvxTextSerializer
    {
    }

    public class MvxJsonConverter : IMvxJsonConverter
    {
        public T DeserializeObject<T>(string inputText) => JsonConvert.DeserializeObject<T>(inputText);

        public string SerializeObject(object toSerialise) => JsonConvert.SerializeObject(toSerialise);
    }

    /// <summary>The plugin is portable: loading it registers the converter.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded() => Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
    }
}
