/*
 * Android configuration service that reports the app build as a distribution build.
 */
using EvroDex.Core;

namespace EvroDex.UI.Droid
{
    public class ConfigurationService : AbstractConfigurationService
    {
        public ConfigurationService()
        {

        }

        public override AppBuildConfig BuildConfig => AppBuildConfig.Distribution;
    }
}
