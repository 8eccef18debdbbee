/*
 * Runs the bridge end to end over loopback TCP, with the test playing both the POS application and
 * the printer, and also checks the parser on its own. The first test starts the five Communication
 * worker threads and answers the version query. It then sends a bad packet and a good one, runs a
 * short status exchange and a reconnect, and finally reads the log to check what was recorded. The
 * shared flag is cleared and the threads are joined in finally, so a failed assertion still lets
 * the test end.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace BravoZo.Tests
{
    public class BridgeTests
    {
        /// <summary>
        /// The printer side of every exchange is written and compared in code page 1250.
        /// </summary>
        static readonly Encoding Cp1250 = Encoding.GetEncoding(1250);

        static string ReadUntil(NetworkStream stream, Encoding enc, string marker)
        {
            // A read that waits more than 5000 ms throws IOException, so the test fails instead of
            // hanging.
            stream.ReadTimeout = 5000;
            MemoryStream got = new MemoryStream();
            byte[] buf = new byte[4096];
            // Each pass decodes all bytes read so far, so a marker split across two reads is still
            // found.
            while (!enc.GetString(got.ToArray()).Contains(marker))
            {
                got.Write(buf, 0, stream.Read(buf, 0, buf.Length));
            }
            return enc.GetString(got.ToArray());
        }

        static void Send(NetworkStream stream, string text)
        {
            // The application side sends UTF-8, while the printer side uses code page 1250.
            byte[] data = Encoding.UTF8.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        [Fact]
        public void PacketsPassBetweenPosApplicationAndPrinter()
        {
            // Starting with no log means the final Contains checks only see lines from this run.
            File.Delete("BravoZo.log");
            TcpListener printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            // Binding to port 0 gets a free port from the OS; the listener is stopped at once so
            // the bridge can bind that port itself.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            ServerSettings.ServerPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Starts from the defaults, then switches to TCP/IP aimed at the fake printer's port
            // on 127.0.0.1.
            SettingsApp.SetDefaultSettings();
            SettingsApp.ConnectionType = "1";
            SettingsApp.IPPort = ((IPEndPoint)printer.LocalEndpoint).Port.ToString();

            Communication comm = new Communication();
            comm.Init();
            comm.ClearBuffers();
            ThreadSettings.ThreadActive = true;
            Thread[] threads =
            {
                new Thread(comm.Read_From_App_Thrd),
                new Thread(comm.Read_From_Printer_Thrd),
                new Thread(comm.Write_To_App_Thrd),
                new Thread(comm.Write_To_Printer_Thrd),
                new Thread(comm.Packet_Manager_Thrd)
            };
            foreach (Thread t in threads)
            {
                t.Start();
            }
            // The version query is queued before the printer connection is accepted and is read
            // once it is.
            comm.SendToPrinter(comm.infoDeviceB);

            try
            {
                using (TcpClient prnConn = printer.AcceptTcpClient())
                using (TcpClient pos = new TcpClient("127.0.0.1", ServerSettings.ServerPort))
                {
                    NetworkStream prn = prnConn.GetStream();
                    Assert.Contains("<informacja akcja=\"wersja\"", ReadUntil(prn, Cp1250, "</pakiet>"));
                    byte[] version = Cp1250.GetBytes("<pakiet><informacja akcja=\"wersja\" wersja=\"TEST 2.0\" data=\"2026-12-13\"></informacja></pakiet>");
                    prn.Write(version, 0, version.Length);
                    // Polls up to 50 times at 100 ms each, about 5 seconds, until the reply is
                    // parsed into DeviceInformation.
                    for (int i = 0; i < 50 && DeviceInformation.DeviceName != "TEST 2.0"; i++)
                    {
                        Thread.Sleep(100);
                    }
                    Assert.Equal("TEST 2.0", DeviceInformation.DeviceName);

                    NetworkStream app = pos.GetStream();
                    // The first packet has an unclosed element and must not reach the printer.
                    // Only the second does, including its ABC prefix and its non-ASCII letters
                    // re-encoded to code page 1250.
                    Send(app, "xyz<pakiet><bad></pakiet>");
                    Send(app, "ABC<pakiet><tekst>Zażółć ĄŻ</tekst></pakiet>");
                    byte[] expected = Cp1250.GetBytes("ABC<pakiet><tekst>Zażółć ĄŻ</tekst></pakiet>");
                    Assert.Equal(expected, Cp1250.GetBytes(ReadUntil(prn, Cp1250, "</pakiet>")));

                    // The query reaches the printer unchanged, and the printer's reply returns to
                    // the application.
                    Send(app, "<dle_pl/>");
                    Assert.Equal("<dle_pl/>", ReadUntil(prn, Cp1250, "/>"));
                    byte[] status = Cp1250.GetBytes("<dle_pl status=\"1\"/>");
                    prn.Write(status, 0, status.Length);
                    Assert.Equal("<dle_pl status=\"1\"/>", ReadUntil(app, Cp1250, "/>"));

                    // With the application disconnected, two printer replies are written 200 ms
                    // apart. A second application then connects, and its exchange must still work.
                    pos.Close();
                    prn.Write(status, 0, status.Length);
                    Thread.Sleep(200);
                    prn.Write(status, 0, status.Length);
                    Thread.Sleep(200);
                    using (TcpClient pos2 = new TcpClient("127.0.0.1", ServerSettings.ServerPort))
                    {
                        Send(pos2.GetStream(), "<dle2_pl/>");
                        Assert.Equal("<dle2_pl/>", ReadUntil(prn, Cp1250, "/>"));
                        byte[] status2 = Cp1250.GetBytes("<dle2_pl status=\"1\"/>");
                        prn.Write(status2, 0, status2.Length);
                        Assert.Equal("<dle2_pl status=\"1\"/>", ReadUntil(pos2.GetStream(), Cp1250, "/>"));
                    }
                }
            }
            finally
            {
                // Cleared before the Join calls, which wait for all five worker threads to finish.
                ThreadSettings.ThreadActive = false;
                foreach (Thread t in threads)
                {
                    t.Join();
                }
                printer.Stop();
            }

            // The log should hold the traffic for each direction and the message for the rejected
            // packet.
            string log = File.ReadAllText("BravoZo.log");
            Assert.Contains("PC_TO_AP: xyz<pakiet><bad></pakiet>", log);
            Assert.Contains("Podany pakiet jest niepoprawny", log);
            Assert.Contains("AP_TO_PR: ABC<pakiet><tekst>Zażółć ĄŻ</tekst></pakiet>", log);
            Assert.Contains("PR_TO_PC: <dle_pl status=\"1\"/>", log);
        }

        [Fact]
        public void ParserTakesOneWellFormedElementOnly()
        {
            // Accepts a self-closing element and an escaped attribute. Rejects a mismatched tag,
            // two root elements and plain text.
            PacketParser parser = new PacketParser();
            Assert.True(parser.Parse(Encoding.UTF8.GetBytes("<dle2_pl/>")));
            Assert.True(parser.Parse(Encoding.UTF8.GetBytes("<packet><line text=\"a &amp; b\"/></packet>")));
            Assert.False(parser.Parse(Encoding.UTF8.GetBytes("<pakiet><a></pakiet>")));
            Assert.False(parser.Parse(Encoding.UTF8.GetBytes("<pakiet></pakiet><pakiet></pakiet>")));
            Assert.False(parser.Parse(Encoding.UTF8.GetBytes("no xml")));
        }
    }
}
