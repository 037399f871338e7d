/*
 * Loads an embedded resource once into a shared byte table and decodes length-prefixed UTF-16
 * strings from it by offset. The static constructor decodes the resource name from Base64 and
 * passes the stream through SelectionAttribute.UpdateResource before SaveToolbox runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Mivoza.Pdf.Pcl
{
    internal class XmlFileSite
    {
        internal static byte[] optionsSet;

        static XmlFileSite()
        {
            if (optionsSet == null)
            {
                string resPath = @"WGZpbml1bS5QZGYuUGNsJA==";
                byte[] decoded = Convert.FromBase64String(resPath);
                resPath = Encoding.UTF8.GetString(decoded, 0, decoded.Length);

                Stream resStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resPath);

                optionsSet = SelectionAttribute.UpdateResource(97, resStream);
            }
        }

        public XmlFileSite()
        {
        }

        internal static String SaveToolbox(int offset)
        {
            int count = 0;

            // Prefix length varies: top bit clear gives a one-byte count, bits 10 a two-byte
            // count, bits 11 a four-byte count, each with flag bits masked off, e.g. 0x81 0x02
            // gives 258.
            if ((XmlFileSite.optionsSet[offset] & 128) == 0)
            {
                count = XmlFileSite.optionsSet[offset];
                offset += 1;
            }
            else if ((XmlFileSite.optionsSet[offset] & 64) == 0)
            {
                count = (XmlFileSite.optionsSet[offset] & -129) << 8;
                count |= XmlFileSite.optionsSet[offset + 1];
                offset += 2;
            }
            else
            {
                count = (XmlFileSite.optionsSet[offset] & -193) << 24;
                count |= XmlFileSite.optionsSet[offset + 1] << 16;
                count |= XmlFileSite.optionsSet[offset + 2] << 8;
                count |= XmlFileSite.optionsSet[offset + 3];
                offset += 4;
            }

            if (count < 1)
            {
                return String.Empty;
            }

            // The count is in bytes, so 6 yields three characters.
            String str = Encoding.Unicode.GetString(XmlFileSite.optionsSet, offset, count);

            return str;
        }
    }
}
