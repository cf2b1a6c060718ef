/*
 * Supplies the serial port name, detecting it lazily when none was set. It tries the FTDI driver
 * entries first, then a CommPort number in the software registry key, and finally falls back to
 * "COM1:".
 */
using System;
using System.Globalization;
using Microsoft.Win32;
using ObleMex.Rfid.Connection;

namespace ChannelSelect.Services
{
	public class PortNameProvider : IPortNameProvider
	{
		private string portName;

		public string PortName
		{
			get
			{
				// Null and empty both trigger detection and the result is cached, so setting an
				// empty name makes the next read detect again.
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

		public static string DetectPortName()
		{
			string portName = string.Empty;

			if (string.IsNullOrEmpty(portName))
			{
				portName = DetectPortNameFromDrivers();
			}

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

		public static string DetectPortNameFromRegistry()
		{
			string portName = string.Empty;

			try
			{
				int value = 0;

				using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey
							(
								"Software\\ObleMex\\Rfid\\Ratel"
							))
				{
					if (regKey != null)
					{
						// A CommPort of 3 gives "COM3:", while 0 or a negative value gives empty.
						// A non-int value throws, and the catch turns that into an empty name too.
						value = (int)regKey.GetValue("CommPort", 0);
					}
				}

				if (value > 0)
				{
					portName = string.Format(CultureInfo.InvariantCulture, "COM{0}:", value);
				}
			}
			catch (Exception)
			{
				portName = string.Empty;
			}

			return portName;
		}

		public static string DetectPortNameFromDrivers()
		{
			try
			{
				// Any exception from the registry scan is treated as no port found.
				return FtdiSerialPort.FirstAvailablePort();
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}
	}
}
