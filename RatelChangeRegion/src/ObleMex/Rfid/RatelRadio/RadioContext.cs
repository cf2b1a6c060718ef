namespace ObleMex.Rfid.RatelRadio
{
    using ObleMex.Rfid.Indy;
    using ObleMex.Rfid.Ratel;
    using log4net;

    /// <summary>
    /// A RadioInterface on the configured port, kept open from Create to Dispose so that every
    /// access of the session goes over one opening. MacReset closes it.
    /// </summary>
    public class RadioContext : RadioInterface, IRadioContext
    {
        private static ILog log = LogManager.GetLogger(typeof(RadioContext));

        private RegisterAccess registers;

        private RadioContext(string portName)
            : base(portName)
        {
        }

        public IRegisterAccess MacAndOem
        {
            get { return this.registers; }
        }

        public RadioInterface Commands
        {
            get { return this; }
        }

        /// <summary>
        /// The name only tells the user apart in the log.
        /// </summary>
        public static IRadioContext Create(string name)
        {
            string portName = new RatelRfidApiConfiguration().PortName;
            var context = new RadioContext(portName);

            log.DebugFormat("{0} opens {1}", name, portName);
            // The MAC answers host register traffic with flow control on, as DetermineRadioState
            // finds it.
            context.Transport.IsFlowControlEnabled = true;
            context.Open();
            context.registers = new RegisterAccess(context.Transport);
            return context;
        }
    }
}
