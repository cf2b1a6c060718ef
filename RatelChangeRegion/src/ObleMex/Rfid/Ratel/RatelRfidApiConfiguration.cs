namespace ObleMex.Rfid.Ratel
{
    using System.Globalization;
    using Microsoft.Win32;

    /// <summary>
    /// The RFID API's settings in HKLM Software\ObleMex\Rfid\Ratel, where ChannelSelect also
    /// reads the port. A new instance starts from what is stored there.
    /// </summary>
    public class RatelRfidApiConfiguration
    {
        private const string KeyName = @"Software\ObleMex\Rfid\Ratel";
        private const string CommPortValueName = "CommPort";

        private int commPortIndex;

        /// <summary>
        /// A missing key or value gives port 1.
        /// </summary>
        public RatelRfidApiConfiguration()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                this.commPortIndex = (key == null) ? 1 : (int)key.GetValue(CommPortValueName, 1);
            }
        }

        /// <summary>
        /// The port the reader is opened on: CommPort 3 gives "COM3:".
        /// </summary>
        public string PortName
        {
            get { return string.Format(CultureInfo.InvariantCulture, "COM{0}:", this.commPortIndex); }
        }

        public RatelRfidApiConfiguration WithCommPortIndex(int index)
        {
            this.commPortIndex = index;
            return this;
        }

        public void Write()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyName))
            {
                key.SetValue(CommPortValueName, this.commPortIndex, RegistryValueKind.DWord);
            }
        }
    }
}
