namespace ObleMex.Rfid.Ratel.Configuration
{
	using System;
    /// <summary>
    /// Defines an action: update the radio firmware.
    /// </summary>
    [Serializable]
	public class LoaderActionRadioFirmware : LoaderActionFirmware
	{
	}
}
