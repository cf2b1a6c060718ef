namespace CombinedFirmwareLoader.Services
{
	using System.Threading;
	using CombinedFirmwareLoader.Entities;
	using ObleMex.Rfid.Ratel.Configuration;
	using ObleMex.Rfid.Indy;
	
	/// <summary>
	/// Task that updates the radio firmware.
	/// </summary>
	internal class RadioTaskRadioFirmwareUpdate : RadioTaskFirmwareUpdate
	{
		/// <summary>
		/// Initializes a new instance of the RadioTaskRadioFirmwareUpdate class.
		/// </summary>
		public RadioTaskRadioFirmwareUpdate() : base(Properties.Resources.TaskNameRadioFirmwareUpdate)
		{
		}
		
        /// <summary>
        /// Gets or sets the absolute address.
        /// </summary>
        public int AbsoluteAddress { get; set; }
        
        /// <inheritdoc/>
        public override void PerformTask(IDownloadContext context)
        {
            context.Log.Info("RadioTaskRadioFirmwareUpdate+");
            RecordFirmwareInformation(context);
            
            context.Message = Properties.Resources.SubTaskConnectToReader;
            
            using (RadioInterface radio = new RadioInterface(Service.Get<IPortNameProvider>().PortName)) {
                
                // Get the radio state
                RadioTask.DetermineAndLogRadioState(context, radio);
                
                // Need the control to be in it's firmware state
                if (radio.ControlState != FirwareState.Firmware)
                {
                    // The control must be running the FOOD image here. That means this task must
                    // run after RadioTaskCheckRadio and before any control update that replaces
                    // the image.
                    throw new DownloadException("Cannot download without control firmware present");
                }
                
                // The control firmware needs to be one prepared for the corrent download
                if (!DownloadHelper.IsFoodFirmware(radio.ControlFirmwareVersion))
                {
                    // Only a control version of 240.13 passes (see IsFoodFirmware).
                    throw new DownloadException("Radio not prepared for radio firmware update");
                }
                
                // Check if the radio isn't in bootloader mode
                if (radio.RadioState != FirwareState.Bootloader)
                {                    
                    // Put the radio into bootloader mode
                    context.Log.Info("ResetToBootloader");
                    // State is read again after the reset so the download and the later checks use
                    // the bootloader state, not the earlier one.
                    radio.RadioResetToBootloader();
                    
                    // Determine radio's new state
                    RadioTask.DetermineAndLogRadioState(context, radio);
                }
                
                // Download new firmware
                context.Message = Properties.Resources.SubTaskDownloading;
                // The wrapper is disposed right after the download and before the reset wait
                // starts.
                using (var firmware = new StreamPositionContextAdapter(context, this.Binary)) {
                    context.Log.Info("MacUpdateNonVolatileMemory");
                    radio.MacUpdateNonVolatileMemory(firmware.Stream);
                }
                
                // Radio is now resetting and reconfiguring
                context.Message = Properties.Resources.SubTaskResetting;
                // Fixed wait of 28 × 250 ms = 7 s while the radio restarts. Percent goes 0, 3, 7 …
                // 96 and never reaches 100 inside this loop.
                for (int repeat = 0; repeat < 28; repeat++)
                {
                    Thread.Sleep(250);
                    context.PercentComplete = (repeat * 100) / 28;
                }

                // Radio is now ready
                for (int repeat = 0; repeat < 5; repeat++)
                {
                    // Up to 5 polls, each followed by 500 ms when not yet ready, adding at most
                    // about 2.5 s. Polling stops at the first Firmware state.
                    RadioTask.DetermineAndLogRadioState(context, radio);
                    if (radio.RadioState == FirwareState.Firmware) 
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }
                // Checked again because using up all five polls leaves the last state read, which
                // may still not be Firmware.
                if (radio.RadioState != FirwareState.Firmware) {
                     throw new DownloadException(Properties.Resources.ErrorRadioFirmwareNotValid);
                }
            }
            context.Log.Info("RadioTaskRadioFirmwareUpdate-");
        }
        
	}	
}
