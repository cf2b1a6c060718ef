using System;
using System.Globalization;
using Microsoft.Win32;
using ObleMex.Rfid.Connection;

namespace CombinedFirmwareLoader.Services
{
	public class PortNameProvider : IPortNameProvider
	{
		private string portName;

		/// <summary>
		/// A null or empty value, even one set explicitly, makes the next read detect the port and
		/// cache it.
		/// </summary>
		public string PortName
		{
			get
			{
				if (string.IsNullOrEmpty(portName))
				{
					portName = DetectPortName();
				}

				return portName;
			}

			set
			{
				portName = value;
			}
		}

		/// <summary>
		/// FTDI driver entries are tried first, then the registry CommPort, then COM1:, so the
		/// result is never empty.
		/// </summary>
		private static string DetectPortName()
		{
			string portName = DetectPortNameFromDrivers();

			if (string.IsNullOrEmpty(portName))
			{
				portName = DetectPortNameFromRegistry();
			}

			if (string.IsNullOrEmpty(portName))
			{
				portName = "COM1:";
			}

			return portName;
		}

		/// <summary>
		/// Empty when the key is missing or the value is zero or unreadable. CommPort 3 gives
		/// "COM3:".
		/// </summary>
		private static string DetectPortNameFromRegistry()
		{
			try
			{
				using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\ObleMex\\Rfid\\Ratel"))
				{
					int value = (regKey != null) ? (int)regKey.GetValue("CommPort", 0) : 0;
					return (value > 0) ? string.Format(CultureInfo.InvariantCulture, "COM{0}:", value) : string.Empty;
				}
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		private static string DetectPortNameFromDrivers()
		{
			try
			{
				return FtdiSerialPort.FirstAvailablePort();
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
