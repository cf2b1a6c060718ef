/*
 * Manages a single reader connection. Enumerate offers one port name, taken from the registry scan
 * for an FTDI device, with "COM1:" as the fallback. Setting DeviceName writes a port index into
 * the Ratel API configuration. Connect gets a reader from Factory, reads its firmware signature
 * and raises IsConnectedChanged; Disconnect disposes the reader, raises the event and keeps the
 * signature only for a reset. The connected state is simply whether a reader is held.
 */
namespace RatelChangeRegion.Services
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ObleMex.Rfid;
    using ObleMex.Rfid.Connection;
    using ObleMex.Rfid.Ratel;
    using ObleMex.Rfid.Ratel.Configuration;

    public class ConnectService: IDisposable
    {
        private bool disposed;
        private string deviceName;

        public event EventHandler IsConnectedChanged;

        public bool IsConnected
        {
            get
            {
                return this.Reader != null;
            }
        }

        public string DeviceName
        {
            get
            {
                return this.deviceName;
            }
            set
            {
                // Only a changed name reaches SetDeviceName, so assigning the same name again does
                // not rewrite the configuration.
                if (this.deviceName != value)
                {
                    this.deviceName = value;
                    this.SetDeviceName(this.deviceName);
                }
            }
        }

        public FirmwareSignature FirmwareSignature { get; private set; }
        private IReaderDevice Reader { get; set; }

        public IEnumerable<string> Enumerate()
        {
            this.CheckDisposed();
            
            string name = FtdiSerialPort.FirstAvailablePort();

            if(string.IsNullOrEmpty(name))
            {
                // Fallback when no FTDI device is registered.
                name = "COM1:";
            }
            return new string[] {name};
        }

        public void Connect()
        {
            // Checked before CheckDisposed; Dispose disconnects and leaves Reader null, so use
            // after disposal still reaches the disposed check.
            if (this.Reader != null)
            {
                throw new ServiceException("reader already connected");
            }
            
            this.CheckDisposed();
            this.Reader = Factory.GetReader();

            // If Factory returns no reader, nothing is raised and IsConnected stays false without
            // an exception.
            if (this.Reader != null)
            {
                try
                {
                    using (var registers = new RegisterAccessAdapter())
                    {
                        FirmwareSignature = FirmwareSignatureReader.Read(registers);
                    }
                }
                catch
                {
                    // A reader whose signature cannot be read is not kept, so Connect can be tried
                    // again.
                    this.Reader.Dispose();
                    this.Reader = null;
                    // Rethrows the original exception; no event is raised because the connected
                    // state did not change.
                    throw;
                }
                this.OnIsConnectedChanged();
            }
        }

        public void Disconnect(bool forReset)
        {
            if (this.Reader != null)
            {
                if (!forReset)
                {
                    // A reset keeps the signature, so the Service handler passes the old signature
                    // to Regions again.
                    this.FirmwareSignature = null;
                }
                            
                this.Reader.Dispose();
                this.Reader = null;
                // Raised after Reader is cleared, so handlers see IsConnected as false.
                this.OnIsConnectedChanged();
            }
        }
        
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void OnIsConnectedChanged()
        {
            var handler = this.IsConnectedChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A second call does nothing because of the flag; when a reader is connected, the
        /// Disconnect call raises IsConnectedChanged during disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.Disconnect(false);
                }
                this.disposed = true;
            }
        }

        private void CheckDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        private void SetDeviceName(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName))
            {
                throw new ArgumentNullException("deviceName");
            }

            // Builds a port descriptor from the name, using it for both name arguments; only the
            // derived DeviceIndex is written to the configuration.
            CommunicationsPort port = new CommunicationsPort(deviceName, deviceName, CommunicationsPortHint.None);
            new RatelRfidApiConfiguration().WithCommPortIndex(port.DeviceIndex).Write();
        }
    }
}
