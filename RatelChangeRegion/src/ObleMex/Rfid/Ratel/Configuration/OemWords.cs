namespace ObleMex.Rfid.Ratel.Configuration
{
    using System;
    using System.Globalization;
    using System.Xml.Serialization;

    /// <summary>
    /// Consecutive OEM words from Address, written in the region file as hexadecimal numbers
    /// separated by white space.
    /// </summary>
    public class OemWords
    {
        [XmlAttribute]
        public int Address { get; set; }

        [XmlText]
        public string Text { get; set; }

        public int[] Values
        {
            get
            {
                string[] words = this.Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

                // uint first, so words from 0x80000000 up are taken as the negative ints they are.
                return Array.ConvertAll(words, word => (int)uint.Parse(word, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            }
        }
    }
}
