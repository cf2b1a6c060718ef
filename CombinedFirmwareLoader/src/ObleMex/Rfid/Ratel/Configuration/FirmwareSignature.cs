/*
 * Identifies a firmware build by its firmware version, hardware version string and image version.
 * It converts this to and from a 24-byte array, Base64 text and XML. In the byte layout the
 * firmware version starts at offset 0, the image version at 4 and the hardware version at 8. The
 * hardware version is either text or a 32-bit number written as 0x and eight hex digits. Equality
 * compares the two versions exactly and the hardware string regardless of case, and the hash code
 * follows the same rule.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Globalization;
using ObleMex.Rfid.Indy;

namespace ObleMex.Rfid.Ratel.Configuration
{
    public class FirmwareSignature : IEquatable<FirmwareSignature>, IXmlSerializable
    {
        private Version firmwareVersion;
        private string hardwareVersion;
        private Version imageVersion;

        /// <summary>
        /// Yields 0.0, None, 0.0; FromArray and ReadXml then overwrite all three fields.
        /// </summary>
        public FirmwareSignature()
            : this(new Version(0, 0), "None", new Version(0, 0))
        { }

        public FirmwareSignature(Version firmwareVersion, string hardwareVersion, Version imageVersion)
        {
            if (firmwareVersion == null)
            {
                throw new ArgumentNullException("firmwareVersion");
            }

            if (imageVersion == null)
            {
                throw new ArgumentNullException("imageVersion");
            }

            if (String.IsNullOrEmpty(hardwareVersion))
            {
                throw new ArgumentNullException("hardwareVersion");
            }

            // A hardware version is accepted if it has exactly ten characters and starts with 0x,
            // such as 0x0000001A. Otherwise it may have at most seven characters, which the
            // default None meets.
            if ((hardwareVersion.Length != 0x0a) || (!hardwareVersion.StartsWith("0x", StringComparison.OrdinalIgnoreCase)))
            {
                if (hardwareVersion.Length > 7)
                {
                    throw new ArgumentException("hardware version exceeds the seven character maximum");
                }
            }

            this.firmwareVersion = firmwareVersion;
            this.hardwareVersion = hardwareVersion;
            this.imageVersion = imageVersion;
        }

        public Version FirmwareVersion
        {
            get { return this.firmwareVersion; }
        }

        public string HardwareVersion
        {
            get { return this.hardwareVersion; }
        }

        public Version ImageVersion
        {
            get { return this.imageVersion; }
        }

        /// <summary>
        /// Two nulls are equal and one null is not; otherwise this makes the same three comparisons
        /// as Equals.
        /// </summary>
        public static bool operator ==(FirmwareSignature a, FirmwareSignature b)
        {
            if (object.ReferenceEquals(a, null))
            {
                if (object.ReferenceEquals(b, null))
                {
                    return true;
                }

                return false;
            }

            if (object.ReferenceEquals(b, null))
            {
                return false;
            }

            if (a.FirmwareVersion != b.FirmwareVersion)
            {
                return false;
            }

            if (!a.HardwareVersion.Equals(b.hardwareVersion, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (a.ImageVersion != b.ImageVersion)
            {
                return false;
            }

            return true;
        }

        public static bool operator !=(FirmwareSignature a, FirmwareSignature b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Convert throws FormatException for text that is not valid Base64.
        /// </summary>
        public static FirmwareSignature FromBase64(string value)
        {
            return FromArray(Convert.FromBase64String(value));
        }

        public static FirmwareSignature FromArray(byte[] buffer)
        {
            return FromArray(buffer, 0);
        }

        public static FirmwareSignature FromArray(byte[] buffer, int offset)
        {
            var result = new FirmwareSignature();
            FromArray(result, buffer, offset);
            return result;
        }

        /// <summary>
        /// Fills an existing instance, which is how ReadXml loads itself. The byte at offset + 9 is
        /// read directly, so the buffer must reach at least that far.
        /// </summary>
        public static void FromArray(FirmwareSignature value, byte[] buffer, int offset)
        {
            var firmwareVersion = RatelConvert.ToVersion(buffer, offset);
            var imageVersion = RatelConvert.ToVersion(buffer, offset + 4);
            string hardwareVersion;
            // The byte at offset + 9 selects the form. A value of 3 reads text from offset + 8.
            // Any other value reads a 32-bit number and formats it as 0x and eight uppercase hex
            // digits, so 26 becomes 0x0000001A.
            if (buffer[offset + 9] == 3)
            {
                hardwareVersion = RatelConvert.ToString(buffer, offset + 8);
            }
            else
            {
                hardwareVersion = String.Format("0x{0:X8}", RatelConvert.ToInt32(buffer, offset + 8));
            }

            value.firmwareVersion = firmwareVersion;
            value.hardwareVersion = hardwareVersion;
            value.imageVersion = imageVersion;
        }

        /// <summary>
        /// Always returns 24 bytes, and bytes past the hardware version stay zero. A 0x value is
        /// parsed back from hex, so 0x0000001A becomes 26 before conversion; any other value is
        /// converted as text.
        /// </summary>
        public static byte[] ToArray(FirmwareSignature value)
        {
            byte[] result = new byte[24];
            Buffer.BlockCopy(RatelConvert.GetBytes(value.FirmwareVersion), 0, result, 0, 4);
            Buffer.BlockCopy(RatelConvert.GetBytes(value.ImageVersion), 0, result, 4, 4);

            byte[] buffer;
            if (value.HardwareVersion.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                buffer = RatelConvert.GetBytes(Int32.Parse(value.HardwareVersion.Substring(2), NumberStyles.HexNumber));
            }
            else
            {
                buffer = RatelConvert.GetBytes(value.HardwareVersion);
            }

            Buffer.BlockCopy(buffer, 0, result, 8, buffer.Length);
            return result;
        }

        public byte[] ToArray()
        {
            return ToArray(this);
        }

        public override string ToString()
        {
            return String.Format("MAC: v{0} PCB: {1} Image: v{2}", FirmwareVersion, HardwareVersion, ImageVersion);
        }

        #region IEquatable<FirmwareSignature> Members

        /// <summary>
        /// Same comparison as operator ==, except that only the argument may be null.
        /// </summary>
        public bool Equals(FirmwareSignature other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            if (this.FirmwareVersion != other.FirmwareVersion)
            {
                return false;
            }

            if (!this.HardwareVersion.Equals(other.HardwareVersion, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (this.ImageVersion != other.ImageVersion)
            {
                return false;
            }

            return true;
        }

        #endregion

        public override bool Equals(object value)
        {
            if (value == null || !(value is FirmwareSignature))
            {
                return false;
            }

            return this.Equals((FirmwareSignature)value);
        }

        /// <summary>
        /// Combines the three parts that Equals compares. The hardware string is hashed ignoring
        /// case, so signatures that differ only in case get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.firmwareVersion.GetHashCode()
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(this.hardwareVersion)
                ^ this.imageVersion.GetHashCode();
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Decodes one chunk of Base64 content of up to 64 bytes, which covers the 24 bytes that
        /// WriteXml emits, then fills this instance from offset 0. Attributes such as Text are not
        /// read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var buffer = new byte[64];
            reader.ReadStartElement();
            reader.ReadContentAsBase64(buffer, 0, buffer.Length);
            reader.ReadEndElement();
            FromArray(this, buffer, 0);
        }

        /// <summary>
        /// Writes the ToString text as a Text attribute, then the 24 bytes as Base64 content, which
        /// is the part ReadXml uses.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var buffer = this.ToArray();
            writer.WriteAttributeString("Text", this.ToString());
            writer.WriteBase64(buffer, 0, buffer.Length);
        }

        #endregion
    }
}
