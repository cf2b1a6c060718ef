/*
 * Copies a packet out of a buffer and wraps it in the class that matches its packet type. Types
 * without a class of their own become a plain RfidPacketCommon, which the typed checks in
 * RegisterAccess reject.
 */
namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Array of bytes to typed packet factory
	/// </summary>
	public static class RfidPacketFactory
	{
		public static RfidPacketCommon FromBuffer(byte[] buffer, int offset, int count)
		{
			RfidPacketType type = RfidPacketCommon.ToPacketType(buffer, offset);

			// The copy gives each packet its own array, starting at index 0.
			byte[] packet = new byte[count];
			System.Buffer.BlockCopy(buffer, offset, packet, 0, count);

			switch (type)
			{
				case RfidPacketType.RFID_PACKET_TYPE_COMMAND_BEGIN:
					return new RfidPacketCommandBegin(packet);

				case RfidPacketType.RFID_PACKET_TYPE_COMMAND_END:
					return new RfidPacketCommandEnd(packet);

				case RfidPacketType.RFID_PACKET_TYPE_NVMEMUPDCFG:
					return new RfidPacketNvMemUpdCfg(packet);

				case RfidPacketType.RFID_PACKET_TYPE_OEMCFG_READ:
					return new RfidPacketOemCfgRead(packet);

				default:
					// do not expect to need to generate this
					return new RfidPacketCommon(packet);
			}
		}
	}
}
