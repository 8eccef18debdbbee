/*
 * Keeps the device name passed to SetDeviceInformation in one shared static field.
 */
namespace BravoZo
{
    static class DeviceInformation
    {
        public static string DeviceName;

        public static void SetDeviceInformation(string deviceName, int deviceType)
        {
            DeviceName = deviceName;
        }
    }
}
