/*
 * Opens, resets and closes the printer side of Communication and empties its shared queues. Init
 * closes whatever serial port or printer TCP connection is open, then opens the transport chosen
 * by SettingsApp.ConnectionType, reporting failures by message box and log. Form1 calls
 * ClearBuffers on each start, and Write_To_Printer_Thrd calls it when it finds the link down.
 * CloseConnections runs when the threads are stopped.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace BravoZo
{
    partial class Communication
    {
        public void Init()
        {
            // Set first so that the next device replies are read as the version answer again.
            forceReadVersion = true;

            // Closing the old connections first lets a restart switch port or transport. A failure
            // while closing is logged, and opening still goes ahead.
            try
            {
                if (serialPort != null)
                {
                    serialPort.Close();
                    lock (loggerWriteSync)
                    {
                        logger.AddLog("Serial Port close.");
                    }
                }

                if(ntStream_Prn != null)
                {
                    ntStream_Prn.Close();
                }

                if (clientTCP_Prn != null)
                {
                    clientTCP_Prn.Close();
                }
            }
            catch (Exception ex)
            {
                lock (loggerWriteSync) { logger.AddLog("function Init() EXCEPTION" + ex.ToString()); }
            }

            // Every ConnectionType value other than "0" takes the TCP branch.
            if (SettingsApp.ConnectionType == "0")
            {
                try
                {
                    serialPort.PortName = SettingsApp.ComName;
                    serialPort.BaudRate = Convert.ToInt32(SettingsApp.Speed);
                    serialPort.Open();
                    // Leftover bytes in the driver buffers are discarded before the worker threads
                    // start reading.
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                    lock (loggerWriteSync)
                    {
                        logger.AddLog("Open Serial Port " + SettingsApp.ComName + " " + SettingsApp.Speed);
                    }
                }
                catch
                {
                    MessageBox.Show("Serial Port open fail! " + SettingsApp.ComName + " " + SettingsApp.Speed);
                    if (serialPort.IsOpen) { serialPort.Close(); }
                    lock (loggerWriteSync)
                    {
                        logger.AddLog("Serial Port open fail! " + SettingsApp.ComName + " " + SettingsApp.Speed);
                    }
                }
            }
            else
            {
                try
                {
                    clientTCP_Prn = new TcpClient(SettingsApp.IPAddress, Convert.ToInt32(SettingsApp.IPPort));
                    ntStream_Prn = clientTCP_Prn.GetStream();

                    lock (loggerWriteSync)
                    {
                        logger.AddLog("Open TCP/IP " + SettingsApp.IPAddress + ":" + SettingsApp.IPPort);
                    }
                }
                catch
                {
                    MessageBox.Show("TCP open failed! " + SettingsApp.IPAddress + ":" + SettingsApp.IPPort);
                    // A null stream makes Write_To_Printer_Thrd report the closed connection and
                    // clear the queues, and makes Read_From_Printer_Thrd skip reading.
                    ntStream_Prn = null;
                    lock (loggerWriteSync)
                    {
                        logger.AddLog("TCP/IP Client open fail! " + SettingsApp.IPAddress + ":" + SettingsApp.IPPort);
                    }
                }
            }
        }

        public void ClearBuffers()
        {
            // Each list is cleared under its own lock, one after another, so the four are not
            // emptied in a single step.
            lock (readFromApp_List_Sync)
            {
                readFromApp_List.Clear();
            }
            lock (readFromPrn_List_Sync)
            {
                readFromPrn_List.Clear();
            }
            lock (writeToPrn_List_Sync)
            {
                writeToPrn_List.Clear();
            }
            lock (writeToApp_List_Sync)
            {
                writeToApp_List.Clear();
            }
        }

        public void CloseConnections()
        {
            // Only the printer side is closed; the application listener and client stay open.
            if (serialPort != null)
            {
                serialPort.Close();
            }

            if (clientTCP_Prn != null)
            {
                clientTCP_Prn.Close();
            }
        }
    }
}
