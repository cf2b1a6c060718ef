/*
 * Converts a stored CustomerSelection into a RegionCountryCode by looking up its country code and
 * its region identifier through the two injected providers.
 */
namespace RatelChangeRegion.Services
{
    using System;

    public class ConvertService: IConvertService
    {
        private ICountryCodeProvider countryCodeProvider;
        private ObleMex.Rfid.Ratel.Configuration.IRegulatoryRegionIdentityProvider regulatoryRegionIdentityProvider;

        /// <summary>
        /// Both providers are required; a null one throws ArgumentNullException that names the
        /// parameter.
        /// </summary>
        public ConvertService(ICountryCodeProvider countryCodeProvider, 
            ObleMex.Rfid.Ratel.Configuration.IRegulatoryRegionIdentityProvider regulatoryRegionIdentityProvider)
        {
            if (countryCodeProvider == null)
            {
                throw new ArgumentNullException("countryCodeProvider");
            }     
            if (regulatoryRegionIdentityProvider == null)
            {
                throw new ArgumentNullException("regulatoryRegionIdentityProvider");
            }
            this.countryCodeProvider = countryCodeProvider;
            this.regulatoryRegionIdentityProvider = regulatoryRegionIdentityProvider;
        }

        public RegionCountryCode ToRegionCountryCode(Entities.CustomerSelection value)
        {
            // The selection's Timestamp is not carried over. Whatever the providers return for
            // unknown codes goes into the result unchanged, and Key is later built from it.
            RegionCountryCode result = new RegionCountryCode();

            result.CountryCode = this.countryCodeProvider.FromCode(value.CountryCode);
            result.RegionIdentifier = this.regulatoryRegionIdentityProvider.FromIdentifier(value.RegionIdentifier);
            return result;
        }
    }
}
