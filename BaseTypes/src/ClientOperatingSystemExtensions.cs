/*
 * Maps each client operating system to the broad device class it runs on, so callers can branch on
 * desktop versus mobile.
 */
namespace BaseTypes
{
    public static class ClientOperatingSystemExtensions
    {
        public static ClientDeviceType ToClientDeviceType(this ClientOperatingSystem operatingSystem)
        {
            switch (operatingSystem)
            {
                case ClientOperatingSystem.Windows:
                case ClientOperatingSystem.H5:
                    return ClientDeviceType.Desktop;
                case ClientOperatingSystem.Android:
                case ClientOperatingSystem.iOS:
                    return ClientDeviceType.Mobile;
                // Undefined and any value outside the named members, such as a cast integer, fall
                // through to Undefined.
                default:
                    return ClientDeviceType.Undefined;
            }
        }
    }
}
