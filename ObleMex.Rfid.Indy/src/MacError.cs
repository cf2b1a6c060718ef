namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// MAC Error type from the management interface reference
	/// </summary>
	public enum MacError
	{
		/// <summary>
		/// MAC Success
		/// </summary>
		/// <remarks>
		/// This <see cref="MacError.Success"/> enumerated value exists to ensure a meaningful success mapping exists for all mac errors
		/// between the complete memory representations and the subset visible to the host.
		/// </remarks>
		Success = 0
	}
}
