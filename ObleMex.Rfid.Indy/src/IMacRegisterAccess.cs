namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Integers used to access values directly
	/// </summary>
	public interface IMacRegisterAccess
	{
		/// <summary>
		/// RegisterAccess narrows the address to 16 bits and reinterprets the value as uint.
		/// </summary>
		int MacReadRegister(int address);

		void MacWriteRegister(int address, int value);
	}
}
