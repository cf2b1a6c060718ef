using System;
using System.Globalization;
using CombinedFirmwareLoader.Entities;
using ObleMex.Rfid.Ratel.Configuration;
using ObleMex.Rfid.Indy;

namespace CombinedFirmwareLoader.Services
{
	/// <summary>
	/// Task for verifying the update and reporting the installed versions.
	/// </summary>
	/// <remarks>Validates that both the control and radio are running firmware, and that the control firmware is not the FOOD firmware.</remarks>
	public class RadioTaskReportSuccess : RadioTask
	{
		/// <summary>
		/// Initializes a new instance of the RadioTaskReportSuccess class.
		/// </summary>
		public RadioTaskReportSuccess() : base(Properties.Resources.TaskNameReportSuccess)
		{
		}
		
		/// <inheritdoc/>
        public override void PerformTask(IDownloadContext context)
        {
            context.Log.Debug("RadioTaskReportSuccess+");
            
            context.Message = Properties.Resources.SubTaskVerifying;

            using (RadioInterface radio = new RadioInterface(Service.Get<IPortNameProvider>().PortName)) {
                
                // Get the radio state
                RadioTask.DetermineAndLogRadioState(context, radio);
                
                // Check radio and control firmware are valid
                if (radio.ControlState != FirwareState.Firmware) 
                {
                    // The check order decides which error the user sees: control state, then radio
                    // state, then FOOD version.
                    throw new DownloadException(Properties.Resources.ErrorControlFirmwareNotValid);
                }
                if (radio.RadioState != FirwareState.Firmware)
                {
                    throw new DownloadException(Properties.Resources.ErrorRadioFirmwareNotValid); 
                }
                // A control still on a 240.13 image counts as a failed run, even when both states
                // are Firmware.
                if (DownloadHelper.IsFoodFirmware(radio.ControlFirmwareVersion))
                {
                    throw new DownloadException(Properties.Resources.ErrorControlFirmwareInvalid);
                }
                
                // Update final message
                string format = Properties.Resources.SubTaskDownloadSuccessfulVal0Val1Va2Val3.Replace("\\r\\n", "\r\n");

				// Argument order must match the four placeholders in the resource text.
				context.Message = string.Format(CultureInfo.CurrentUICulture,
                           format,
                           radio.ControlBootloaderVersion,
                           radio.ControlFirmwareVersion,
                           radio.RadioBootloaderVersion,
                           radio.RadioFirmwareVersion);
            } 
            
           	context.Log.Debug("RadioTaskReportSuccess-");
        }
        
	}
}
