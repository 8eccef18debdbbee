/*
 * Checks persistence. A FileIO constructor loads server_port.dat into ServerSettings.ServerPort,
 * falling back to 9999, and SettingsIO writes every SettingsApp field to settings.xml and reads it
 * back. All tests share static fields and files in the working directory, so parallel test runs
 * are turned off for the whole assembly.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BravoZo.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ServerPortIsReadFromFileElse9999()
        {
            File.WriteAllText("server_port.dat", "8123");
            new FileIO();
            Assert.Equal(8123, ServerSettings.ServerPort);

            // Non-numeric text and zero both give the 9999 fallback, as the missing file does
            // below.
            foreach (string bad in new[] { "port", "0" })
            {
                File.WriteAllText("server_port.dat", bad);
                new FileIO();
                Assert.Equal(9999, ServerSettings.ServerPort);
            }

            File.Delete("server_port.dat");
            new FileIO();
            Assert.Equal(9999, ServerSettings.ServerPort);
        }

        [Fact]
        public void WrittenSettingsReadBackAndMissingFileThrows()
        {
            SettingsIO settIO = new SettingsIO();
            SettingsApp.ConnectionType = "1";
            SettingsApp.ComName = "/dev/ttyS1";
            SettingsApp.Speed = "115200";
            SettingsApp.IPAddress = "127.0.0.1";
            SettingsApp.IPPort = "6002";
            SettingsApp.AutoStart = true;
            settIO.WriteSettingsToXML();

            // Resetting to the defaults first shows that each value asserted below came from the
            // file.
            SettingsApp.SetDefaultSettings();
            settIO.ReadSettingsFromXML();
            Assert.Equal("1", SettingsApp.ConnectionType);
            Assert.Equal("/dev/ttyS1", SettingsApp.ComName);
            Assert.Equal("115200", SettingsApp.Speed);
            Assert.Equal("127.0.0.1", SettingsApp.IPAddress);
            Assert.Equal("6002", SettingsApp.IPPort);
            Assert.True(SettingsApp.AutoStart);

            File.Delete("settings.xml");
            // Once the file is deleted, reading throws instead of falling back to the defaults.
            Assert.Throws<FileNotFoundException>(() => settIO.ReadSettingsFromXML());
        }
    }
}
