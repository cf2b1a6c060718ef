using System;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Versions and values of the MAC and the control processor, each read over register access.
	/// A version is four bytes, least significant component first.
	/// </summary>
	public static class RegisterAccessExtensions
	{
		public static Version ReadImpinjBootloaderVersion(this IRegisterAccess registers)
		{
			return ReadVersion(registers, RegisterAddresses.MacBootloaderVersion);
		}

		public static Version ReadImpinjFirmwareVersion(this IRegisterAccess registers)
		{
			return ReadVersion(registers, RegisterAddresses.MacFirmwareVersion);
		}

		public static Version ReadCyneniaBootloaderVersion(this IRegisterAccess registers)
		{
			return ReadVersion(registers, RegisterAddresses.ControlBootloaderVersion);
		}

		public static Version ReadCyneniaFirmwareVersion(this IRegisterAccess registers)
		{
			return ReadVersion(registers, RegisterAddresses.ControlFirmwareVersion);
		}

		/// <summary>
		/// The first word's low byte gives the descriptor's length in bytes, which sets how many
		/// further words are read.
		/// </summary>
		public static string ReadCyneniaSerialNumber(this IRegisterAccess registers)
		{
			int address = (int)RegisterAddresses.ControlSerialNumber;
			int first = registers.MacReadRegister(address);
			int[] words = new int[Math.Max(1, ((first & 0xFF) + 3) / 4)];

			words[0] = first;
			for (int i = 1; i < words.Length; i++)
			{
				words[i] = registers.MacReadRegister(address + i);
			}

			return RatelConvert.ToString(RatelConvert.GetBytes(words), 0);
		}

		public static int ReadCyneniaBatteryLevel(this IRegisterAccess registers)
		{
			return registers.MacReadRegister((int)RegisterAddresses.ControlBatteryLevel);
		}

		private static Version ReadVersion(IRegisterAccess registers, RegisterAddresses address)
		{
			return RatelConvert.ToVersion(RatelConvert.GetBytes(registers.MacReadRegister((int)address)), 0);
		}
	}
}
