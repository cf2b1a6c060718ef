namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// .NET version of transport interface
	/// </summary>
	public interface ITransport
	{
		/// <summary>
		/// Available bytes can be read without blocking
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		int BytesToRead
		{
			// GetSerialNumber drains this many bytes before sending its command. AbortRadio sizes
			// its reply read from it.
			get;
		}

		/// <summary>
		/// Device is openned
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		bool IsOpen
		{
			// RegisterAccess opens a closed transport itself and then owns closing it.
			get;
		}

		/// <summary>
		/// Flow Control Enabled
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		bool IsFlowControlEnabled
		{
			get;
			set;
		}

		/// <summary>
		/// Timeout value in mS
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		int ReadTimeout
		{
			// In milliseconds. Execute overrides it per command and restores the previous value
			// afterwards.
			get;
			set;
		}

		/// <summary>
		/// Release resources and close device
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		void Close();

		/// <summary>
		/// Open the device using previously established flow control and blocked read settings
		/// </summary>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		void Open();

		/// <summary>
		/// Reads a sequence of bytes.
		/// </summary>
		/// <param name="buffer">The buffer to read into</param>
		/// <param name="offset">The zero-based byte offset in array at which to begin storing the data read from the current stream.</param>
		/// <param name="count">The maximum number of bytes to be read from the current stream.</param>
		/// <returns>The number of bytes read</returns>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		int Read(byte[] buffer, int offset, int count);

		/// <summary>
		/// Writes a sequence of bytes
		/// </summary>
		/// <param name="buffer">array of bytes</param>
		/// <param name="offset">The zero-based byte offset in array at which to begin reading bytes to write</param>
		/// <param name="count">number of bytes to be written</param>
		/// <exception cref="System.ObjectDisposedException">if already disposed</exception>
		void Write(byte[] buffer, int offset, int count);
	}
}
