namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Registers read and written through host register access. The MAC answers its own; the
	/// control processor answers those from 0xE000 itself while it runs firmware.
	/// </summary>
	public enum RegisterAddresses : ushort
	{
		/// <summary>
		/// MAC firmware version, also the first four bytes of the firmware signature.
		/// </summary>
		MacFirmwareVersion = 0x0000,

		MacBootloaderVersion = 0x0002,

		ControlBootloaderVersion = 0xE000,
		ControlFirmwareVersion = 0xE001,

		/// <summary>
		/// Accessory battery charge in percent.
		/// </summary>
		ControlBatteryLevel = 0xE002,

		/// <summary>
		/// Written with a CyneniaCommandSpecial value.
		/// </summary>
		ResetControl = 0xE003,

		/// <summary>
		/// First of the words that hold the serial number as a string descriptor.
		/// </summary>
		ControlSerialNumber = 0xE010,
	}
}
