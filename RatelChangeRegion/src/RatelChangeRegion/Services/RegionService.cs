namespace RatelChangeRegion.Services
{
    using RatelChangeRegion.Entities;
    using System;
    using System.Collections.Generic;
    using ObleMex.Rfid.Ratel.Configuration;

    public class RegionService
    {
        /// <summary>
        /// Fixed identity of the RESET configuration. It is kept out of EnumerateRegions and only
        /// applied inside WriteRegion.
        /// </summary>
        private static RegulatoryRegionIdentity resetRegion = new RegulatoryRegionIdentity("RESET", new Guid("011e1701-5d74-4f27-8bcf-d2a4aecf1cb2"));

        private IRegionConfigurationProvider regionConfigurationProvider;

        public RegionService(IRegionConfigurationProvider regionConfigurationProvider)
        {
            if (regionConfigurationProvider == null)
            {
                throw new ArgumentNullException("regionConfigurationProvider");
            }

            this.regionConfigurationProvider = regionConfigurationProvider;
        }

        public event EventHandler RegionsChanged;

        /// <summary>
        /// RegionsChanged fires only when != reports a different signature, so assigning the same
        /// value again raises nothing.
        /// </summary>
        public FirmwareSignature FirmwareSignature
        {
            get
            {
                return this.regionConfigurationProvider.Signature;
            }

            set
            {
                if (this.regionConfigurationProvider.Signature != value)
                {
                    this.regionConfigurationProvider.Signature = value;
                    this.OnRegionsChanged();
                }
            }
        }

        /// <summary>
        /// Opens its own connection, which is disposed before returning. The reader's active
        /// region, the OEM copy of the selection and the MAC copy are read in one session; the
        /// prompt flag is discarded.
        /// </summary>
        public RegionInformation ReadRegion()
        {
            bool prompt;
            RegionInformation result = new RegionInformation();

            using (RegisterAccessAdapter connection = new RegisterAccessAdapter())
            {
                RegulatoryRegionIdentity region = RegionConfigurationManager.GetSelectedRegion(connection, out prompt);
                result.RegionName = region.Name;
                result.RegionIdentifier = region.Identifier;

                result.BackingStore = CustomerSelectionReader.FromOem(connection);
                result.Selection = CustomerSelectionReader.FromMac(connection);
            }

            return result;
        }

        /// <summary>
        /// Throws ServiceException before any connection is opened if the identifier is not in
        /// AllForSignature.
        /// </summary>
        public bool VerifyRegion(RegionCountryCode value)
        {
            RegionConfiguration configuration = this.IdentifyConfigurationFromIdentifier(value.RegionIdentifier.Identifier);
            if (configuration == null)
            {
                throw new ServiceException("no region selected");
            }

            using (RegisterAccessAdapter connection = new RegisterAccessAdapter())
            {
                return RegionConfigurationManager.VerifyRegulatoryRegion(connection, configuration);
            }
        }

        /// <summary>
        /// Same lookup and exception as VerifyRegion, so nothing is written to the reader for an
        /// unknown region.
        /// </summary>
        public void WriteRegion(RegionCountryCode value)
        {
            RegionConfiguration configuration = this.IdentifyConfigurationFromIdentifier(value.RegionIdentifier.Identifier);
            if (configuration == null)
            {
                throw new ServiceException("no region selected");
            }

            using (RegisterAccessAdapter connection = new RegisterAccessAdapter())
            {
                // RESET is written first only when the current signature lists it; otherwise the
                // chosen region is written directly.
                RegionConfiguration resetRegionConfiguration = this.IdentifyConfigurationFromIdentifier(resetRegion.Identifier);
                if (resetRegionConfiguration != null)
                {
                    RegionConfigurationManager.SetRegulatoryRegion(connection, resetRegionConfiguration);
                }

                RegionConfigurationManager.SetRegulatoryRegion(connection, configuration);

                CustomerSelection userSelection = new CustomerSelection();
                userSelection.CountryCode = value.CountryCode.AlphaTwoCode;
                userSelection.RegionIdentifier = value.RegionIdentifier.Identifier;
                // Local time, not UTC, is stored with the selection.
                userSelection.Timestamp = DateTime.Now;

                CustomerSelectionReader.ToOem(connection, userSelection);
                // The reset comes last, after both the region and the selection record are
                // written.
                connection.ResetReader();
            }
        }

        /// <summary>
        /// One entry per region and country pair: a country listed under two regions appears twice.
        /// RESET and regions without country codes are skipped.
        /// </summary>
        public IEnumerable<RegionCountryCode> EnumerateRegions()
        {
            foreach (RegionConfiguration region in this.regionConfigurationProvider.AllForSignature)
            {
                if (region.Identifier != resetRegion.Identifier && region.CountryCodes != null)
                {
                    foreach (CountryCode countryCode in region.CountryCodes)
                    {
                        RegionCountryCode regionCountryCode = new RegionCountryCode();
                        {
                            regionCountryCode.CountryCode = countryCode;
                            regionCountryCode.RegionIdentifier = new RegulatoryRegionIdentity(region.Name, region.Identifier);
                        };

                        yield return regionCountryCode;
                    }
                }
            }

            yield break;
        }

        protected virtual void OnRegionsChanged()
        {
            // Copying to a local keeps an unsubscribe between the null check and the call from
            // leaving a null handler.
            EventHandler handler = this.RegionsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private RegionConfiguration IdentifyConfigurationFromName(string regionName)
        {
            RegionConfiguration configuration = null;
            foreach (RegionConfiguration region in this.regionConfigurationProvider.AllForSignature)
            {
                if (region.Name.Equals(regionName, StringComparison.OrdinalIgnoreCase))
                {
                    configuration = region;
                }
            }

            return configuration;
        }

        /// <summary>
        /// Returns null when nothing matches. If identifiers repeat, the last match wins because
        /// the loop does not stop early.
        /// </summary>
        private RegionConfiguration IdentifyConfigurationFromIdentifier(Guid regionIdentifier)
        {
            RegionConfiguration configuration = null;
            foreach (RegionConfiguration region in this.regionConfigurationProvider.AllForSignature)
            {
                if (region.Identifier.Equals(regionIdentifier))
                {
                    configuration = region;
                }
            }

            return configuration;
        }
    }
}
