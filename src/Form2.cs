/*
 * Lets the user edit the connection settings. The constructor fills the controls from the static
 * SettingsApp values and the serial port names found on the machine. Save copies the controls
 * back, writes them to the settings file through SettingsIO, then closes the window.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace BravoZo
{
    public partial class Form2 : Form
    {
        SettingsIO settIO = new SettingsIO();

        public Form2()
        {
            InitializeComponent();
            comboBox1.Items.AddRange(SerialPort.GetPortNames());

            // "0" selects the serial button and "1" the TCP/IP button; any other value leaves both
            // unchecked.
            radioButton1.Checked = (SettingsApp.ConnectionType == "0");
            radioButton2.Checked = (SettingsApp.ConnectionType == "1");
            comboBox1.Text = SettingsApp.ComName;
            comboBox2.Text = SettingsApp.Speed;
            textBox1.Text = SettingsApp.IPAddress;
            textBox2.Text = SettingsApp.IPPort;
            checkBox1.Checked = SettingsApp.AutoStart;
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // Anything other than TCP/IP being checked is stored as "0", including neither button
            // checked.
            SettingsApp.ConnectionType = radioButton2.Checked ? "1" : "0";
            SettingsApp.ComName = comboBox1.Text;
            SettingsApp.Speed = comboBox2.Text;
            SettingsApp.IPAddress = textBox1.Text;
            SettingsApp.IPPort = textBox2.Text;
            SettingsApp.AutoStart = checkBox1.Checked;
            settIO.WriteSettingsToXML();
            this.Close();
        }
    }
}
