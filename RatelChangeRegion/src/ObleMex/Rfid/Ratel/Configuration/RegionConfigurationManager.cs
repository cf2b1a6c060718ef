namespace ObleMex.Rfid.Ratel.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ObleMex.Rfid.Indy;

    /// <summary>
    /// The reader's region lives in its OEM words: the region information at 1532 (words 0-3 the
    /// identifier, where ChannelSelect reads it, words 4-11 the name as a string descriptor), plus
    /// the region's own OEM words from the region file.
    /// </summary>
    public static class RegionConfigurationManager
    {
        private const int RegionInformationAddress = 1532;
        private const int RegionInformationCount = 12;

        /// <summary>
        /// Prompt is set when the reader holds no region identifier, so one must be chosen.
        /// </summary>
        public static RegulatoryRegionIdentity GetSelectedRegion(IOemRegisterAccess registers, out bool prompt)
        {
            int[] words = registers.MacReadOemData(RegionInformationAddress, RegionInformationCount);
            var region = new RegulatoryRegionIdentity(
                RatelConvert.ToString(RatelConvert.GetBytes(words, 4, RegionInformationCount - 4), 0),
                RatelConvert.ToGuid(words, 0));

            prompt = region.Identifier == Guid.Empty;
            return region;
        }

        /// <summary>
        /// Writes the region information and the region's OEM words, then commits them once.
        /// </summary>
        public static void SetRegulatoryRegion(IOemRegisterAccess registers, RegionConfiguration configuration)
        {
            foreach (KeyValuePair<int, int[]> block in Blocks(configuration))
            {
                registers.MacWriteOemData(block.Key, block.Value);
            }

            registers.MacCommitOemChanges();
        }

        /// <summary>
        /// True only when every word SetRegulatoryRegion writes reads back the same.
        /// </summary>
        public static bool VerifyRegulatoryRegion(IOemRegisterAccess registers, RegionConfiguration configuration)
        {
            foreach (KeyValuePair<int, int[]> block in Blocks(configuration))
            {
                if (!block.Value.SequenceEqual(registers.MacReadOemData(block.Key, block.Value.Length)))
                {
                    return false;
                }
            }

            return true;
        }

        private static IEnumerable<KeyValuePair<int, int[]>> Blocks(RegionConfiguration configuration)
        {
            // A name longer than the eight words hold (15 characters) makes Array.Copy throw.
            int[] information = new int[RegionInformationCount];
            int[] name = RatelConvert.ToInt32(RatelConvert.GetBytes(configuration.Name));

            Array.Copy(RatelConvert.ToInt32(configuration.Identifier.ToByteArray()), information, 4);
            Array.Copy(name, 0, information, 4, name.Length);
            yield return new KeyValuePair<int, int[]>(RegionInformationAddress, information);

            foreach (OemWords words in configuration.Oem ?? new OemWords[0])
            {
                yield return new KeyValuePair<int, int[]>(words.Address, words.Values);
            }
        }
    }
}
