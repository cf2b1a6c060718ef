using System;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Wraps the transport RadioInterface is given and forwards every call to it; disposing it
	/// disposes the wrapped transport.
	/// </summary>
	public class FlowedTransport : ITransport, IDisposable
	{
		private ITransport transport;

		public FlowedTransport(ITransport transport)
		{
			if (transport == null)
			{
				throw new ArgumentNullException("transport");
			}

			this.transport = transport;
		}

		public int BytesToRead
		{
			get { return this.transport.BytesToRead; }
		}

		public bool IsOpen
		{
			get { return this.transport.IsOpen; }
		}

		public bool IsFlowControlEnabled
		{
			get { return this.transport.IsFlowControlEnabled; }
			set { this.transport.IsFlowControlEnabled = value; }
		}

		public int ReadTimeout
		{
			get { return this.transport.ReadTimeout; }
			set { this.transport.ReadTimeout = value; }
		}

		public void Close()
		{
			this.transport.Close();
		}

		public void Open()
		{
			this.transport.Open();
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			return this.transport.Read(buffer, offset, count);
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			this.transport.Write(buffer, offset, count);
		}

		public void Dispose()
		{
			IDisposable disposable = this.transport as IDisposable;

			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}
}
