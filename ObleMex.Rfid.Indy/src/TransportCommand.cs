namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Transport-level commands, answered by the control processor rather than the MAC. The first
	/// byte 0xC0 sets them apart from register requests (0 or 1), control packets (2) and
	/// non-volatile memory packets (0x0D).
	/// </summary>
	public static class TransportCommand
	{
		public static readonly byte[] Abort = new byte[] { 0xC0, 0x01 };

		public static readonly byte[] Cancel = new byte[] { 0xC0, 0x02 };

		/// <summary>
		/// Answered by [total length, 3, UTF-16LE serial number].
		/// </summary>
		public static readonly byte[] GetSerialNumber = new byte[] { 0xC0, 0x03 };

		public static readonly byte[] Reset = new byte[] { 0xC0, 0x04 };

		public static readonly byte[] ResetToBootloader = new byte[] { 0xC0, 0x05 };
	}
}
