/*
 * Makes sure the radio's control side runs FOOD firmware before a firmware update. It first
 * requires ControlState to be Firmware and throws DownloadException otherwise. When the control
 * firmware version is not FOOD, it resets the control side to its bootloader and downloads the
 * FOOD image, reporting progress through the context. When FOOD is already present, nothing is
 * written and only the state is logged.
 */
using ObleMex;
using ObleMex.Rfid.Indy;
using CombinedFirmwareLoader.Entities;

namespace CombinedFirmwareLoader.Services
{
    public class RadioTaskPrepareRadioForFirmwareUpdate : RadioTask
    {
        public RadioTaskPrepareRadioForFirmwareUpdate()
            : base(Properties.Resources.TaskNamePrepareRadioForFirmwareUpdate) 
        {
        }

        public override void PerformTask(IDownloadContext context)
        {
            context.Log.Info("RadioTaskPrepareRadioForFirmwareUpdate+");

            using (var radio = new RadioInterface(Service.Get<IPortNameProvider>().PortName))
            {
                RadioTask.DetermineAndLogRadioState(context, radio);

                if (radio.ControlState != FirwareState.Firmware)
                {
                    throw new DownloadException(Properties.Resources.ErrorRadioNotInExpectedState);
                }

                // The reset and the download happen only in this branch, so a radio that already
                // runs FOOD is left untouched.
                if (!DownloadHelper.IsFoodFirmware(radio.ControlFirmwareVersion))
                {
                    context.Log.Info("Reset to control bootloader");
                    radio.ControlResetToBootloader();
                    context.Log.Info("Download FOOD firmware");
                    // The adapter turns download progress into PercentComplete. Disposing it
                    // detaches that reporting; the image stream is disposed by its own using.
                    using (var food = DownloadHelper.OpenFoodFirmwareStream())
                    using (var adapter = new StreamPositionContextAdapter(context, food))
                    {
                        // The adapter's wrapping stream is passed instead of the raw image, so
                        // each read by the download moves its position and updates
                        // PercentComplete.
                        radio.ControlDownloadFirmware(adapter.Stream);
                    }
                }
            }

            context.Log.Info("RadioTaskPrepareRadioForFirmwareUpdate-");
        }
    }
}
