namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// The response from the MAC to a NonVolatileMemoryCommand.
	/// </summary>
	public enum NonVolatileMemoryStatus
	{
		/// <summary>
		/// Values 0x01 and 0x0C have no member; a cast to them still succeeds and prints as a
		/// number.
		/// </summary>
		Success = 0x00,

		WriteFailed = 0x02,
		UnknownCommand = 0x03,
		CommandIgnored = 0x04,
		BoundsCheckError = 0x05,
		Magic = 0x06,
		PacketLength = 0x07,
		ExitError = 0x08,
		ExitSuccess = 0x09,
		ExitNoWrites = 0x0A,
		GeneralReceivePacketError = 0x0B,
		InternalMemoryBoundsError = 0x0D,
		EntryOk = 0x0E,
		ReceivePacketMax = 0x0F,
		ReceiveTimeout = 0x10,
		CrcError = 0x11,
	}
}
