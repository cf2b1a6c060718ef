/*
 * Opens the radio on the configured port, reads and logs its state, and loads the embedded FOOD
 * control firmware when the control side sits in its bootloader. DownloadService always runs this
 * as the first task. It then checks the charge and throws DownloadException when the terminal is
 * off charge and either battery is below 50 percent.
 */
namespace CombinedFirmwareLoader.Services
{
	using CombinedFirmwareLoader.Entities;
	using ObleMex.Rfid.Indy;
	
	/// <summary>
	/// Task for checking the device before an update.
	/// </summary>
	/// <remarks>Validates that the radio is responding, loads the FOOD control firmware if the control is in bootloader mode, and checks the battery levels.</remarks>
	public class RadioTaskCheckRadio : RadioTask
	{
		/// <summary>
		/// Initializes a new instance of the RadioTaskCheckRadio class.
		/// </summary>
		public RadioTaskCheckRadio() : base(Properties.Resources.TaskNameCheckRadio)
		{
		}
		
		/// <inheritdoc/>
        public override void PerformTask(IDownloadContext context)
        {
            context.Log.Info("RadioTaskCheckRadio+");
            
            // The using block disposes the radio even when one of the battery checks below throws.
            using (RadioInterface radio = new RadioInterface(Service.Get<IPortNameProvider>().PortName)) {
                context.Log.Info("Determine state");
                radio.DetermineRadioState();
                RadioTask.LogRadioState(context, radio);

                if (radio.ControlState == FirwareState.Bootloader)   
                {
                    context.Log.Info("Download FOOD firmware");
                    using (var food = DownloadHelper.OpenFoodFirmwareStream())
                    using (var firmware = new StreamPositionContextAdapter(context, food)) {
                        radio.ControlDownloadFirmware(firmware.Stream);
                    }
                    // The state is read and logged again so that the log records the versions
                    // present after the FOOD firmware was loaded.
                    radio.DetermineRadioState();
                    RadioTask.LogRadioState(context, radio);
                }

                context.Log.Info("Check charge state");
                IChargeStatus powerSource = Service.Get<IChargeStatus>();
                bool isCharging = powerSource.IsCharging;
                int accessoryBattery = radio.ReadBatteryPercent();
                int terminalBattery = powerSource.BatteryPercent;
                
                context.Log.InfoFormat("Terminal on charge: {0}", isCharging);
                context.Log.InfoFormat("Terminal Battery: {0}%", terminalBattery);
                context.Log.InfoFormat("Accessory Battery: {0}%", accessoryBattery);
                
                // Being on charge skips both battery checks. Off charge, a reading of 49 throws
                // and a reading of 50 passes. The terminal is checked before the accessory, so
                // when both are low only the terminal error is reported.
                if (!isCharging)
                {
                    if (terminalBattery < 50) 
                    {
                        throw new DownloadException(Properties.Resources.ErrorTerminalBatteryTooLow);      
                    }
                    if (accessoryBattery < 50) 
                    {
                        throw new DownloadException(Properties.Resources.ErrorAccessoryBatteryTooLow);
                    }
                }

            }
           
           	context.Log.Info("RadioTaskCheckRadio-");
        }
	}
}
