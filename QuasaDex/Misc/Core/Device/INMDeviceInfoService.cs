namespace QuasaDex.Misc.Core.Device
{
    /// <summary>
    /// Tells the platform and form factor of the device the app runs on.
    /// </summary>
    public interface INMDeviceInfoService
    {
        NMPlatform Platform { get; }

        NMFormFactor FormFactor { get; }
    }
}
