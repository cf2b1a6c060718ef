/*
 * Reads and writes MAC registers and OEM storage over an ITransport by sending host register
 * packets and parsing the replies. A plain register write sends one packet and reads nothing back,
 * while a register read reads one response packet. A command is started by writing a MacCommand to
 * HST_CMD. The MAC then streams back a CommandBegin packet, any packet specific to the command,
 * and a CommandEnd packet, and the Expect helpers consume them strictly in that order. Every call
 * shares the one transport stream, so calls must not interleave.
 */
using System;
using System.Globalization;
using System.Threading;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// There are at least two mechanisms to register access, one that works with receive mode and one that
	/// appears to work while receive mode is disabled.
	/// </summary>
	public class RegisterAccess : IRegisterAccess, IMacRegisterAccess, IOemRegisterAccess, IDisposable
	{
		private bool disposed = false;
		private ITransport transport;
		/// <summary>
		/// Records whether the transport was open at construction; Dispose closes it only when this
		/// object opened it.
		/// </summary>
		private bool wasOpen;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="transport">TransportBase</param>
		/// <remarks>
		/// OPENs the transport if it isn't already USE WITH CAUTION
		///			if this object opens the transport and it wasn't already open then it will close it on Dispose
		/// </remarks>
		public RegisterAccess(ITransport transport)
		{
			this.transport = transport;
			this.wasOpen = this.transport.IsOpen;

			if (!this.wasOpen)
			{
				this.transport.Open();

				// A fixed pause of 500 ms follows opening, before any register traffic.
				System.Threading.Thread.Sleep(500);
			}
		}

		#region IRegisterAccess Members

		public int MacReadRegister(int address)
		{
			// The int is cast to ushort, so only its low 16 bits select the register; for example,
			// 0x10001 addresses register 1.
			return (int)MacReadRegister((ushort)address);
		}

		public void MacWriteRegister(int address, int value)
		{
			MacWriteRegister((ushort)address, (uint)value);
		}

		public int[] MacReadOemData(int address, int count)
		{
			int[] data = new int[count];

			for (int i = 0; i < count; i++)
			{
				data[i] = (int)MacReadOemRegister((uint)(address + i));
			}

			return data;
		}

		public void MacWriteOemData(int address, int[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			for (int i = 0; i < data.Length; i++)
			{
				MacWriteOemRegister((uint)(address + i), (uint)data[i]);
			}
		}

		public void MacCommitOemChanges()
		{
			// Committing is done as a read of OEM address 0 whose value is thrown away.
			MacReadOemRegister(0);
		}

		#endregion

		#region IMacRegisterAccess Members

		public uint MacReadRegister(ushort address)
		{
			HostRegisterRequest request = HostRegisterRequest.Read(address);
			HostRegisterResponse response = new HostRegisterResponse();

			this.transport.WriteRadio(request);
			// The length of the response object's own buffer decides how many bytes are read.
			this.transport.ReadRadio(response);

			return response.RegisterData;
		}

		public void MacWriteRegister(ushort address, uint value)
		{
			HostRegisterRequest request = HostRegisterRequest.Write(address, value);
			this.transport.WriteRadio(request);
		}

		public uint[] MacReadOem(uint address, int count)
		{
			// Unlike MacReadOemData, this overload rejects any count below one.
			if (count < 1)
			{
				throw new ArgumentOutOfRangeException("count");
			}

			uint[] data = new uint[count];

			for (int i = 0; i < count; i++)
			{
				data[i] = MacReadOemRegister(address + (uint)i);
			}

			return data;
		}

		public void ClearMacError()
		{
			this.MacWriteRegister((ushort)HostRegister.HST_CMD, (uint)MacCommand.CMD_CLRERR);
			ExpectCommandBegin(MacCommand.CMD_CLRERR);
			ExpectCommandEnd(true);
		}

		public uint MacReadOemRegister(uint address)
		{
			this.MacWriteRegister((ushort)HostRegister.HST_OEM_ADDR, address);
			// The address register is read back, and its value discarded, before the command is
			// issued.
			this.MacReadRegister((ushort)HostRegister.HST_OEM_ADDR);
			this.MacWriteRegister((ushort)HostRegister.HST_CMD, (uint)MacCommand.CMD_RDOEM);
			ExpectCommandBegin(MacCommand.CMD_RDOEM);

			RfidPacketOemCfgRead response = this.ExpectHostCommandPacket<RfidPacketOemCfgRead>();
			ExpectCommandEnd(true);

			// This is checked only after CommandEnd has been consumed, so the whole exchange is
			// drained before it throws.
			if (address != response.Address)
			{
				throw new InvalidOperationException("Read OEM response is not for the correct address");
			}

			return response.Data;
		}

		public void MacWriteOemRegister(uint address, uint value)
		{
			this.MacWriteRegister((ushort)HostRegister.HST_OEM_ADDR, address);
			this.MacWriteRegister((ushort)HostRegister.HST_OEM_DATA, value);
			this.MacWriteRegister((ushort)HostRegister.HST_CMD, (uint)MacCommand.CMD_WROEM);
			ExpectCommandBegin(MacCommand.CMD_WROEM);
			ExpectCommandEnd(true);
		}

		public uint InitiateNonVolatileMemoryUpdate()
		{
			this.MacWriteRegister((ushort)HostRegister.HST_CMD, (uint)MacCommand.CMD_NV_MEM_UPDATE);

			ExpectCommandBegin(MacCommand.CMD_NV_MEM_UPDATE);

			RfidPacketNvMemUpdCfg response = this.ExpectHostCommandPacket<RfidPacketNvMemUpdCfg>();
			ExpectCommandEnd(true);

			// MaxLength comes from the NvMemUpdCfg packet sent between the begin and end packets.
			return response.MaxLength;
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		#endregion

		protected virtual void Dispose(bool disposing)
		{
			if (this.disposed == false)
			{
				if (disposing)
				{
					// A transport that was already open is left open for its owner.
					if (this.wasOpen == false)
					{
						this.transport.Close();
					}
				}

				this.disposed = true;
			}
		}

		protected RfidPacketCommon ReceiveHostCommandPacket()
		{
			byte[] packetHeader = new byte[sizeof(uint) * 2];

			this.transport.ReadRadio(packetHeader);

			byte[] packet;
			// The length indicator counts the 32-bit words after the 8-byte header. An indicator
			// of 2 gives 2*4+8 = 16 bytes, the size of a CommandBegin or CommandEnd packet.
			int packetBytes = RfidPacketCommon.ToPacketLengthIndicator(packetHeader, 0) * sizeof(uint) + (sizeof(uint) * 2);

			packet = new byte[packetBytes];
			System.Buffer.BlockCopy(packetHeader, 0, packet, 0, packetHeader.Length);

			this.transport.ReadRadio(packet, packetHeader.Length, packet.Length - packetHeader.Length);

			return RfidPacketFactory.FromBuffer(packet, 0, packet.Length);
		}

		private RfidPacketCommandBegin ExpectCommandBegin(MacCommand command)
		{
			RfidPacketCommandBegin packet = this.ExpectHostCommandPacket<RfidPacketCommandBegin>();

			if (command != packet.Command)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Expecting a command being for {0} but received one for {1}", command, packet));
			}

			return packet;
		}

		private RfidPacketCommandEnd ExpectCommandEnd(bool failIfNotSuccess)
		{
			RfidPacketCommandEnd packet = this.ExpectHostCommandPacket<RfidPacketCommandEnd>();

			if (null == packet)
			{
				throw new InvalidOperationException("Failed to receive the expected Command End packet");
			}

			// The message shows the status both by name and in hex.
			if (failIfNotSuccess && packet.Status != MacError.Success)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Command failed with status {0} {0:X}", packet.Status));
			}

			return packet;
		}

		private THostCommandPacket ExpectHostCommandPacket<THostCommandPacket>()
			where THostCommandPacket : RfidPacketCommon
		{
			RfidPacketCommon packet = ReceiveHostCommandPacket();
			// A packet of the wrong type has already been read off the transport, so it is lost
			// when this throws.
			THostCommandPacket hostPacket = packet as THostCommandPacket;

			if (null == hostPacket)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Expecting a packet of type {0} but actually received {1}",
					typeof(THostCommandPacket), (packet == null ? "NULL" : packet.GetType().FullName)));
			}

			return hostPacket;
		}
	}
}
