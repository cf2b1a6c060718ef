using System.Globalization;
using System.Text;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// MAC-to-host status packet: 8-byte header, the command it regards at byte 8, the status at
	/// 10 and the MAC error code at 12. It is made empty and filled by ReadRadio.
	/// </summary>
	internal class NonVolatileMemoryPacketStatus : NonVolatileMemoryPacket
	{
		private const int PacketSize = 16;

		public NonVolatileMemoryPacketStatus()
			: base(new byte[PacketSize])
		{
		}

		public NonVolatileMemoryCommand RegardingCommand
		{
			get { return (NonVolatileMemoryCommand)HostToMac.ReadUInt16(PacketData, 8); }
		}

		public NonVolatileMemoryStatus Status
		{
			get { return (NonVolatileMemoryStatus)HostToMac.ReadUInt16(PacketData, 10); }
		}

		public uint MacErrorCode
		{
			get { return HostToMac.ReadUInt32(PacketData, 12); }
		}

		public override string ToString()
		{
			StringBuilder output = BuildToString();
			output.AppendFormat(CultureInfo.CurrentCulture, ", Re {0}, Status {1}, Error {2:X8}", RegardingCommand, Status, MacErrorCode);
			return output.ToString();
		}
	}
}
