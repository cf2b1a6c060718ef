namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// The complete set of MAC commands
	/// </summary>
    /// <remarks>
    /// Allow the value to  be set in this context so things like firmware update can be distinguished from other host commands.
    /// </remarks>
	public enum MacCommand
	{
		/// <summary>
		/// No command
		/// </summary>
		CMD_NONE = 0,

		/// <summary>
		/// This command sets up the \HeartBeat MAC for a forthcoming 'code download' operation.
		/// </summary>
		CMD_NV_MEM_UPDATE = 1,

		/// <summary>
		/// This command enters a 32-bit value from one of the two OEM_CMD_DATAx registers to a specified OEM storage location.
		/// </summary>
		CMD_WROEM = 2,

		/// <summary>
		/// This command copies a 32-bit value from a specified OEM storage location into one of the two HST_CMD_DATAx registers
		/// </summary>
		CMD_RDOEM = 3,

		/// <summary>
		/// UnSupported command
		/// </summary>
		CMD_ENGTEST = 4,

		/// <summary>
		/// Read MBP register - typically CV7000
		/// </summary>
		CMD_MBPRDREG = 5,

		/// <summary>
		/// Write MBP register - typically CV7000
		/// </summary>
		CMD_MBPWRREG = 6,

		/// <summary>
		/// Reserved
		/// </summary>
		CMD_RESERVED_07 = 7,

		/// <summary>
		/// Reserved
		/// </summary>
		CMD_RESERVED_08 = 8,

		/// <summary>
		/// Reserved
		/// </summary>
		CMD_RESERVED_09 = 9,

		/// <summary>
		/// Reserved
		/// </summary>
		CMD_RESERVED_0A = 10,

		/// <summary>
		/// Reserved
		/// </summary>
		CMD_RESERVED_0B = 11,
		/// <summary>
		/// gpio_read command 
		/// </summary>
		CMD_RDGPIO = 12,

		/// <summary>
		/// gpio_write command 
		/// </summary>
		CMD_WRGPIO = 13,

		/// <summary>
		/// gpio_config command 
		/// </summary>
		CMD_CFGGPIO = 14,
		
		/// <summary>
		/// 100 ms inventory round
		/// </summary>
		CMD_18K6CINV = 15,

		/// <summary>
		/// Tag read command 
		/// </summary>
		CMD_18K6CREAD = 16,
		
		/// <summary>
		/// Tag write command 
		/// </summary>
		CMD_18K6CWRITE = 17,
		
		/// <summary>
		/// Tag lock command 
		/// </summary>
		CMD_18K6CLOCK = 18,
		
		/// <summary>
		/// Tag kill command 
		/// </summary>
		CMD_18K6CKILL = 19,
		
		/// <summary>
		/// Power Management configuration
		/// </summary>
		CMD_SETPWRMGMTCFG = 20,
		
		/// <summary>
		/// Command to clear MAC Error
		/// </summary>
		CMD_CLRERR = 21,

		/// <summary>
		/// Reserved
		/// </summary>
		CMD_RESERVED_16 = 22,

		/// <summary>
		/// Continuous Wave ON command 
		/// </summary>
		CMD_CWON = 23,

		/// <summary>
		/// Continuous Wave OFF command 
		/// </summary>
		CMD_CWOFF = 24,
		
		/// <summary>
		/// Update link profile command 
		/// </summary>
		CMD_UPDATELINKPROFILE = 25,

		/// <summary>
		/// Reserved
		/// </summary>
		CMD_RESERVED_1A = 26,

		/// <summary>
		/// Calibrate Reader-to-Tag link gain command.
		/// </summary>
		CMD_CALIBRATE_GG = 27,

		/// <summary>
		/// Read G2 Transciever register value.
		/// </summary>
		CMD_LPROF_RDXCVRREG = 28,

		/// <summary>
		/// Write G2 Transciever register value.
		/// </summary>
		CMD_LPROF_WRXCVRREG = 29,

		/// <summary>
		/// Tag block erase command 
		/// </summary>
		CMD_18K6CBLOCKERASE = 30,
		
		/// <summary>
		/// Tag block write command 
		/// </summary>
		CMD_18K6CBLOCKWRITE = 31,
		
		/// <summary>
		/// Spur Avoidance command
		/// </summary>
		CMD_POP_SPURWATABLE = 32,

		/// <summary>
		/// Update sensor coefficients
		/// </summary>
		CMD_UPDATESENSORCOEFF = 33,

		/// <summary>
		/// Send random data on tag backscatter command 
		/// </summary>
		CMD_TX_RANDOM_DATA = 34,

		/// <summary>
		/// Tag Quite command 
		/// </summary>
		CMD_18K6CQT = 35,

		/// <summary>
		/// Calibrate Reader-to-Tag link DC offset command
		/// </summary>
		CMD_CALIBRATE_DC_OFFSET = 36,

		/// <summary>
		/// OEM String read command
		/// </summary>
		CMD_OEM_STRING_READ = 37,

		/// <summary>
		/// OEM String write command 
		/// </summary>
		CMD_OEM_STRING_WRITE = 38,
		
		/// <summary>
		/// Set AFE PLL frequency command
		/// </summary>
		CMD_SET_FREQUENCY = 39,

		/// <summary>
		/// Flush OEM data memory command
		/// </summary>
		CMD_FLUSH_OEM = 40,

		/// <summary>
		/// Generate RSA key pair command
		/// </summary>
		CMD_KEY_GEN = 41,

		/// <summary>
		/// Format OEM data memory command
		/// </summary>
		CMD_FORMAT_OEM = 42,

		/// <summary>
		/// Calibrates LBT RSSI offset values.
		/// </summary>
		CMD_CALIBRATE_LBT_RSSI = 43,

		/// <summary>
		/// Calibrates Power Amplifier Bias.
		/// </summary>
		CMD_CALIBRATE_PA_BIAS = 44,

		/// <summary>
		/// Tells reader to inject a random pulse into the transmit waveform (for testing)
		/// </summary>
		CMD_INJECT_RANDOM_TX = 45,
	}
}
