using System;
using System.IO.Ports;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// ITransport over a serial port. Flow control is the RTS/CTS handshake and, like the read
	/// timeout, is kept across Close and Open. Disposing closes the port.
	/// </summary>
	public class SerialTransport : ITransport, IDisposable
	{
		private const int BaudRate = 115200;

		/// <summary>
		/// GetSerialNumber waits this long when nothing answers.
		/// </summary>
		private const int DefaultReadTimeout = 1000;

		private SerialPort port;

		public SerialTransport(string portName)
		{
			this.port = new SerialPort(portName, BaudRate);
			this.port.ReadTimeout = DefaultReadTimeout;
		}

		public int BytesToRead
		{
			get { return this.port.BytesToRead; }
		}

		public bool IsOpen
		{
			get { return this.port.IsOpen; }
		}

		public bool IsFlowControlEnabled
		{
			get { return this.port.Handshake == Handshake.RequestToSend; }
			set { this.port.Handshake = value ? Handshake.RequestToSend : Handshake.None; }
		}

		public int ReadTimeout
		{
			get { return this.port.ReadTimeout; }
			set { this.port.ReadTimeout = value; }
		}

		public void Close()
		{
			if (this.port.IsOpen)
			{
				this.port.Close();
			}
		}

		public void Open()
		{
			this.port.Open();
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			return this.port.Read(buffer, offset, count);
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			this.port.Write(buffer, offset, count);
		}

		public void Dispose()
		{
			this.port.Dispose();
		}
	}
}
