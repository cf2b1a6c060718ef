namespace CombinedFirmwareLoader.Services
{
	using CombinedFirmwareLoader.Entities;
	using ObleMex.Rfid.Ratel.Configuration;
	using ObleMex.Rfid.Indy;
	
	/// <summary>
	/// Task that updates the control firmware.
	/// </summary>
	internal class RadioTaskControlFirmwareUpdate : RadioTaskFirmwareUpdate
	{
		/// <summary>
		/// Initializes a new instance of the RadioTaskControlFirmwareUpdate class.
		/// </summary>
		public RadioTaskControlFirmwareUpdate() : base(Properties.Resources.TaskNameControlFirmwareUpdate)
		{
		}

        /// <inheritdoc/>
        public override void PerformTask(IDownloadContext context)
        {            
            context.Log.Info("RadioTaskControlFirmwareUpdate+");
            RecordFirmwareInformation(context);            
            context.Message = Properties.Resources.SubTaskConnectToReader;
            
            using (RadioInterface radio = new RadioInterface(Service.Get<IPortNameProvider>().PortName)) {
                // Get the radio state
                radio.DetermineRadioState();
                // Same effect as DetermineAndLogRadioState, without its extra log line.
                RadioTask.LogRadioState(context, radio); 
                
                // Check if the radio isn't in bootloader mode
                if (radio.ControlState != FirwareState.Bootloader)
                {
                    // Put the radio into bootloader mode
                    context.Log.Info("Reset To Bootloader");
                    // State is not read again after the reset; the download follows straight on.
                    radio.ControlResetToBootloader();                    
                }

                // Download new firmware
                context.Log.Info("Download");
                context.Message = Properties.Resources.SubTaskDownloading;
                using (var firmware = new StreamPositionContextAdapter(context, this.Binary)) {
                    // No state check follows the download. Success is judged only later, by
                    // RadioTaskReportSuccess.
                    radio.ControlDownloadFirmware(firmware.Stream);
                }
            }
            context.Log.Info("RadioTaskControlFirmwareUpdate-");
        }
	}
}
