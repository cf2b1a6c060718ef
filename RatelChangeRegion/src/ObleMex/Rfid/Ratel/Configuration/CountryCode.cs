namespace ObleMex.Rfid.Ratel.Configuration
{
    using System.Xml.Serialization;

    /// <summary>
    /// An ISO 3166 country as the region file lists it. A value type, so a default
    /// RegionCountryCode still has one.
    /// </summary>
    public struct CountryCode
    {
        [XmlAttribute]
        public string AlphaTwoCode { get; set; }

        [XmlAttribute]
        public string CountryName { get; set; }
    }
}
