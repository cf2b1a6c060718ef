/*
 * Wraps one channel's raw register words, a flag word and a packed PLL word, and derives its
 * frequency and display label from them. Name depends on Frequency, which unpacks divider and
 * multiplier from PllDividerMultiplier. Only the IsUsed and IsEnabled setters change
 * ChannelInformation after construction.
 */
using System;
using System.Globalization;

namespace ChannelSelect.Entities
{
    public class OemFrequencyConfiguration
    {
        /// <summary>
        /// Name compares these with Frequency exactly, so a value that differs by rounding gets the
        /// plain label.
        /// </summary>
        private const double MHz865_7 = 865.7E6;
        private const double MHz866_3 = 866.3E6;
        private const double MHz866_9 = 866.9E6;
        private const double MHz867_5 = 867.5E6;

        #region Constructor

        public OemFrequencyConfiguration(int channelInformation, int pllDivMult, int pllDacControl)
        {
            ChannelInformation = channelInformation;
            PllDividerMultiplier = pllDivMult;
            PllDacControl = pllDacControl;
        }

        #endregion

        #region Properties

        public int ChannelInformation { get; private set; }
        public int PllDividerMultiplier { get; private set; }
        public int PllDacControl { get; private set; }

        public bool IsUsed
        {
            // Bit 0 carries the used flag.
            get { return (ChannelInformation & 0x01) > 0; }
            set {
                // Clears bit 0, then sets it only when value is true; for example 0x03 set to
                // false gives 0x02.
                int newValue = ChannelInformation & 0xfffffe;
                if (value) { newValue |= 0x01; }
                ChannelInformation = newValue;
            }
        }
 
        public bool IsEnabled
        {
            get { return (ChannelInformation & 0x02) > 0; }
            set {
                // Same pattern for bit 1; for example 0x03 set to false gives 0x01.
                int newValue = ChannelInformation & 0xfffffd;
                if (value) { newValue |= 0x02; }
                ChannelInformation = newValue;
            }
        }

        public bool IsEmpty
        {
            // ChannelInformation is not checked, so a flagged channel with both PLL words zero
            // still counts as empty.
            get { return (PllDividerMultiplier == 0) && (PllDacControl == 0); }
        }

        public int PllMultiplierRatio
        {
            // The multiplier is the low 16 bits.
            get { return (PllDividerMultiplier & 0xffff); }
        }

        public int PllDividerRatio
        {
            // The divider is bits 16 to 23.
            get { return (PllDividerMultiplier >> 16) & 0xff; }
        }

        public double Frequency
        {
            get {
                try
                {
                    // Step is 24 MHz / (divider * 4). For example, 0x003C21D1 gives divider 60 and
                    // multiplier 8657, so 100 kHz * 8657 = 865.7 MHz. Decimal division throws on a
                    // zero divider, where double division would give NaN or Infinity.
                    return (double)((24000000m * PllMultiplierRatio) / (PllDividerRatio * 4));
                }
                catch (DivideByZeroException)
                {
                    // A zero divider yields 0, which Name shows as "0.000MHz".
                    return 0;
                }
            }
        }

        public string Name
        {
            get {
                var freq = Frequency;
                var format = "{0:0.000}MHz";
                // For example, 865.7E6 gives "Channel 04 (865.700MHz)".
                if (MHz865_7.Equals(freq)) { format = "Channel 04 ({0:0.000}MHz)"; }
                else if (MHz866_3.Equals(freq)) { format = "Channel 07 ({0:0.000}MHz)"; }
                else if (MHz866_9.Equals(freq)) { format = "Channel 10 ({0:0.000}MHz)"; }
                else if (MHz867_5.Equals(freq)) { format = "Channel 13 ({0:0.000}MHz)"; }
                
                // Divides by one million to show MHz, with the decimal separator taken from the
                // current UI culture.
                return String.Format(CultureInfo.CurrentUICulture, format, freq/1000000);
            }
        }

        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
