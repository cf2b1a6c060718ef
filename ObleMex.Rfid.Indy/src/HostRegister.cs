namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Host Registers accessible via MAC direct register access
	/// </summary>
	public enum HostRegister : ushort
	{
		/// <summary>
		/// Mac Firmware Information Register
		/// </summary>
		MAC_INFO = 1,
		
		MAC_ERROR = 5,
		MAC_NV_UPDATE_CONTROL = 14,
		MAC_ACTIVE_FW = 16,

		/// <summary>
		/// OEM reads and writes first set HST_OEM_ADDR; writes then set HST_OEM_DATA before issuing
		/// HST_CMD.
		/// </summary>
		HST_OEM_ADDR = 1280,
		HST_OEM_DATA = 1281,

		/// <summary>
		/// MAC command to execute
		/// </summary>
		/// <remarks>
		/// Controls the MAC firmware function 'MAC_CmdExec'.
		/// </remarks>
		HST_CMD = 61440,
	}
}
