/*
 * Client device classes and operating systems; Undefined is zero in both, so default values read
 * as unknown.
 */
namespace BaseTypes
{
    public enum ClientDeviceType
    {
        Undefined = 0,
        Desktop,
        Mobile
    }

    public enum ClientOperatingSystem
    {
        Undefined = 0,
        Windows,
        Android,
        iOS,
        H5
    }
}
