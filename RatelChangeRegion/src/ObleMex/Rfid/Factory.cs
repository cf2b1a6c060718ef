namespace ObleMex.Rfid
{
    using ObleMex.Rfid.Indy;
    using ObleMex.Rfid.Ratel;

    /// <summary>
    /// Finds the reader on the port the RFID API configuration names.
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// Null when no radio answers there. The port is closed again before this returns, so
        /// each radio context can open it on its own.
        /// </summary>
        public static IReaderDevice GetReader()
        {
            var reader = new ReaderDevice(new RatelRfidApiConfiguration().PortName);

            try
            {
                reader.DetermineRadioState();
            }
            finally
            {
                reader.Close();
            }

            if (reader.RadioState == FirwareState.Unknown)
            {
                reader.Dispose();
                return null;
            }
            return reader;
        }

        private class ReaderDevice : RadioInterface, IReaderDevice
        {
            public ReaderDevice(string portName)
                : base(portName)
            {
            }
        }
    }
}
