/*
 * Builds the host-to-MAC packet that carries one range of data for a non-volatile memory update,
 * and reads its fields back from the built bytes. BuildPacket lays out an 8-byte header, then the
 * target address at offset 8, a CRC at 12, a word of flags and padding at 16, and the data from 20
 * on. The data is padded with zero bytes to a multiple of four, and the getters read those same
 * offsets.
 */
using System.Globalization;
using System.Text;

namespace ObleMex.Rfid.Indy
{
	internal class NonVolatileMemoryPacketUpdateRange : NonVolatileMemoryPacket
	{
		public NonVolatileMemoryPacketUpdateRange(uint absoluteAddress, bool testMode, byte[] data, int offset, int count)
			: this(absoluteAddress, (testMode ? NonVolatileMemoryPacketUpdateRangeFlags.TestMode : NonVolatileMemoryPacketUpdateRangeFlags.None), data, offset, count)
		{ }

		public NonVolatileMemoryPacketUpdateRange(uint absoluteAddress, NonVolatileMemoryPacketUpdateRangeFlags flags, byte[] data, int offset, int count)
			: base(BuildPacket(absoluteAddress, flags, data, offset, count))
		{
		}

		/// <summary>
		/// Address in MAC memory
		/// </summary>
		public uint AbsoluteAddress
		{
			get { return HostToMac.ReadUInt32(PacketData, 8); }
		}

		public uint Crc
		{
			get { return HostToMac.ReadUInt32(PacketData, 12); }
		}

		public bool IsTestMode
		{
			get { return (PacketData[16] & 0x01) > 0; }
		}

		public int BytePadding
		{
			get { return (PacketData[16] >> 1) & 0x03; }
		}

		public override string ToString()
		{
			StringBuilder output = BuildToString();
			output.AppendFormat(CultureInfo.CurrentCulture, ", Addr {0:X8}, CRC {1:X8}, Test {2}, Pad {3}", AbsoluteAddress, Crc, IsTestMode, BytePadding);
			return output.ToString();
		}

		/// <summary>
		/// We're building a host-to-MAC packet so we need to do our best to avoid the conversions from network byte
		/// order associated with the RfidPacket derived classes.
		/// </summary>
		private static byte[] BuildPacket(uint absoluteAddress, NonVolatileMemoryPacketUpdateRangeFlags flags, byte[] data, int offset, int count)
		{
			int remainder;
			int packetLengthIndicator;
			byte[] packetData;

			// The length indicator counts the 32-bit words after the 8-byte header, which is three
			// fixed words plus the data words. For example, a count of 10 leaves remainder 2, so
			// there are 2 pad bytes, the indicator is 6 and the packet is 32 bytes.
			if ((remainder = count % 4) == 0)
			{
				packetLengthIndicator = (count / 4) + 3;
				packetData = new byte[count + (sizeof(uint) * 5)];
			}
			else
			{
				packetLengthIndicator = (count / 4) + 1 + 3;
				remainder = 4 - remainder;
				packetData = new byte[count + remainder + (sizeof(uint) * 5)];
			}

			int mask = (((flags & NonVolatileMemoryPacketUpdateRangeFlags.TestMode) > 0) ? 0x01 : 0x00);

			// Bit 0 holds test mode and bits 1 and 2 hold the number of pad bytes, as BytePadding
			// decodes them; test mode with 2 pad bytes gives a mask of 5.
			mask += remainder * 0x02;

			packetData[0] = 13;
			packetData[1] = 240;
			packetData[2] = (byte)NonVolatileMemoryCommand.UpdateRange;		// Command low
			packetData[3] = 0x00;		// Command high
			packetData[4] = (byte)(packetLengthIndicator & 0xFF);
			packetData[5] = (byte)((packetLengthIndicator >> 8) & 0xFF);
			packetData[6] = 0x00;		// PacketHostStatusUnreliable
			packetData[7] = 0x00;		// reserved

			System.Buffer.BlockCopy(System.BitConverter.GetBytes(absoluteAddress), 0, packetData, 8, sizeof(uint));	// absolute address
			System.Buffer.BlockCopy(System.BitConverter.GetBytes(mask), 0, packetData, 16, sizeof(uint));	// mask

			// The pad bytes follow the data and stay zero because the new array starts out zeroed.
			System.Buffer.BlockCopy(data, offset, packetData, 20, count);	// byte padding and data

			// the CRC covers everything except the CRC field itself
			uint crc32 = CRC32.FastCrc32(0, packetData, 0, 12);
			// Seeding the second pass with the first result makes the two spans act as one
			// continuous input to the CRC.
			crc32 = CRC32.FastCrc32(crc32, packetData, 16, packetData.Length - 16);

			System.Buffer.BlockCopy(System.BitConverter.GetBytes(crc32), 0, packetData, 12, sizeof(uint));	// CRC field

			return packetData;
		}
	}
}
