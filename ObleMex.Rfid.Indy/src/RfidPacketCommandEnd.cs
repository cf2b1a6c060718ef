/*
 * Wraps a command-end packet, with a millisecond counter at offset 8 and the MacError status at
 * 12, the reverse field order of RfidPacketCommandBegin.
 */
using System.Globalization;
using System.Text;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Command End packet specialisation for RFID_PACKET_TYPE_COMMAND_END packets.
	/// </summary>
	internal class RfidPacketCommandEnd : RfidPacketCommon
	{
		public RfidPacketCommandEnd(byte[] packetData) : base(packetData, 16)
		{}

		public uint MsCtr
		{
			get { return ReadUInt32(8); }
		}

		public MacError Status
		{
			get { return (MacError)ReadUInt32(12); }
		}

		public override string ToString()
		{
			StringBuilder output = BuildToString();
			output.AppendFormat(CultureInfo.CurrentCulture, ", S {0}, {1:D8}ms", this.Status, this.MsCtr);
			return output.ToString();
		}
	}
}
