namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Bootload mode
	/// </summary>
	public enum MacResetType
	{
		/// <summary>
		/// regular reset leading to the firmware programme running
		/// </summary>
		Soft,

		/// <summary>
		/// reset leading to the bootloader programme running on a radio
		/// </summary>
		ToBootloader
	}
}
