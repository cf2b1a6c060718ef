namespace ObleMex.Rfid.Ratel.Configuration
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// One region of the region file: the countries it serves, the firmware signatures it is for
    /// and the OEM words that make it on the reader.
    /// </summary>
    [XmlType("Region")]
    public class RegionConfiguration
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public Guid Identifier { get; set; }

        public CountryCode[] CountryCodes { get; set; }

        [XmlArrayItem("Signature")]
        public FirmwareSignature[] Signatures { get; set; }

        [XmlElement("Oem")]
        public OemWords[] Oem { get; set; }
    }
}
