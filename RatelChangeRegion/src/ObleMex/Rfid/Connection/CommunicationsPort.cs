namespace ObleMex.Rfid.Connection
{
    using System;
    using System.Globalization;

    public enum CommunicationsPortHint
    {
        None,
        Bluetooth,
        USB
    }

    /// <summary>
    /// Helper class that contains information about an RFID hardware device that can be connected via a serial port
    /// </summary>
    public class CommunicationsPort
    {
        /// <summary>
        /// Device name of the port
        /// </summary>
        private string deviceName;

        /// <summary>
        /// Friendly name for the port
        /// </summary>
        private string friendlyName;

        /// <summary>
        /// Api specific information
        /// </summary>
        private CommunicationsPortHint hints;

        /// <summary>
        /// Initializes a new instance of the CommunicationsPort class.
        /// </summary>
        /// <param name="deviceName">Device name of the port</param>
        /// <param name="friendlyName">Friendly name of the port</param>
        /// <param name="hints">Hints for the port</param>
        public CommunicationsPort(string deviceName, string friendlyName, CommunicationsPortHint hints)
        {
            // An empty name is rejected the same way as null.
            if (string.IsNullOrEmpty(deviceName))
            {
                throw new ArgumentNullException("deviceName");
            }

            if (string.IsNullOrEmpty(friendlyName))
            {
                friendlyName = deviceName;
            }

            // The device name is appended unless the friendly name already contains it, ignoring
            // case. For example, "USB Serial" with "COM4" becomes "USB Serial[COM4]", while "COM4"
            // alone is kept as is.
            if (friendlyName.IndexOf(deviceName, StringComparison.OrdinalIgnoreCase) < 0)
            {
                friendlyName = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}[{1}]",
                    friendlyName,
                    deviceName);
            }

            this.deviceName = deviceName;
            this.friendlyName = friendlyName;
            this.hints = hints;
        }

        /// <summary>
        /// Gets name of the device
        /// </summary>
        public string DeviceName
        {
            get { return this.deviceName; }
        }

        /// <summary>
        /// Gets friendly name of the port
        /// </summary>
        public string FriendlyName
        {
            get { return this.friendlyName; }
        }

        public CommunicationsPortHint Hints
        {
            get { return this.hints; }
        }

        /// <summary>
        /// Parses the trailing digits of the device name, ignoring one final colon. "COM12" gives
        /// 12, and "COM3:" gives 3.
        /// </summary>
        public int DeviceIndex
        {
            get
            {
                try
                {
                    int startIndex;
                    int endIndex;
                    string name;

                    name = this.DeviceName;
                    if (name.EndsWith(":", StringComparison.OrdinalIgnoreCase))
                    {
                        startIndex = name.Length - 1;
                        endIndex = name.Length - 1;
                    }
                    else
                    {
                        startIndex = name.Length;
                        endIndex = name.Length;
                    }

                    // Walks left until a non-digit and then steps back onto the first digit. A
                    // name made only of digits stops at index 0.
                    while (startIndex > 0)
                    {
                        if (!char.IsDigit(name[--startIndex]))
                        {
                            ++startIndex;
                            break;
                        }
                    }

                    return int.Parse(name.Substring(startIndex, endIndex - startIndex), CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    // A name with no trailing digits parses an empty string. That throws
                    // FormatException, so the index is 0.
                    return 0;
                }
            }
        }
    }
}
