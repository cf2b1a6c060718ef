namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// Code to help with refactoring
	///
	/// Knows how to turn the packet data into host endian values
	///		for programmtic reference
	/// </summary>
	public abstract class HostRegisterBase
		:
		IRadioPacket
		{
	    /// <summary>
	    /// Packet always sent for reading
	    /// </summary>
	    private byte [ ] packetData = new byte [ 8 ] ;

		/// <summary>
		/// This is the live eight-byte buffer, not a copy. Byte 0 is 0x01 for writes, the address
		/// is at 2-3 and the data at 4-7.
		/// </summary>
		public byte [ ] PacketData
			{
			get
				{
				return packetData ;
				}
			}

		public ushort RegisterAddress
			{
			get
				{
				return
					HostToMac.ReadUInt16 ( packetData, 2 ) ;
				}
			}
		
		public uint RegisterData
			{
			get
				{
				return
					HostToMac.ReadUInt32 ( packetData, 4 ) ;
				}
			}
		}
	}
