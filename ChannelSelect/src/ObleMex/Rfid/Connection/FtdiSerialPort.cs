/*
 * Finds a serial port by scanning the active-driver registry entries, highest-numbered first, for
 * one loaded by the FTDI USB client driver. It returns that entry's Name value, or an empty string
 * when the key is missing or nothing matches.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace ObleMex.Rfid.Connection
{
	public class FtdiSerialPort
	{
		public const string ActiveDevicesRegistryKeyName = @"Drivers\Active";

		public static string[] SortNumericDescending(string[] numbers)
		{
			// Sorts the given array in place and returns that same array. Entries that do not
			// parse as integers count as 0, so ["2","10","x"] becomes ["10","2","x"].
			Array.Sort(numbers, delegate(string a, string b)
			{
				int intA;
				try
				{
					intA = int.Parse(a, NumberStyles.Integer, CultureInfo.InvariantCulture);
				}
				catch (FormatException)
				{
					intA = 0;
				}

				int intB;
				try
				{
					intB = int.Parse(b, NumberStyles.Integer, CultureInfo.InvariantCulture);
				}
				catch (FormatException)
				{
					intB = 0;
				}

				return -intA.CompareTo(intB);
			});

			return numbers;
		}

		public static string FirstAvailablePort()
		{
			string portName = string.Empty;

			using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(ActiveDevicesRegistryKeyName))
			{
				if (regKey != null)
				{
					foreach (string subKeyName in SortNumericDescending(regKey.GetSubKeyNames()))
					{
						using (RegistryKey subKey = regKey.OpenSubKey(subKeyName))
						{
							if (subKey != null)
							{
								object key = subKey.GetValue("Key");
								// The match is a case-insensitive substring test on the Key value.
								// A matching entry without a Name value does not stop the scan.
								if (key != null && key.ToString().IndexOf(@"Drivers\USB\ClientDrivers\FTDI_DEVICE", StringComparison.OrdinalIgnoreCase) >= 0)
								{
									object name = subKey.GetValue("Name");
									if (name != null)
									{
										portName = name.ToString();
										break;
									}
								}
							}
						}
					}
				}
			}

			return portName;
		}
	}
}
