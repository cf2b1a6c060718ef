namespace RatelChangeRegion.Entities
{
    using System;
    using System.Collections.Generic;
    using RatelChangeRegion.Properties;

    /// <summary>
    /// Represents a User interface selection such as a button click or
    /// radio button group choice.
    /// </summary>
    public class CustomerSelection
    {
        /// <summary>
        /// Backing field for the CountryCode property.
        /// </summary>
        private string countryCode;
        
        /// <summary>
        /// Backing field for the RegionIdentifier property.
        /// </summary>
        private Guid regionIdentifier;

        /// <summary>
        /// Backing field for the Timestamp property.
        /// </summary>
        private DateTime timestamp;

        /// <summary>
        /// Gets or sets the AlphaTwoCode of the user selected CountryCode.
        /// </summary>
        public string CountryCode
        {
            get
            {
                return this.countryCode;
            }

            set
            {
                // Setters raise a change only when the value actually differs.
                if (this.countryCode != value)
                {
                    this.countryCode = value;
                    this.OnPropertyChanged("CountryCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value specifying the identifier of the
        /// regulatory region that was selected by the user.
        /// </summary>
        /// <remarks>
        /// A region identifier can span multiple regulatory authorities.
        /// Therefore the AlphaTwoCode property is used to accurately select
        /// the an exact Country code. Certain country codes are governed by
        /// different regulations.  For example, Australia and Canada are both
        /// part of Region 3.
        /// </remarks>
        public Guid RegionIdentifier
        {
            get
            {
                return this.regionIdentifier;
            }

            set
            {
                if (this.regionIdentifier != value)
                {
                    this.regionIdentifier = value;
                    this.OnPropertyChanged("RegionIdentifier");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value specifying the universal coordinated time stamp
        /// recorded before the selection was writen to the reader.
        /// </summary>
        public DateTime Timestamp
        {
            get
            {
                return this.timestamp;
            }

            set
            {
                if (this.timestamp != value)
                {
                    this.timestamp = value;
                    this.OnPropertyChanged("Timestamp");
                }
            }
        }
        
        /// <summary>
        /// Determines if the CustomerSelection is valid.
        /// </summary>
        /// <returns>True when there no validation errors.
        /// Otherwise False.</returns>
        public bool IsValid()
        {
            bool result = true;
            // Any yielded error makes the result false. The loop still runs the remaining checks.
            foreach (string error in this.Validate())
            {
                result = false;
            }
            
            return result;
        }

        /// <summary>
        /// Determines if the CustomerSelection is valid.
        /// </summary>
        /// <returns>Returns a collection of validation error
        /// message strings.</returns>
        public IEnumerable<string> Validate()
        {
            // The checks are independent, so every failing rule is reported, not just the first.
            if (string.IsNullOrEmpty(this.CountryCode))
            {
                yield return Resources.CustomerSelectionValidationErrorCountryCodeEmpty;
            }

            // Guid.Empty is the default value, so an identifier that was never set fails here.
            if (Guid.Empty.Equals(this.RegionIdentifier))
            {
                yield return Resources.CustomerSelectionValidationErrorRegionIdentifierEmpty;
            }

            // DateTime.MinValue is the default of DateTime, so a timestamp that was never set
            // fails here.
            if (DateTime.MinValue.Equals(this.Timestamp))
            {
                yield return Resources.CustomerSelectionValidationErrorTimestampEmpty;
            }
        }

        /// <summary>
        /// Invokes the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }
    }
}
