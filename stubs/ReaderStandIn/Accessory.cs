// Stand-in for the reader accessory, a device that cannot be had here. It plays the control
// microcontroller and the radio MAC on a pseudo-terminal, answering what ObleMex.Rfid.Indy sends.
// An image (control firmware or MAC non-volatile memory) carries its version in its first four
// bytes, least significant component first.
namespace ReaderStandIn
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;
	using ObleMex.Rfid.Indy;

	public class Accessory : IDisposable
	{
		private const int CustomerSelectionRegister = 4040;
		private const int CustomerSelectionOem = 1480;
		private const int CustomerSelectionWords = 8;
		private const uint ImageBase = 0x104000;
		private const int NonVolatileMaxLength = 64;
		private const byte EchoVersion = 1;
		private const byte WriteBlock = 242;
		private const byte EraseFlash = 244;

		private readonly object sync = new object();
		private readonly List<byte> input = new List<byte>();
		private readonly Dictionary<int, int> macRegisters = new Dictionary<int, int>();
		private PseudoTerminal terminal;
		private Thread thread;
		private volatile bool stopping;
		private bool hostConnected;
		private MemoryStream controlImage;
		private MemoryStream macImage;

		public Accessory()
		{
			this.Oem = new Dictionary<int, int>();
			this.MacCustomerSelection = new int[CustomerSelectionWords];
			this.RangeFaults = new Queue<NonVolatileMemoryStatus>();
			this.ControlSerialNumber = this.MacSerialNumber = string.Empty;
		}

		public IDictionary<int, int> Oem { get; private set; }

		public Version MacFirmwareVersion { get; set; }

		public Version MacBootloaderVersion { get; set; }

		public Version ControlFirmwareVersion { get; set; }

		public Version ControlBootloaderVersion { get; set; }

		public bool ControlInBootloader { get; set; }

		public bool MacInBootloader { get; set; }

		public int BatteryLevel { get; set; }

		public string ControlSerialNumber { get; set; }

		public string MacSerialNumber { get; set; }

		public int MacResets { get; private set; }

		/// <summary>
		/// MAC registers 4040-4047: OEM words 1480-1487 as they stood at the MAC's last reset.
		/// </summary>
		public int[] MacCustomerSelection { get; private set; }

		/// <summary>
		/// Statuses that answer the next UpdateRange packets in place of the stand-in's own check.
		/// </summary>
		public Queue<NonVolatileMemoryStatus> RangeFaults { get; private set; }

		public int UpdateCompletes { get; private set; }

		/// <summary>
		/// Reads of OEM address 0, which is how the project commits OEM changes.
		/// </summary>
		public int OemCommits { get; private set; }

		/// <summary>
		/// Without a settings file, default.settings beside this assembly gives the starting state.
		/// </summary>
		public static Accessory Start(string linkPath, string settingsFile)
		{
			Accessory accessory = new Accessory();
			accessory.Load(settingsFile ?? Path.Combine(Path.GetDirectoryName(new Uri(typeof(Accessory).Assembly.CodeBase).LocalPath), "default.settings"));
			accessory.terminal = new PseudoTerminal(linkPath);
			accessory.thread = new Thread(accessory.Serve) { IsBackground = true, Name = "ReaderStandIn" };
			accessory.thread.Start();
			return accessory;
		}

		public void Load(string fileName)
		{
			foreach (string line in File.ReadAllLines(fileName))
			{
				string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length < 2 || words[0].StartsWith("#", StringComparison.Ordinal))
				{
					continue;
				}

				switch (words[0])
				{
					case "control": this.ControlInBootloader = words[1] == "bootloader"; break;
					case "mac": this.MacInBootloader = words[1] == "bootloader"; break;
					case "control-bootloader-version": this.ControlBootloaderVersion = new Version(words[1]); break;
					case "control-firmware-version": this.ControlFirmwareVersion = new Version(words[1]); break;
					case "mac-bootloader-version": this.MacBootloaderVersion = new Version(words[1]); break;
					case "mac-firmware-version": this.MacFirmwareVersion = new Version(words[1]); break;
					case "control-serial": this.ControlSerialNumber = words[1]; break;
					case "mac-serial": this.MacSerialNumber = words[1]; break;
					case "battery": this.BatteryLevel = int.Parse(words[1]); break;
					case "oem":
						int address = ParseWord(words[1]);
						for (int i = 2; i < words.Length; i++)
						{
							this.Oem[address + i - 2] = ParseWord(words[i]);
						}
						break;
					default: throw new InvalidDataException("Unknown setting " + words[0]);
				}
			}

			this.MacCustomerSelection = this.ReadOem(CustomerSelectionOem, CustomerSelectionWords);
		}

		public void Dispose()
		{
			this.stopping = true;
			if (this.thread != null)
			{
				this.thread.Join();
			}
			if (this.terminal != null)
			{
				this.terminal.Dispose();
			}
		}

		private static int ParseWord(string text)
		{
			return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
				? (int)Convert.ToUInt32(text.Substring(2), 16)
				: int.Parse(text);
		}

		private static int VersionWord(Version version)
		{
			return (version == null) ? 0 : RatelConvert.ToInt32(RatelConvert.GetBytes(version), 0);
		}

		private static byte[] RfidPacket(RfidPacketType type, int first, int second)
		{
			byte[] packet = new byte[16];
			packet[0] = 1;
			HostToMac.WriteUInt16(packet, 2, (ushort)type);
			HostToMac.WriteUInt16(packet, 4, 2);
			HostToMac.WriteUInt32(packet, 8, (uint)first);
			HostToMac.WriteUInt32(packet, 12, (uint)second);
			return packet;
		}

		/// <summary>
		/// The layout NonVolatileMemoryPacketStatus reads: magic, command Status, two words.
		/// </summary>
		private static byte[] StatusPacket(NonVolatileMemoryCommand regarding, NonVolatileMemoryStatus status)
		{
			byte[] packet = new byte[16];
			HostToMac.WriteUInt16(packet, 0, 0xF00D);
			HostToMac.WriteUInt16(packet, 4, 2);
			HostToMac.WriteUInt16(packet, 8, (ushort)regarding);
			HostToMac.WriteUInt16(packet, 10, (ushort)status);
			return packet;
		}

		private void Serve()
		{
			byte[] buffer = new byte[4096];

			while (!this.stopping)
			{
				int count = this.terminal.Read(buffer, 20);

				lock (this.sync)
				{
					if (count > 0)
					{
						this.hostConnected = true;
						for (int i = 0; i < count; i++)
						{
							this.input.Add(buffer[i]);
						}
						this.Process();
					}
					else if (count < 0 && this.hostConnected)
					{
						this.hostConnected = false;
						this.HostClosed();
					}
				}

				if (count < 0)
				{
					Thread.Sleep(20);
				}
			}
		}

		/// <summary>
		/// A control in its bootloader runs the image written since the erase once the host lets go
		/// of the port.
		/// </summary>
		private void HostClosed()
		{
			this.input.Clear();
			if (this.ControlInBootloader && this.controlImage != null && this.controlImage.Length >= 4)
			{
				this.ControlFirmwareVersion = RatelConvert.ToVersion(this.controlImage.ToArray(), 0);
				this.ControlInBootloader = false;
				this.controlImage = null;
			}
		}

		private void Process()
		{
			int length;

			while (this.input.Count > 0 && (length = this.FrameLength()) > 0)
			{
				byte[] frame = this.input.GetRange(0, length).ToArray();
				this.input.RemoveRange(0, length);

				if (frame[0] == 0x02)
				{
					this.AnswerControlPacket(frame);
				}
				else if (this.ControlInBootloader)
				{
					// Only control packets reach a control in its bootloader.
				}
				else if (frame[0] == TransportCommand.Reset[0])
				{
					this.AnswerTransportCommand(frame);
				}
				else if (frame[0] == 0x0D)
				{
					this.AnswerNonVolatileMemory(frame);
				}
				else if (frame[0] <= 1)
				{
					this.AnswerRegister(frame);
				}
			}
		}

		/// <summary>
		/// The whole frame's length once enough of it is there to tell, 0 until then; a byte that
		/// starts no frame is a frame of its own and is dropped.
		/// </summary>
		private int FrameLength()
		{
			int length;

			switch (this.input[0])
			{
				case 0x00:
				case 0x01: length = 8; break;
				case 0x02: length = (this.input.Count < 7) ? int.MaxValue : 9 + this.input[5] + (this.input[6] << 8); break;
				case 0x0D: length = (this.input.Count < 6) ? int.MaxValue : 8 + 4 * (this.input[4] + (this.input[5] << 8)); break;
				case 0xC0: length = TransportCommand.Reset.Length; break;
				default: length = 1; break;
			}

			return (length <= this.input.Count) ? length : 0;
		}

		private void AnswerTransportCommand(byte[] frame)
		{
			byte command = frame[frame.Length - 1];

			if (command == TransportCommand.GetSerialNumber[1])
			{
				this.Send(RatelConvert.GetBytes((this.MacInBootloader ? "BL" : string.Empty) + this.MacSerialNumber));
			}
			else if (command == TransportCommand.Reset[1])
			{
				this.MacResets++;
				this.ResetMac(false);
			}
			else if (command == TransportCommand.ResetToBootloader[1])
			{
				this.ResetMac(true);
			}

			// Abort and Cancel find nothing running to stop, and Abort's reply is what is pending.
		}

		private void ResetMac(bool toBootloader)
		{
			this.MacInBootloader = toBootloader;
			this.macImage = null;
			this.MacCustomerSelection = this.ReadOem(CustomerSelectionOem, CustomerSelectionWords);
		}

		private void AnswerRegister(byte[] frame)
		{
			int address = HostToMac.ReadUInt16(frame, 2);

			if (frame[0] == 1)
			{
				this.WriteRegister(address, (int)HostToMac.ReadUInt32(frame, 4));
			}
			else
			{
				HostToMac.WriteUInt32(frame, 4, (uint)this.ReadRegister(address));
				this.Send(frame);
			}
		}

		private int ReadRegister(int address)
		{
			switch ((RegisterAddresses)address)
			{
				case RegisterAddresses.MacFirmwareVersion: return VersionWord(this.MacFirmwareVersion);
				case RegisterAddresses.MacBootloaderVersion: return VersionWord(this.MacBootloaderVersion);
				case RegisterAddresses.ControlBootloaderVersion: return VersionWord(this.ControlBootloaderVersion);
				case RegisterAddresses.ControlFirmwareVersion: return VersionWord(this.ControlFirmwareVersion);
				case RegisterAddresses.ControlBatteryLevel: return this.BatteryLevel;
			}

			int[] serialNumber = RatelConvert.ToInt32(RatelConvert.GetBytes(this.ControlSerialNumber));
			int value;

			if (address >= (int)RegisterAddresses.ControlSerialNumber && address < (int)RegisterAddresses.ControlSerialNumber + serialNumber.Length)
			{
				value = serialNumber[address - (int)RegisterAddresses.ControlSerialNumber];
			}
			else if (address >= CustomerSelectionRegister && address < CustomerSelectionRegister + CustomerSelectionWords)
			{
				value = this.MacCustomerSelection[address - CustomerSelectionRegister];
			}
			else
			{
				this.macRegisters.TryGetValue(address, out value);
			}

			return value;
		}

		private void WriteRegister(int address, int value)
		{
			if (address == (int)RegisterAddresses.ResetControl)
			{
				this.ControlInBootloader |= (uint)value == (uint)CyneniaCommandSpecial.ResetToBootloader;
				return;
			}

			this.macRegisters[address] = value;
			if (address == (int)HostRegister.HST_CMD)
			{
				this.RunMacCommand((MacCommand)value);
			}
		}

		/// <summary>
		/// Answers a command with COMMAND_BEGIN, its data packets and COMMAND_END (status 0 for
		/// success).
		/// </summary>
		private void RunMacCommand(MacCommand command)
		{
			int oemAddress = this.ReadRegister((int)HostRegister.HST_OEM_ADDR);
			int status = 0;

			this.Send(RfidPacket(RfidPacketType.RFID_PACKET_TYPE_COMMAND_BEGIN, (int)command, Environment.TickCount));
			switch (command)
			{
				case MacCommand.CMD_RDOEM:
					this.OemCommits += (oemAddress == 0) ? 1 : 0;
					this.Send(RfidPacket(RfidPacketType.RFID_PACKET_TYPE_OEMCFG_READ, oemAddress, this.ReadOem(oemAddress, 1)[0]));
					break;
				case MacCommand.CMD_WROEM:
					this.Oem[oemAddress] = this.ReadRegister((int)HostRegister.HST_OEM_DATA);
					break;
				case MacCommand.CMD_NV_MEM_UPDATE:
					this.Send(RfidPacket(RfidPacketType.RFID_PACKET_TYPE_NVMEMUPDCFG, NonVolatileMaxLength, 1));
					this.macImage = new MemoryStream();
					break;
				case MacCommand.CMD_CLRERR:
					break;
				default:
					status = 1;
					break;
			}
			this.Send(RfidPacket(RfidPacketType.RFID_PACKET_TYPE_COMMAND_END, Environment.TickCount, status));

			if (this.macImage != null && command == MacCommand.CMD_NV_MEM_UPDATE)
			{
				this.Send(StatusPacket(NonVolatileMemoryCommand.Status, NonVolatileMemoryStatus.EntryOk));
			}
		}

		/// <summary>
		/// In update mode each UpdateRange is checked against its CRC and kept; UpdateComplete
		/// leaves the image to run at the next reset.
		/// </summary>
		private void AnswerNonVolatileMemory(byte[] frame)
		{
			NonVolatileMemoryCommand command = (NonVolatileMemoryCommand)HostToMac.ReadUInt16(frame, 2);
			NonVolatileMemoryStatus status;

			if (this.macImage == null)
			{
				status = NonVolatileMemoryStatus.CommandIgnored;
			}
			else if (command == NonVolatileMemoryCommand.UpdateComplete)
			{
				this.UpdateCompletes++;
				status = (this.macImage.Length == 0) ? NonVolatileMemoryStatus.ExitNoWrites : NonVolatileMemoryStatus.ExitSuccess;
				if (this.macImage.Length >= 4)
				{
					this.MacFirmwareVersion = RatelConvert.ToVersion(this.macImage.ToArray(), 0);
				}
				// The MAC then restarts into the image by itself; the host only waits for it.
				this.ResetMac(false);
			}
			else if (command != NonVolatileMemoryCommand.UpdateRange)
			{
				status = NonVolatileMemoryStatus.UnknownCommand;
			}
			else if (this.RangeFaults.Count > 0)
			{
				status = this.RangeFaults.Dequeue();
			}
			else if (CRC32.FastCrc32(CRC32.FastCrc32(0, frame, 0, 12), frame, 16, frame.Length - 16) != HostToMac.ReadUInt32(frame, 12))
			{
				status = NonVolatileMemoryStatus.CrcError;
			}
			else
			{
				int padding = (frame[16] >> 1) & 0x03;
				this.macImage.Position = HostToMac.ReadUInt32(frame, 8) - ImageBase;
				this.macImage.Write(frame, 20, frame.Length - 20 - padding);
				status = NonVolatileMemoryStatus.Success;
			}

			this.Send(StatusPacket(command, status));
		}

		/// <summary>
		/// Control packets are answered only in the bootloader, with options 0 for no error.
		/// </summary>
		private void AnswerControlPacket(byte[] frame)
		{
			if (!this.ControlInBootloader)
			{
				return;
			}

			int sum = 0;
			byte options = 0;
			byte[] parameters = null;

			for (int i = 0; i < frame.Length - 2; i++)
			{
				sum += frame[i];
			}

			if ((sum & 0xFFFF) != HostToMac.ReadUInt16(frame, frame.Length - 2))
			{
				options = 1;
			}
			else if (frame[3] == EchoVersion)
			{
				Version version = this.ControlBootloaderVersion;
				parameters = new byte[] { (byte)version.Build, (byte)version.Minor, (byte)version.Major };
			}
			else if (frame[3] == EraseFlash)
			{
				this.controlImage = new MemoryStream();
			}
			else if (frame[3] == WriteBlock && this.controlImage != null)
			{
				this.controlImage.Write(frame, 7, frame.Length - 9);
			}
			else
			{
				options = 2;
			}

			this.Send(new CyneniaDataPacket(frame[2], frame[3], options, parameters).ToArray());
		}

		private int[] ReadOem(int address, int count)
		{
			int[] words = new int[count];

			for (int i = 0; i < count; i++)
			{
				int word;
				this.Oem.TryGetValue(address + i, out word);
				words[i] = word;
			}

			return words;
		}

		private void Send(byte[] data)
		{
			this.terminal.Write(data);
		}
	}
}
