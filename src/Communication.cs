/*
 * Relays bytes between one TCP client application and a printer reached over a serial port or TCP,
 * using four byte lists shared by worker threads. Read_From_App_Thrd accepts the client and
 * appends its bytes to readFromApp_List. Packet_Manager_Thrd cuts packets out of that list and
 * queues the results in writeToPrn_List, which Write_To_Printer_Thrd sends to the device.
 * Read_From_Printer_Thrd collects device replies and moves them to writeToApp_List.
 * Write_To_App_Thrd first parses those replies for device information, then forwards them to the
 * client. Each list has its own lock object, and every logger call is made under loggerWriteSync.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;

namespace BravoZo
{
    partial class Communication
    {
        /// <summary>
        /// Accepts connections from the application. It is started in the constructor, so
        /// ServerSettings.ServerPort must already hold its final value when an instance is created.
        /// </summary>
        TcpListener serverTCP;

        /// <summary>
        /// Only the most recent application connection is kept: Read_From_App_Thrd closes the
        /// previous client whenever a new connection is pending.
        /// </summary>
        TcpClient clientTCP_App;
        NetworkStream ntStream_App;
        /// <summary>
        /// Created once in the constructor and reopened by Init; the worker threads use it only
        /// when SettingsApp.ConnectionType is "0".
        /// </summary>
        SerialPort serialPort;

        /// <summary>
        /// Printer connection used when SettingsApp.ConnectionType is "1". Init replaces it, and
        /// the worker threads treat a null ntStream_Prn as no connection.
        /// </summary>
        TcpClient clientTCP_Prn;
        NetworkStream ntStream_Prn;

        Logger logger;
        readonly Object loggerWriteSync = new Object();

        readonly Object readFromApp_List_Sync = new Object();
        readonly Object readFromPrn_List_Sync = new Object();
        readonly Object writeToPrn_List_Sync = new Object();
        readonly Object writeToApp_List_Sync = new Object();

        /// <summary>
        /// Byte queues between the threads: application input, raw printer replies, data waiting
        /// for the printer and data waiting for the application. Producers append at the end and
        /// consumers remove from the front.
        /// </summary>
        List<Byte> readFromApp_List = new List<byte>();
        List<Byte> readFromPrn_List = new List<byte>();
        List<Byte> writeToPrn_List = new List<byte>();
        List<Byte> writeToApp_List = new List<byte>();

        /// <summary>
        /// XML request that Form1 queues for the device after each start. Write_To_App_Thrd parses
        /// the device's answer to it while forceReadVersion is set.
        /// </summary>
        private readonly string infoDeviceS = "<pakiet><informacja akcja=\"wersja\" wersja=\"\" data=\"\"></informacja></pakiet>";
        public byte[] infoDeviceB;
        /// <summary>
        /// While true, Write_To_App_Thrd holds printer replies back from the application and tries
        /// to parse them as the device's version answer. Init sets it back to true on every start.
        /// </summary>
        public bool forceReadVersion = true;

        /// <summary>
        /// Opens the listening socket immediately. The serial port object is only created here and
        /// is opened later by Init.
        /// </summary>
        public Communication()
        {
            serverTCP = new TcpListener(IPAddress.Any, ServerSettings.ServerPort);
            serverTCP.Start();

            serialPort = new SerialPort();

            logger = new Logger();
            lock (loggerWriteSync)
            {
                logger.AddLog("Start listening on port " + ServerSettings.ServerPort);
            }

            // Encoded once here so that every start can queue the same bytes through
            // SendToPrinter.
            infoDeviceB = Encoding.ASCII.GetBytes(infoDeviceS);
        }

        /// <summary>
        /// Polls instead of blocking. Each pass accepts a pending connection, reads the bytes the
        /// current client has available and sleeps 1 ms, so the loop ends within one pass after
        /// ThreadSettings.ThreadActive becomes false.
        /// </summary>
        public void Read_From_App_Thrd()
        {
            lock (loggerWriteSync)
            {
                logger.AddLog("Thread ReadApp_WritePrinter_Thrd Start!!!");
            }
            
            while (ThreadSettings.ThreadActive)
            {
                if (serverTCP.Pending())
                {
                    // A new connection replaces the old one. Bytes already queued from the old
                    // client stay in readFromApp_List and are still processed.
                    if (clientTCP_App != null)
                    {
                        clientTCP_App.Close();
                    }
                    clientTCP_App = serverTCP.AcceptTcpClient();
                    ntStream_App = clientTCP_App.GetStream();
                }

                if ((clientTCP_App != null) && (clientTCP_App.Connected))
                {
                    if (clientTCP_App.Available > 0)
                    {
                        // The buffer is sized to the byte count the client reports as available.
                        // For example, 37 waiting bytes give a 37-byte chunk, appended in arrival
                        // order.
                        Byte[] rcvBuf = new Byte[clientTCP_App.Available];
                        ntStream_App.Read(rcvBuf, 0, rcvBuf.Length);
                        lock (readFromApp_List_Sync)
                        {
                            this.readFromApp_List.AddRange(rcvBuf);
                        }
                        lock (loggerWriteSync)
                        {
                            logger.AddLog(rcvBuf, CommDir.PC_TO_AP);
                        }
                    }
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Only queues the bytes; Write_To_Printer_Thrd sends them on one of its later passes, so
        /// nothing goes out unless that thread is running.
        /// </summary>
        public void SendToPrinter(byte[] buff)
        {
            lock (writeToPrn_List_Sync)
            {
                writeToPrn_List.AddRange(buff);
            }
        }

        /// <summary>
        /// Spins until readFromPrn_List holds at least one byte, then waits 250 ms so the rest of a
        /// reply can arrive. It then returns everything collected and removes it from the list. If
        /// no reply arrives, it never returns.
        /// </summary>
        public byte[] ReadFromPrinter()
        {
            do
            {
            } while (readFromPrn_List.Count == 0);

            Thread.Sleep(250);

            Byte[] data;
            lock (readFromPrn_List_Sync)
            {
                data = readFromPrn_List.ToArray();
                readFromPrn_List.RemoveRange(0, readFromPrn_List.Count);
            }

            return data;
        }

        /// <summary>
        /// Each pass sends the whole of writeToPrn_List in one write: over the serial port when
        /// ConnectionType is "0", or over ntStream_Prn when it is "1". For any other value the
        /// queued data stays untouched.
        /// </summary>
        public void Write_To_Printer_Thrd()
        {
            while (ThreadSettings.ThreadActive)
            {
                if (writeToPrn_List.Count > 0)
                {
                    if (SettingsApp.ConnectionType == "0")
                    {
                        if (serialPort != null)
                        {
                            if (serialPort.IsOpen)
                            {
                                // The list is copied, written and cleared under one lock. Because
                                // SendToPrinter and Packet_Manager_Thrd append under the same
                                // lock, their bytes cannot slip in between the write and the
                                // clear.
                                lock (writeToPrn_List_Sync)
                                {
                                    lock (loggerWriteSync)
                                    {
                                        logger.AddLog(writeToPrn_List.ToArray(), CommDir.AP_TO_PR);
                                    }
                                    serialPort.Write(writeToPrn_List.ToArray(), 0, writeToPrn_List.Count);
                                    writeToPrn_List.RemoveRange(0, writeToPrn_List.Count);
                                }
                            }
                            else
                            {
                                // With the port closed, ClearBuffers empties all four queues, so
                                // the pending data is dropped rather than kept for later.
                                MessageBox.Show("Serial Port is Close!");
                                ClearBuffers();
                            }
                        }
                    }
                    else if (SettingsApp.ConnectionType == "1")
                    {
                        if (ntStream_Prn != null)
                        {
                            lock (writeToPrn_List_Sync)
                            {
                                lock (loggerWriteSync)
                                {
                                    logger.AddLog(writeToPrn_List.ToArray(), CommDir.AP_TO_PR);
                                }
                                try
                                {
                                    // If the write throws, the data stays queued and
                                    // ThreadSettings.ThreadActive is cleared, which ends every
                                    // worker loop.
                                    ntStream_Prn.Write(writeToPrn_List.ToArray(), 0, writeToPrn_List.Count);
                                    writeToPrn_List.RemoveRange(0, writeToPrn_List.Count);
                                }
                                catch(Exception)
                                {
                                    MessageBox.Show("TCP Connection is Close!");
                                    ThreadSettings.ThreadActive = false;
                                }
                            }
                        }
                        else
                        {
                            // This path is taken after Init fails to open the TCP connection,
                            // because Init then sets ntStream_Prn to null.
                            MessageBox.Show("TCP Connection is Close!");
                            ClearBuffers();
                        }
                    }
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Until forceReadVersion is cleared, printer output is treated as the answer to
        /// infoDeviceB. After that it is passed straight to the application.
        /// </summary>
        public void Write_To_App_Thrd()
        {
            PacketParser parser = new PacketParser();

            while (ThreadSettings.ThreadActive)
            {
                if (writeToApp_List.Count > 0)
                {
                    if (forceReadVersion)
                    {
                        lock (writeToApp_List_Sync)
                        {
                            // Replies accumulate across passes until the parser accepts the whole
                            // buffer, so a reply split over several reads is parsed once complete.
                            // The accepted reply is consumed here and never reaches the
                            // application.
                            if (parser.Parse(writeToApp_List.ToArray()) == true)
                            {
                                DeviceInformation.SetDeviceInformation(parser.ParsePrinterName(writeToApp_List.ToArray()), 0);
                                forceReadVersion = false;
                                writeToApp_List.Clear();
                            }
                        }
                    }
                    else
                    {
                        // Without an application connection, the data waits in writeToApp_List.
                        if (ntStream_App != null)
                        {
                            lock (writeToApp_List_Sync)
                            {
                                try
                                {
                                    ntStream_App.Write(writeToApp_List.ToArray(), 0, writeToApp_List.Count);
                                }
                                catch (Exception ex)
                                {
                                    lock (loggerWriteSync) { logger.AddLog("Write to application fail! " + ex.Message); }
                                }
                                // The buffer is emptied even when the write threw, so those bytes
                                // are discarded rather than retried.
                                writeToApp_List.RemoveRange(0, writeToApp_List.Count);
                            }
                        }
                    }
                }

                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Reads device output from the transport chosen by ConnectionType. In the same pass it
        /// moves everything in readFromPrn_List to writeToApp_List, so bytes normally stay in
        /// readFromPrn_List only until the end of the pass.
        /// </summary>
        public void Read_From_Printer_Thrd()
        {
            Byte[] rcvBuf = null;

            lock (loggerWriteSync)
            {
                logger.AddLog("Thread ReadPrinter_WriteApp_Thrd Start!!!");
            }

            while (ThreadSettings.ThreadActive)
            {
                if (SettingsApp.ConnectionType == "0")
                {
                    if (serialPort != null)
                    {
                        if ((serialPort.IsOpen == true) && (serialPort.BytesToRead > 0))
                        {
                            rcvBuf = new byte[serialPort.BytesToRead];
                            serialPort.Read(rcvBuf, 0, rcvBuf.Length);
                            lock (readFromPrn_List_Sync)
                            {
                                readFromPrn_List.AddRange(rcvBuf);
                            }

                            lock (loggerWriteSync)
                            {
                                logger.AddLog(rcvBuf, CommDir.PR_TO_PC);
                            }
                        }
                    }
                }
                else if (SettingsApp.ConnectionType == "1")
                {
                    if (ntStream_Prn != null)
                    {
                        // Init assigns clientTCP_Prn just before ntStream_Prn, so a non-null
                        // stream means the client has been set as well.
                        if (clientTCP_Prn.Available > 0)
                        {
                            rcvBuf = new byte[clientTCP_Prn.Available];
                            ntStream_Prn.Read(rcvBuf, 0, rcvBuf.Length);
                            lock (readFromPrn_List_Sync)
                            {
                                readFromPrn_List.AddRange(rcvBuf);
                            }
                            lock (loggerWriteSync)
                            {
                                logger.AddLog(rcvBuf, CommDir.PR_TO_PC);
                            }
                        }
                    }
                }

                if (readFromPrn_List.Count > 0)
                {
                    // The bytes are copied to writeToApp_List first and removed from
                    // readFromPrn_List afterwards, each step under its own lock.
                    lock (writeToApp_List_Sync)
                    {
                        writeToApp_List.AddRange(readFromPrn_List);
                    }

                    lock (readFromPrn_List_Sync)
                    {
                        readFromPrn_List.RemoveRange(0, readFromPrn_List.Count);
                    }
                }

                Thread.Sleep(1);
            }
        }

    }
}
