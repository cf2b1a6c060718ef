/*
 * Value type pairing a regulatory region identity with a country code for lookup and display.
 * Equality, both operators and the hash code all rest on Key, which joins the region Identifier
 * and the country alpha-two code with the invariant culture. Two values with the same key are
 * treated as equal even when their other fields differ. ToString gives display text such as
 * "Country (Region)".
 */
namespace RatelChangeRegion
{
    using System;
    using System.Globalization;

    public struct RegionCountryCode : IEquatable<RegionCountryCode>
    {
        public ObleMex.Rfid.Ratel.Configuration.RegulatoryRegionIdentity RegionIdentifier { get; set; }
        public ObleMex.Rfid.Ratel.Configuration.CountryCode CountryCode { get; set; }

        public string Key
        {
            get
            {
                // Reads both properties, so Key and every comparison need RegionIdentifier and
                // CountryCode to be set.
                return string.Format(CultureInfo.InvariantCulture, "{0}{1}", this.RegionIdentifier.Identifier, this.CountryCode.AlphaTwoCode);
            }
        }

        public static bool operator ==(RegionCountryCode a, RegionCountryCode b)
        {
            if (a.Key != b.Key)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(RegionCountryCode a, RegionCountryCode b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            // Display text follows the current UI culture, while Key uses the invariant culture so
            // that comparisons do not depend on locale.
            return string.Format(CultureInfo.CurrentUICulture, "{0} ({1})", 
                this.CountryCode.CountryName, this.RegionIdentifier.Name);
        }

        #region IEquatable<RegionCountryCode> Members

        public bool Equals(RegionCountryCode other)
        {
            if (this.Key != other.Key)
            {
                return false;
            }
            return true;
        }

        #endregion

        public override bool Equals(object value)
        {
            // Null and boxed values of any other type compare unequal.
            if (value == null || !(value is RegionCountryCode))
            {
                return false;
            }

            return this.Equals((RegionCountryCode)value);
        }

        public override int GetHashCode()
        {
            // Hashing the same Key that Equals compares keeps equal values in the same hash
            // bucket.
            return this.Key.GetHashCode();
        }
    }
}
