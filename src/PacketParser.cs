/*
 * Accepts UTF-8 bytes only if they parse as one well-formed XML document, keeps the accepted text,
 * and re-encodes it to code page 1250 on request. It also reads the "wersja" attribute from a
 * reply.
 */
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace BravoZo
{
    class PacketParser
    {
        private string packet;

        public bool Parse(byte[] data)
        {
            try
            {
                string text = Encoding.UTF8.GetString(data);
                XDocument.Parse(text);
                // Set only after a successful parse, so rejected input leaves the previous packet
                // in place.
                packet = text;
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        public byte[] GetParsePacket_B()
        {
            // Needs an earlier successful Parse, because packet is null until then.
            return Encoding.GetEncoding(1250).GetBytes(packet);
        }

        public string ParsePrinterName(byte[] data)
        {
            // Takes the first "wersja" attribute in document order and gives null if there is
            // none; malformed XML throws XmlException.
            return (string)XDocument.Parse(Encoding.UTF8.GetString(data)).Descendants().Attributes("wersja").FirstOrDefault();
        }
    }
}
