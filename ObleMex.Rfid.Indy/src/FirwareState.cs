namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Which operating mode the radio might be in
	/// </summary>
	public enum FirwareState
	{
		/// <summary>
		/// operating mode not determined
		/// </summary>
		Unknown,

		/// <summary>
		/// the factory program, doesn't provide normal control function
		/// </summary>
		Bootloader,

		/// <summary>
		/// the standard program in a radio
		/// </summary>
		Firmware
	}
}
