namespace RatelChangeRegion.Services
{
    using System;
    using ObleMex.Rfid.Indy;
    using ObleMex.Rfid.Ratel.Configuration;
    using ObleMex.Rfid.RatelRadio;

    /// <summary>
    /// Each instance opens its own radio context. Callers wrap it in using so the context is
    /// released after one operation.
    /// </summary>
    public class RegisterAccessAdapter : IRegisterAccess, IMacRegisterAccess, IOemRegisterAccess, IDisposable
    {
        private bool disposed;

        private IRadioContext radioContext;

        public RegisterAccessAdapter() : base()
        {
            this.radioContext = RadioContext.Create("RegisterAccessAdapter");
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public int MacReadRegister(int address)
        {
            return this.radioContext.MacAndOem.MacReadRegister(address);
        }

        public void MacWriteRegister(int address, int value)
        {
            this.radioContext.MacAndOem.MacWriteRegister(address, value);
        }

        public int[] MacReadOemData(int address, int count)
        {
            return this.radioContext.MacAndOem.MacReadOemData(address, count);
        }

        public void MacWriteOemData(int address, int[] data)
        {
            this.radioContext.MacAndOem.MacWriteOemData(address, data);
        }

        public void MacCommitOemChanges()
        {
            this.radioContext.MacAndOem.MacCommitOemChanges();
        }

        public void ResetReader()
        {
            this.radioContext.Commands.MacReset();
        }

        /// <summary>
        /// The disposed flag makes repeated Dispose calls harmless. The context is released only on
        /// an explicit Dispose, never from a finalizer path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.radioContext.Dispose();
                }

                this.disposed = true;
            }
        }
    }
}
