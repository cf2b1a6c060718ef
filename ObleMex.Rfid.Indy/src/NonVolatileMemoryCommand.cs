namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Values the MAC, accessed within an RfidPacketCommon 'command' attribute.
	/// </summary>
    /// <remarks>Allow the value to  be set in this context so things like firmware update can be distinguished from other host commands.</remarks>
	public enum NonVolatileMemoryCommand
	{
		/// <summary>
		/// Command from host to MAC to report status
		/// </summary>
		Status = 0,

		/// <summary>
		/// Command from host to MAC to update a range
		/// </summary>
		UpdateRange = 1,

		/// <summary>
		/// Command from host to MAC that transfer is complete
		/// </summary>
		UpdateComplete = 2,
	}
}
