/*
 * Main window that loads settings, starts the relay and shows its status. StartProgramm stops any
 * running workers, reloads settings, reopens the printer connection, empties the queues, starts
 * the five Communication worker threads and queues the device information request. A one-second
 * timer then waits for a device name and shows the connection details. When the user closes the
 * window it only hides to the tray; any other close reason stops the threads.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace BravoZo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A failed settings read is not fatal: defaults are applied and the form carries on.
        /// </summary>
        private void LoadSettings()
        {
            this.Text = SettingsApp.NAME_APP + " " + SettingsApp.VER_APP;
            notifyIcon1.Text = SettingsApp.NAME_APP + " " + SettingsApp.VER_APP;

            try
            {
                settIO.ReadSettingsFromXML();
            }
            catch(Exception)
            {
                MessageBox.Show("Wczytanie ustawień nie powiodło się. Przywrócono domyślne ustawienia.");
                SettingsApp.SetDefaultSettings();
            }
        }

        /// <summary>
        /// Field initializers run in this order, so FileIO sets ServerSettings.ServerPort before
        /// Communication starts listening on it.
        /// </summary>
        FileIO fileIO = new FileIO();
        SettingsIO settIO = new SettingsIO();
        Communication comm = new Communication();

        public Thread thrd_ReadFromApp;
        public Thread thrd_ReadFromPrn;
        public Thread thrd_WriteToApp;
        public Thread thrd_WriteToPrn;
        public Thread thrd_PacketManager;

        public Form1()
        {
            InitializeComponent();
            LoadSettings();

            if (SettingsApp.AutoStart == true)
            {
                StartProgramm();
            }
        }

        private void ConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form2 f2 = new Form2();
            f2.Show();
        }

        private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Minimizing hides the window and leaves only the tray icon; NotifyIcon_DbClick brings it
        /// back.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                notifyIcon1.Visible = true;
                this.Hide();
            }
            else
            {
                notifyIcon1.Visible = false;
            }
        }

        /// <summary>
        /// DeviceInformation.DeviceName is set by Write_To_App_Thrd once the device's answer
        /// parses. The timer stops itself at the first non-empty name, so the labels are not
        /// refreshed again until the next start.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            if (DeviceInformation.DeviceName != null)
            {
                if (DeviceInformation.DeviceName != "")
                {
                    label1.Text = "Connected to " + DeviceInformation.DeviceName;
                    label2.Text = (SettingsApp.ConnectionType == "0") ? (SettingsApp.ComName + ":" + SettingsApp.Speed) : (SettingsApp.IPAddress + ":" + SettingsApp.IPPort);
                    label3.Text = "Listen on the port " + ServerSettings.ServerPort.ToString();
                    timer1.Enabled = false;
                }
            }
        }

        private void NotifyIcon_DbClick(object sender, MouseEventArgs e)
        {
            this.Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The Close Application menu item calls Application.Exit, which reaches this handler with
        /// a reason other than UserClosing and therefore stops the threads.
        /// </summary>
        private void Form1_Closing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                notifyIcon1.Visible = true;
                this.Hide();
            }
            else
            {
                CloseThreads();
            }
        }

        /// <summary>
        /// Clears the shared flag and waits 333 ms so each worker loop, which sleeps 1 ms per pass,
        /// can notice it and return. Connections are then closed, and any thread still alive is
        /// aborted.
        /// </summary>
        private void CloseThreads()
        {
            ThreadSettings.ThreadActive = false;
            Thread.Sleep(333);
            comm.CloseConnections();

            if ((thrd_ReadFromApp != null) && thrd_ReadFromApp.IsAlive)
            {
                thrd_ReadFromApp.Abort();
            }

            if ((thrd_ReadFromPrn != null) && thrd_ReadFromPrn.IsAlive)
            {
                thrd_ReadFromPrn.Abort();
            }

            if ((thrd_WriteToApp != null) && thrd_WriteToApp.IsAlive)
            {
                thrd_WriteToApp.Abort();
            }

            if ((thrd_WriteToPrn != null) && thrd_WriteToPrn.IsAlive)
            {
                thrd_WriteToPrn.Abort();
            }

            if ((thrd_PacketManager != null) && thrd_PacketManager.IsAlive)
            {
                thrd_PacketManager.Abort();
            }
        }

        /// <summary>
        /// The flag must be true before the threads start, because each worker loop exits as soon
        /// as it reads it as false.
        /// </summary>
        private void StartThreads()
        {
            ThreadSettings.ThreadActive = true;
            Thread.Sleep(333);
            thrd_ReadFromApp = new Thread(new ThreadStart(comm.Read_From_App_Thrd));
            thrd_ReadFromPrn = new Thread(new ThreadStart(comm.Read_From_Printer_Thrd));
            thrd_WriteToApp = new Thread(new ThreadStart(comm.Write_To_App_Thrd));
            thrd_WriteToPrn = new Thread(new ThreadStart(comm.Write_To_Printer_Thrd));
            thrd_PacketManager = new Thread(new ThreadStart(comm.Packet_Manager_Thrd));
            thrd_ReadFromApp.Start();
            thrd_ReadFromPrn.Start();
            thrd_WriteToApp.Start();
            thrd_WriteToPrn.Start();
            thrd_PacketManager.Start();
        }

        private void Start_Click(object sender, EventArgs e)
        {
            this.StartProgramm();
        }

        /// <summary>
        /// Order matters here. infoDeviceB is queued only after ClearBuffers, which would otherwise
        /// discard it, and after Init has set forceReadVersion, so the device's reply is parsed as
        /// device information and not forwarded to the application.
        /// </summary>
        private void StartProgramm()
        {
            CloseThreads();
            LoadSettings();
            comm.Init();
            comm.ClearBuffers();
            StartThreads();
            comm.SendToPrinter(comm.infoDeviceB);

            label1.Text = "Device: detected....";
            label2.Text = (SettingsApp.ConnectionType == "0") ? (SettingsApp.ComName + ":" + SettingsApp.Speed) : (SettingsApp.IPAddress + ":" + SettingsApp.IPPort);
            label3.Text = "Listen on the port " + ServerSettings.ServerPort.ToString();
            timer1.Enabled = true;
        }
    }
}
