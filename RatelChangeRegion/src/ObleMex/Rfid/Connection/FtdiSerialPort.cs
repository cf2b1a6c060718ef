/*
 * Finds the serial port name of an active FTDI USB device by scanning the registry's active-driver
 * list under HKEY_LOCAL_MACHINE. FirstAvailablePort opens Drivers\Active and orders its subkey
 * names with SortNumericDescending, so higher-numbered entries are checked first. It returns the
 * Name value of the first subkey whose Key value mentions the FTDI client driver path. It returns
 * an empty string when the key is absent or no subkey matches.
 */
namespace ObleMex.Rfid.Connection
{
    using System;
    using System.Globalization;
    using Microsoft.Win32;

    public class FtdiSerialPort
    {
        public const string ActiveDevicesRegistryKeyName = @"Drivers\Active";
        
        /// <summary>
        /// Sorts the array in place and returns that same array rather than a copy; a name that is
        /// not an integer counts as 0, so "12", "3", "x" becomes "12", "3", "x", and such names tie
        /// with "0" in no fixed order.
        /// </summary>
        public static string[] SortNumericDescending(string[] numbers)
        {
            Array.Sort(numbers, delegate(string a, string b)
            {
                int anum;
                try
                {
                    anum = Int32.Parse(a, NumberStyles.Integer, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    anum = 0;
                }
                int bnum;
                try
                {
                    bnum = Int32.Parse(b, NumberStyles.Integer, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    bnum = 0;
                }
                // Negating the ascending comparison gives descending order.
                return -(anum.CompareTo(bnum));
            });
            return numbers;
        }

        public static string FirstAvailablePort()
        {
            string port = string.Empty;

            // Open the FTDI divers port "Active" subkeys
            using (RegistryKey activeDevices = Registry.LocalMachine.OpenSubKey(ActiveDevicesRegistryKeyName))
            {
                if (activeDevices != null)
                {

                    // String sort the "Active" subkeys names descending numerically
                    foreach (string subKeyName in SortNumericDescending(activeDevices.GetSubKeyNames()))
                    {
                        // Each subkey is disposed in the finally block below, including when the
                        // loop ends early through break.
                        RegistryKey subKey = activeDevices.OpenSubKey(subKeyName);

                        try
                        {

                            if (subKey != null)
                            {

                                object value = subKey.GetValue("Key");
                                // The Key value holds a driver registry path; the FTDI path may
                                // appear anywhere in it and is matched without regard to case.
                                if (value != null && (value.ToString().IndexOf(@"Drivers\USB\ClientDrivers\FTDI_DEVICE", StringComparison.OrdinalIgnoreCase) >= 0))
                                {
                                    object portName = subKey.GetValue("Name");
                                    if (portName != null)
                                    {
                                        port = portName.ToString();
                                        // Stops at the first match, so any lower-numbered FTDI
                                        // entries are not considered.
                                        break;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (subKey != null)
                            {
                                subKey.Dispose();
                            }
                        }
                    }
                }
            }
            return port;
        }
    }
}
