using System;
using System.Text;
using System.IO;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Indy Transport/Commands
	/// </summary>
	public static class TransportExtensions
	{
		#region Radio

		/// <summary>
		/// Abort an executing command, cleaning up any execution after completion of current operation.
		/// </summary>
		/// <param name="transport">host-radio transport layer</param>
		/// <remarks>
		/// A Abort command is a transport-level command. It passes directly from the host to the \HeartBeat MCU within
		/// the reader and is responded to by the \HeartBeat MCU. A Abort command is used by the host to abort any command
		/// which is in operation or is currently pending in the reader.
		/// </remarks>
		public static void AbortRadio(this ITransport transport)
		{
			// Abort is written directly to the transport, not through HST_CMD.
			WriteRadio(transport, TransportCommand.Abort);

			// Reads only what is pending at this instant. If the reply has not arrived yet, the
			// array is empty and nothing is read.
			byte[] reply = new byte[transport.BytesToRead];
			transport.ReadRadio(reply);
		}

		/// <summary>
		/// Cancel an executing command as quickly as possible, without cleanup.
		/// </summary>
		/// <param name="transport">host-radio transport layer</param>
		/// <remarks>
		/// A Cancel operation, where the \HeartBeat MCU is not expected to respond. If the \HeartBeat
		/// MCU sees a command, it just cancels any current operation and deletes any data in its transmit queue.
		/// This is used for emergency implementations with extremely tight timing restrictions and USB bus traffic issues.
		/// (Not recommended for normal operation)
		/// </remarks>
		public static void CancelRadio(this ITransport transport)
		{
			// No reply is expected, so nothing is read.
			WriteRadio(transport, TransportCommand.Cancel);
		}

		/// <summary>
		/// Request the serial number of the attached radio device
		/// </summary>
		/// <param name="transport">host-radio transport layer</param>
		/// <returns>Serial number of the radio</returns>
		/// <exception cref="RfidErrorException">RadioNotRespondingError if device doesn't respond</exception>
		public static string GetSerialNumber(this ITransport transport)
		{
			try
			{
				byte[] buffer = new byte[256];

				// Drains stale input in chunks of up to 256 bytes so the reply is not mixed with
				// earlier data.
				while (0 < transport.BytesToRead)
				{
					transport.ReadRadio(buffer, 0, Math.Min(transport.BytesToRead, buffer.Length));
				}

				transport.WriteRadio(TransportCommand.GetSerialNumber);

				// Reply header: byte 0 is the total length including these two bytes, and byte 1
				// must be 3.
				transport.ReadRadio(buffer, 0, 2);

				if (buffer[1] != 3)
				{
					throw RfidErrorException.Build(RfidStatus.ErrorRadioNotResponding, "GetSerialNumber");
				}

				// Byte 0 cannot exceed 255, so the reply always fits the 256-byte buffer.
				transport.ReadRadio(buffer, 2, buffer[0] - 2);

				// UTF-16 little-endian text: a length of 18 leaves 16 bytes, which is 8 characters
				// before Trim.
				return System.Text.Encoding.Unicode.GetString(buffer, 2, buffer[0] - 2).Trim();
			}
			catch (TimeoutException te)
			{
				// Timeouts and IO errors become RfidErrorException; the not-responding error above
				// propagates as thrown.
				throw new RfidErrorException("GetSerialNumber failed", te);
			}
			catch (IOException io)
			{
				throw new RfidErrorException("GetSerialNumber failed", io);
			}
		}

		/// <summary>
		/// Verify the radio can read its serial number
		/// </summary>
		/// <param name="transport">host-radio transport layer</param>
		/// <returns>Serial number or empty string</returns>
		public static string EnumerateRadio(this ITransport transport)
		{
			try
			{
				// Any RfidErrorException becomes an empty string; other exceptions propagate.
				return GetSerialNumber(transport);
			}
			catch (RfidErrorException) // error reading serial number means radio isn't present or has reset USB
			{}

			return string.Empty;
		}

		/// <summary>
		/// Transport layer level read
		/// </summary>
		/// <remarks>
		/// Only thinking about USB at the moment
		/// Does not do any "on reset" or flushing as that's unknown
		/// Is only aimed at Transport level reads, not "commands"
		/// </remarks>
		public static int ReadRadio(this ITransport transport, byte[] buffer)
		{
			return ReadRadio(transport, buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Transport layer level read
		/// </summary>
		/// <remarks>
		/// Only thinking about USB at the moment
		/// Does not do any "on reset" or flushing as that's unknown
		/// Is only aimed at Transport level reads, not "commands"
		/// </remarks>
		public static int ReadRadio(this ITransport transport, byte[] buffer, int offset, int count)
		{
			int bytesActuallyRead = 0;

			// Loops until count bytes arrive; a count of 0 reads nothing.
			while (bytesActuallyRead < count)
			{
				int bytesRead = transport.Read(buffer, offset + bytesActuallyRead, count - bytesActuallyRead);

				// A zero-byte read counts as failure, not end of data, so a silent radio cannot
				// keep this loop spinning.
				if (bytesRead == 0)
				{
					throw new IOException("Read from radio returned no data");
				}

				bytesActuallyRead += bytesRead;
			}

			// Returns the bytes still pending after the read, not the number read.
			return transport.BytesToRead;
		}

		/// <summary>
		/// Transport layer level read
		/// </summary>
		/// <remarks>
		/// Only thinking about USB at the moment
		/// Does not do any "on reset" or flushing as that's unknown
		/// Is only aimed at Transport level reads, not "commands"
		/// </remarks>
		public static int ReadRadio(this ITransport transport, IRadioPacket packet)
		{
			if (null == packet)
			{
				throw new ArgumentNullException("packet");
			}

			if (null == packet.PacketData)
			{
				throw new ArgumentException("packet has no packet data");
			}

			// Fills the whole PacketData array, so the packet's size sets how many bytes are read.
			return transport.ReadRadio(packet.PacketData, 0, packet.PacketData.Length);
		}

		/// <summary>
		/// Transport layer level reset function
		/// </summary>
		/// <param name="transport">transport interface</param>
		/// <param name="resetType">reset -or- reset to bootlaoder</param>
		/// <remarks>
		/// Only thinking about USB at the moment
		/// Does not do any "on reset" or flushing as that's unknown
		/// Is only aimed at Transport level resets, not "commands"
		/// </remarks>
		public static void ResetRadio(this ITransport transport, MacResetType resetType)
		{
			// Neither reset reads a reply; any other reset type throws ErrorInvalidParameter.
			if (MacResetType.Soft == resetType)
			{
				transport.WriteRadio(TransportCommand.Reset);
			}
			else if (MacResetType.ToBootloader == resetType)
			{
				transport.WriteRadio(TransportCommand.ResetToBootloader);
			}
			else
			{
				throw RfidErrorException.Build(RfidStatus.ErrorInvalidParameter, "ResetRadio");
			}
		}

		/// <summary>
		/// Transport layer level write
		/// </summary>
		/// <remarks>
		/// Only thinking about USB at the moment
		/// Does not do any "on reset" or flushing as that's unknown
		/// Is only aimed at Transport level writes, not "commands"
		/// </remarks>
		public static void WriteRadio(this ITransport transport, byte[] buffer)
		{
			transport.Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Transport layer level write
		/// </summary>
		/// <remarks>
		/// Only thinking about USB at the moment
		/// Does not do any "on reset" or flushing as that's unknown
		/// Is only aimed at Transport level writes, not "commands"
		/// </remarks>
		public static void WriteRadio(this ITransport transport, IRadioPacket packet)
		{
			if (null == packet)
			{
				throw new ArgumentNullException("packet");
			}

			if (null == packet.PacketData)
			{
				throw new ArgumentException("packet has no packet data");
			}

			transport.Write(packet.PacketData, 0, packet.PacketData.Length);
		}

		#endregion
	}
}
