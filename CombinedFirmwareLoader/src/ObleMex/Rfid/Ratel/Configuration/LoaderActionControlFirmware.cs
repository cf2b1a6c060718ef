namespace ObleMex.Rfid.Ratel.Configuration
{
	using System;
    /// <summary>
    /// Defines an action: update the control firmware.
    /// </summary>
    [Serializable]
	public class LoaderActionControlFirmware : LoaderActionFirmware
	{
	}
}
