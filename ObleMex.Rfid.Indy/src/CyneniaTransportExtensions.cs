using System;
using System.IO;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Collection of extension methods for the radio ITransport interface, which is the common
	/// type used for communication between the host and radio.
	/// </summary>
	public static class CyneniaTransportExtensions
	{
		/// <summary>
		/// Commands go out as type-1 packets; replies must arrive as type-2 packets with type code
		/// 0.
		/// </summary>
		private const byte CommandPacket = 1;
		private const byte DataPacket = 2;
		private const byte DataPacketTypeCodeNone = 0;
		private const byte EchoVersionCommand = 1;
		private const byte WriteBlockCommand = 242;
		private const byte EraseFlashCommand = 244;
		private const byte NoError = 0;
		/// <summary>
		/// Read timeout in milliseconds for Execute; EraseFlash uses 2000 instead.
		/// </summary>
		private const int DefaultTimeout = 500;
		/// <summary>
		/// Every reply starts with this fixed 9-byte header, read before the payload length is
		/// known.
		/// </summary>
		private const int MinimumCyneniaDataPacketBufferLength = 9;
		
		#region Control

		/// <summary>
		/// Verify the communications between host and control MCU
		/// </summary>
		/// <returns>Version number of contol MCU software</returns>
		public static Version EnumerateControl(this ITransport transport)
		{
			Version version = null;

			try
			{
				CyneniaDataPacket request = new CyneniaDataPacket(
					CommandPacket,
					EchoVersionCommand);

				// No response surfaces as CommandException, which is swallowed so the caller sees
				// null.
				CyneniaDataPacket reply = Execute(transport, request);

				if (reply.IsCommandFor(request) && reply.Options == NoError &&
					reply.ParametersLength == 3)	// file version length will be 3 not 4
				{
					byte[] parameters = reply.GetParameters();

					// Parameters arrive least significant first: bytes {3, 2, 1} give version
					// 1.2.3.
					version = new Version(parameters[2], parameters[1], parameters[0]);
				}
			}
			catch (CommandException)
			{
				// a failure to respond is not anything that needs to be communicated further
			}

			return version;
		}

		#endregion

		#region Firmware

		/// <summary>
		/// Erase the mailbox MCU flash (ready for a new firmware image)
		/// </summary>
		public static void EraseFlash(this ITransport transport)
		{
			CyneniaDataPacket request = new CyneniaDataPacket(CommandPacket, EraseFlashCommand);
			// Erasing is given 2000 ms rather than the 500 ms default.
			CyneniaDataPacket response = Execute(transport, request, 2000);
			response.ThrowIfNotFor(request).ThrowIfOptionError();
		}

		/// <summary>
		/// Write a block of firmware (to be stored in flash)
		/// </summary>
		/// <param name="block">pre-padded firmware data</param>
		public static void WriteBlock(this ITransport transport, byte[] block)
		{
			CyneniaDataPacket request = new CyneniaDataPacket(CommandPacket, WriteBlockCommand, 0x00, block);
			CyneniaDataPacket response = Execute(transport, request);
			response.ThrowIfNotFor(request).ThrowIfOptionError();
		}
		
		#endregion

		#region ExecuteCyneniaDataPacketCommand
		
		/// <summary>
		/// Execute a CYNENIA data packet command and return the response.
		/// </summary>
		/// <param name="transport">host-radio transport</param>
		/// <param name="command">command to be executed</param>
		/// <returns>reply to the comand</returns>
		public static CyneniaDataPacket Execute(this ITransport transport, CyneniaDataPacket command)
		{
			return Execute(transport, command, DefaultTimeout);
		}

		/// <summary>
		/// Execute a CYNENIA data packet command and return the response.
		/// </summary>
		/// <param name="transport">host-radio transport</param>
		/// <param name="command">command to be executed</param>
		/// <param name="timeout">timeout in mS</param>
		/// <returns>reply to the comand</returns>
		public static CyneniaDataPacket Execute(this ITransport transport, CyneniaDataPacket command, int timeout)
		{
			int originalTimeout = transport.ReadTimeout;

			try
			{
				// The timeout is swapped per command and restored in finally, even when the
				// command fails.
				transport.ReadTimeout = timeout;

				byte[] commandBytes = command.ToArray();
				transport.Write(commandBytes, 0, commandBytes.Length);

				return ReadCyneniaDataPacket(transport);
			}
			catch (TimeoutException te)
			{
				// Only timeouts and IO errors are wrapped; other exceptions propagate unchanged.
				throw new CommandException("failed to receive response before timeout", te);
			}
			catch (IOException io)
			{
				throw new CommandException("failed to execute command", io);
			}
			finally
			{
				transport.ReadTimeout = originalTimeout;
			}
		}

		#endregion

		#region Private Methods

		private static CyneniaDataPacket ReadCyneniaDataPacket(ITransport transport)
		{
			byte[] header = new byte[MinimumCyneniaDataPacketBufferLength];

			transport.ReadRadio(header);

			if ((header[0] != DataPacket) || (header[1] != DataPacketTypeCodeNone))
			{
				throw new IOException("Failed to read 2,0 packet header");
			}
			
			// Payload length is little-endian at bytes 5-6: 0x10, 0x01 gives 272, so 281 bytes are
			// read in all.
			int payloadLength = header[5] + (header[6] << 8);
			byte[] cyneniaDataPacketBytes = new byte[MinimumCyneniaDataPacketBufferLength + payloadLength];

			Buffer.BlockCopy(header, 0, cyneniaDataPacketBytes, 0, header.Length);

			// ReadRadio keeps reading until the buffer is filled and throws IOException on a
			// zero-length read, which Execute wraps.
			transport.ReadRadio(cyneniaDataPacketBytes, header.Length, cyneniaDataPacketBytes.Length - header.Length);

			return new CyneniaDataPacket(cyneniaDataPacketBytes);
		}
		
		#endregion

	}
}
