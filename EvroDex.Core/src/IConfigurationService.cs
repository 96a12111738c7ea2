/*
 * Reports the build configuration and whether exception alerts include debug messages.
 */
namespace EvroDex.Core
{
	public enum AppBuildConfig
	{
		Develop,
		Distribution
	}

	public interface IConfigurationService
	{
		AppBuildConfig BuildConfig { get; }

		bool UseDebugMessagesInExceptionAlerts { get; }
	}
}
