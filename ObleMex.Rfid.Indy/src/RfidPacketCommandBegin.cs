/*
 * Wraps a command-begin packet, with the MAC command at offset 8 and a millisecond counter at 12;
 * the 16 given to the base covers both fields.
 */
using System.Globalization;
using System.Text;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// CommandBegin packet specialisation for RFID_PACKET_TYPE_COMMAND_BEGIN packets.
	/// </summary>
	internal class RfidPacketCommandBegin : RfidPacketCommon
	{
		public RfidPacketCommandBegin(byte[] packetData) : base(packetData, 16)
		{}

		public MacCommand Command
		{
			get { return (MacCommand)ReadUInt32(8); }
		}

		public uint MsCtr
		{
			get { return base.ReadUInt32(12); }
		}

		public override string ToString()
		{
			StringBuilder output = BuildToString();
			output.AppendFormat(CultureInfo.CurrentCulture, ", C {0}, {1:D8}ms", this.Command, this.MsCtr);
			return output.ToString();
		}
	}
}
