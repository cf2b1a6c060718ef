namespace ObleMex.Rfid.Ratel.Configuration
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// Holds no regions until Load reads a region file, a Regions element of Region elements.
    /// </summary>
    public class RegionConfigurationProvider : IRegionConfigurationProvider
    {
        private RegionConfiguration[] regions = new RegionConfiguration[0];

        public IEnumerable<RegionConfiguration> All
        {
            get { return this.regions; }
        }

        /// <summary>
        /// Regions that list the signature; none while the signature is null.
        /// </summary>
        public IEnumerable<RegionConfiguration> AllForSignature
        {
            get
            {
                return this.regions.Where(region => region.Signatures != null && region.Signatures.Contains(this.Signature));
            }
        }

        public FirmwareSignature Signature { get; set; }

        public void Load(string fileName)
        {
            var serializer = new XmlSerializer(typeof(RegionConfiguration[]), new XmlRootAttribute("Regions"));

            using (Stream stream = File.OpenRead(fileName))
            {
                this.regions = (RegionConfiguration[])serializer.Deserialize(stream);
            }
        }
    }
}
