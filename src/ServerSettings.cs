/*
 * Holds the server port number in one shared static field.
 */
namespace BravoZo
{
    static class ServerSettings
    {
        public static int ServerPort;
    }
}
