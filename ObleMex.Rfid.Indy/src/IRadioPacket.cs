namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Radio packet interface for transport level reads/writes
	/// </summary>
	public interface IRadioPacket
	{
		/// <summary>
		/// packet representation suitable for passing to a transport level read/write
		/// </summary>
		byte[] PacketData
		{
			// Transport reads fill this whole array, and writes send all of it.
			get;
		}
	}
}
