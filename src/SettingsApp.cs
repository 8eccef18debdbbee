/*
 * Holds the connection settings as shared static fields, all strings except AutoStart.
 */
namespace BravoZo
{
    static class SettingsApp
    {
        public const string NAME_APP = "BravoZo";
        public const string VER_APP = "1.0";

        /// <summary>
        /// "0" means serial port and "1" means TCP/IP, matching how Form2 reads and writes it.
        /// </summary>
        public static string ConnectionType;
        public static string ComName;
        public static string Speed;
        public static string IPAddress;
        public static string IPPort;
        public static bool AutoStart;

        public static void SetDefaultSettings()
        {
            ConnectionType = "0";
            ComName = "COM1";
            Speed = "9600";
            IPAddress = "127.0.0.1";
            IPPort = "6001";
            AutoStart = false;
        }
    }
}
