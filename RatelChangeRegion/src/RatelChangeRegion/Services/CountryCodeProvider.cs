namespace RatelChangeRegion.Services
{
    using RatelChangeRegion.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ObleMex.Rfid.Ratel.Configuration;

    /// <summary>
    /// Lists country codes from every region the provider holds, using All rather than
    /// AllForSignature, so the firmware signature does not filter them.
    /// </summary>
    public class CountryCodeProvider : ICountryCodeProvider
    {
        private IRegionConfigurationProvider regionConfigurationProvider;

        public CountryCodeProvider(IRegionConfigurationProvider regionConfigurationProvider)
        {
            if (regionConfigurationProvider == null)
            {
                throw new ArgumentNullException("regionConfigurationProvider");
            }

            this.regionConfigurationProvider = regionConfigurationProvider;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and the first region holding the code wins. An
        /// unknown code never yields null: it returns a new entry with that code and an empty name.
        /// </summary>
        public CountryCode FromCode(string code)
        {
            foreach (CountryCode countryCode in this.All)
            {
                if (countryCode.AlphaTwoCode.Equals(code))
                {
                    return countryCode;
                }
            }

            CountryCode retCountryCode;

            retCountryCode = new CountryCode();
            retCountryCode.AlphaTwoCode = code;
            retCountryCode.CountryName = string.Empty;

            return retCountryCode;
        }

        /// <summary>
        /// Lazy: the provider is re-read on each enumeration. A null region list or null
        /// CountryCodes contributes nothing, and a code in several regions is yielded once per
        /// region.
        /// </summary>
        public IEnumerable<CountryCode> All
        {
            get
            {
                if (this.regionConfigurationProvider.All != null)
                {
                    foreach (RegionConfiguration region in this.regionConfigurationProvider.All)
                    {
                        if (region.CountryCodes != null)
                        {
                            foreach (CountryCode countryCode in region.CountryCodes)
                            {
                                yield return countryCode;
                            }
                        }
                    }
                }

                yield break;
            }
        }
    }
}
