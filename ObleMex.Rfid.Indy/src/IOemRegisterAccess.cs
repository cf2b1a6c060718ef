namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Integers used to access values directly
	/// </summary>
	public interface IOemRegisterAccess
	{
		int[] MacReadOemData(int address, int count);

		void MacWriteOemData(int address, int[] data);

		/// <summary>
		/// RegisterAccess commits by reading OEM address 0.
		/// </summary>
		void MacCommitOemChanges();
	}
}
