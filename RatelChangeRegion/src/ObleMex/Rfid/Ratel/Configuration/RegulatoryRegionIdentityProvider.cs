namespace ObleMex.Rfid.Ratel.Configuration
{
    using System;

    /// <summary>
    /// Looks identifiers up in every region the provider holds, whatever the firmware signature.
    /// </summary>
    public class RegulatoryRegionIdentityProvider : IRegulatoryRegionIdentityProvider
    {
        private IRegionConfigurationProvider regionConfigurationProvider;

        public RegulatoryRegionIdentityProvider(IRegionConfigurationProvider regionConfigurationProvider)
        {
            if (regionConfigurationProvider == null)
            {
                throw new ArgumentNullException("regionConfigurationProvider");
            }

            this.regionConfigurationProvider = regionConfigurationProvider;
        }

        /// <summary>
        /// The first region with the identifier wins. An unknown identifier never yields an error:
        /// it returns that identifier with an empty name.
        /// </summary>
        public RegulatoryRegionIdentity FromIdentifier(Guid identifier)
        {
            foreach (RegionConfiguration region in this.regionConfigurationProvider.All)
            {
                if (region.Identifier == identifier)
                {
                    return new RegulatoryRegionIdentity(region.Name, region.Identifier);
                }
            }

            return new RegulatoryRegionIdentity(string.Empty, identifier);
        }
    }
}
