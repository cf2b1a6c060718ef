namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// RFID Result codes from the radio management interface
	/// </summary>
    /// <remarks>
    /// Used these management interface codes because they're more meaningful than 1.2.3 etc. 0 -> OK, -1 Cancel etc.
    /// </remarks>
	public enum RfidStatus
	{
		/// <summary>
		/// Ok
		/// </summary>
		Ok = 0,

		///<summary>
		///RFID_ERROR_ALREADY_OPEN - Already open.
		///</summary>
		ErrorAlreadyOpen = -9999,

		///<summary>
		///RFID_ERROR_BUFFER_TOO_SMALL - Buffer too small.
		///</summary>
		ErrorBufferTooSmall = -9998,

		///<summary>
		///RFID_ERROR_FAILURE - Generic failure.
		///</summary>
		ErrorFailure = -9997,

		///<summary>
		///RFID_ERROR_DRIVER_LOAD - Failed to load drivers.
		///</summary>
		ErrorDriverLoad = -9996,

		///<summary>
		///RFID_ERROR_DRIVER_MISMATCH - Driver version mismatch.
		///</summary>
		ErrorDriverMismatch = -9995,

		///<summary>
		///RFID_ERROR_INVALID_ANTENNA - Invalid antenna number given.
		///</summary>
		ErrorInvalidAntenna = -9993,

		///<summary>
		///RFID_ERROR_INVALID_HANDLE - Invalid handle given.
		///</summary>
		ErrorInvalidHandle = -9992,

		///<summary>
		///RFID_ERROR_INVALID_PARAMETER - Invalid parameter given.
		///</summary>
		ErrorInvalidParameter = -9991,

		///<summary>
		///RFID_ERROR_NO_SUCH_RADIO - Radio not found.
		///</summary>
		ErrorNoSuchRadio = -9990,

		///<summary>
		///RFID_ERROR_NOT_INITIALIZED - Not initialised.
		///</summary>
		ErrorNotInitialized = -9989,
		/// <summary>
		/// Error codes are negative with Ok as zero, so a sign test separates success from failure.
		/// -9994 has no member. GetSerialNumber raises ErrorRadioNotResponding and ResetRadio
		/// raises ErrorInvalidParameter, both through RfidErrorException.Build.
		/// </summary>
		ErrorNotSupported = -9988,

		///<summary>
		///RFID_ERROR_OPERATION_CANCELLED - Operation cancelled.
		///</summary>
		ErrorOperationCancelled = -9987,

		///<summary>
		///RFID_ERROR_OUT_OF_MEMORY - Failed to allocate memory.
		///</summary>
		ErrorOutOfMemory = -9986,

		///<summary>
		///RFID_ERROR_RADIO_BUSY - Radio is busy.
		///</summary>
		ErrorRadioBusy = -9985,

		///<summary>
		///RFID_ERROR_RADIO_FAILURE - Radio failure.
		///</summary>
		ErrorRadioFailure = -9984,

		///<summary>
		///RFID_ERROR_RADIO_NOT_PRESENT - Radio not found.
		///</summary>
		ErrorRadioNotPresent = -9983,

		/// <summary>
		/// The command being performed is not currently permitted in the current state
		/// </summary>
		ErrorCurrentlyNotAllowed = -9982,

		/// <summary>
		/// The command being performed is being sent to an MCU that's not responding
		/// </summary>
		ErrorRadioNotResponding = -9981,

		/// <summary>
		/// Non-volatile memory initialization failed.
		/// </summary>
        ErrorNonVolatileInitFailed = -9980,

		/// <summary>
		/// Non-volatile memory request is out of bounds
		/// </summary>
        ErrorNonVolatileOutOfBounds = -9979,

		/// <summary>
		/// Non-volatile memory write failed.
		/// </summary>
        ErrorNonVolatileWriteFailed = -9978,

		/// <summary>
		/// Temporary buffer does not have enough space
		/// </summary>
		ErrorReceiveOverflow = -9977,

		/// <summary>
		/// DLL detects an unexpected condition, probably serious fault in firmware
		/// </summary>
		ErrorUnexpectedValue = -9976,

		/// <summary>
		/// An update failed after verification so the radio is now unusable
		/// </summary>
        ErrorNonVolatileCrcFailed = -9975,
		
        /// <summary>
		/// The radio needs to reply with a properly formatted response packet (important for bootloaders)
		/// </summary>
		ErrorNonVolatilePacketHeader = -9974,

		/// <summary>
		/// The radio needs to never reply with a packet length bigger than 1024 bytes
		/// </summary>
		ErrorNonVolatileMaxPacketLength = -9973,
	}
}
