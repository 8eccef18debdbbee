/*
 * Loads the port for the application listener from server_port.dat, falling back to 9999 when the
 * file is missing, unreadable, not a number or not positive.
 */
using System;
using System.IO;
using System.Text;

namespace BravoZo
{
    class FileIO
    {
        private const string FileName = "server_port.dat";

        public FileIO()
        {
            // Only the first five bytes are read, which is room for a five-digit port number.
            Byte[] buff = new Byte[5];

            try
            {
                using (FileStream fs = File.Open(FileName, FileMode.Open, FileAccess.Read))
                {
                    fs.Read(buff, 0, buff.Length);
                    ServerSettings.ServerPort = Convert.ToInt32(Encoding.ASCII.GetString(buff));

                    if (ServerSettings.ServerPort <= 0)
                    {
                        ServerSettings.ServerPort = 9999;
                    }
                }
            }
            catch
            {
                ServerSettings.ServerPort = 9999;
            }
        }

    }
}
