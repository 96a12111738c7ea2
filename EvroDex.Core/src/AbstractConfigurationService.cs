/*
 * Base for configuration services: subclasses supply the build configuration, and only a Develop
 * build turns on debug messages in exception alerts.
 */
namespace EvroDex.Core
{
	public abstract class AbstractConfigurationService : IConfigurationService
	{
		public abstract AppBuildConfig BuildConfig { get; }

        public bool UseDebugMessagesInExceptionAlerts
        {
            get
            {
                return (BuildConfig == AppBuildConfig.Develop) ? true : false;
            }
        }

		protected AbstractConfigurationService ()
		{
		}
	}
}
