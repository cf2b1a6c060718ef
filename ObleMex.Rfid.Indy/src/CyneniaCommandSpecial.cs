namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Values written to RegisterAddresses.ResetControl.
	/// </summary>
	public enum CyneniaCommandSpecial : uint
	{
		/// <summary>
		/// Restarts the control processor in its bootloader.
		/// </summary>
		ResetToBootloader = 0xB0071D57,
	}
}
