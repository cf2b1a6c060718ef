/*
 * Fixed register addresses, and one count, for region, selection indicator and channel data.
 */
namespace ChannelSelect.Services
{
    public static class OemRegisters
    {
        public const int RegionInformationAddress = 0x05fc;
        public const int SelectionIndicatorOemAddress = 0x05c7;
        public const int ChannelsFirstOemAddress = 0xbc;
        /// <summary>
        /// 0x96 is 150 addresses starting at ChannelsFirstOemAddress.
        /// </summary>
        public const int ChannelsOemAddressCount = 0x96;
    }
}
