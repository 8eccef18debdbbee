/*
 * Saves SettingsApp's fields to settings.xml in the working directory and loads them back, one
 * child element of a Settings root per field. Both methods must use the same element names, or
 * reading fails.
 */
using System.Xml.Linq;

namespace BravoZo
{
    class SettingsIO
    {
        private const string FileName = "settings.xml";

        public void ReadSettingsFromXML()
        {
            // A missing file throws FileNotFoundException. A missing element makes Element return
            // null, so the Value access after it throws.
            XElement root = XDocument.Load(FileName).Root;

            SettingsApp.ConnectionType = root.Element("ConnectionType").Value;
            SettingsApp.ComName = root.Element("ComName").Value;
            SettingsApp.Speed = root.Element("Speed").Value;
            SettingsApp.IPAddress = root.Element("IPAddress").Value;
            SettingsApp.IPPort = root.Element("IPPort").Value;
            // The bool cast reads back the lowercase "true" or "false" that XElement writes for a
            // bool value.
            SettingsApp.AutoStart = (bool)root.Element("AutoStart");
        }

        public void WriteSettingsToXML()
        {
            // Overwrites the whole file each time, so fields not listed here are not kept.
            new XElement("Settings",
                new XElement("ConnectionType", SettingsApp.ConnectionType),
                new XElement("ComName", SettingsApp.ComName),
                new XElement("Speed", SettingsApp.Speed),
                new XElement("IPAddress", SettingsApp.IPAddress),
                new XElement("IPPort", SettingsApp.IPPort),
                new XElement("AutoStart", SettingsApp.AutoStart)).Save(FileName);
        }
    }
}
