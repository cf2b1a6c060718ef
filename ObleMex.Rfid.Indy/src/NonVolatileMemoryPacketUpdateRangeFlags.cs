using System;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Data mask pair as described in the naming of HstNvMemUpdRngMask rather than data + padding as described in datasheet
	/// </summary>
	[Flags()]
	public enum NonVolatileMemoryPacketUpdateRangeFlags
	{
		/// <summary>
		/// No special flags
		/// </summary>
		None = 0x00,

		/// <summary>
		/// Test mode, firmware validation logic is inhibited
		/// </summary>
		TestMode = 0x01,
	}
}
