using System;
using Microsoft.Win32;

namespace ObleMex.Rfid.Connection
{
    /// <summary>
    /// An object that helps with
    /// connecting to Ftdi Serial Port
    /// </summary>
    public class FtdiSerialPort
    {
        /// <summary>
        /// registry key for active serial devices
        /// </summary>
        public const string ActiveDevicesRegistryKeyName = @"Drivers\Active";

        /// <summary>
        /// Take an array of numbers in string format
        /// and sorts it in descending order.
        /// </summary>
        public static string[] SortNumericDescending(string[] numbers)
        {
            // Sorts the array in place and returns the same array. Names that do not parse count
            // as 0 and fall after positive numbers. For example, {"2","10","x"} becomes
            // {"10","2","x"}.
            Array.Sort(numbers, delegate(string a, string b)
            {
                int valueA;

                try
                {
                    valueA = int.Parse(a, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    valueA = 0;
                }

                int valueB;

                try
                {
                    valueB = int.Parse(b, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    valueB = 0;
                }

                return -valueA.CompareTo(valueB);
            });
            return numbers;
        }

        /// <summary>
        /// Gets the first available FTDI
        /// serial port
        /// </summary>
        /// <returns>
        /// The first avaliable FTDI device serial port
        /// or an empty string if none are available.
        /// </returns>
        public static string FirstAvailablePort()
        {
            // Stays empty when the registry key is missing or no entry matches.
            string name = string.Empty;
            using (var activeDevices = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ActiveDevicesRegistryKeyName))
            {
                if (activeDevices != null)
                {
                    // The highest-numbered active entry that matches wins.
                    foreach (string subKeyName in SortNumericDescending(activeDevices.GetSubKeyNames()))
                    {
                        using (RegistryKey currentSubKey = activeDevices.OpenSubKey(subKeyName))
                        {
                            if (currentSubKey != null)
                            {

                                object key = currentSubKey.GetValue("Key");
                                // Case-insensitive substring match on the entry's Key value.
                                // Entries without a Name value are skipped.
                                if (key != null && key.ToString().IndexOf(@"Drivers\USB\ClientDrivers\FTDI_DEVICE", StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    object portName = currentSubKey.GetValue("Name");
                                    if (portName != null)
                                    {
                                        name = portName.ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return name;
        }
    }
}
