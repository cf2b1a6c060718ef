/*
 * Opens the radio on the port held by the port name provider and reads its state. Only if
 * RadioState is Firmware does it send the Registers array to the radio as address/value pairs. In
 * any other state it throws DownloadException before anything is sent. The radio connection is
 * disposed when the task ends, whether or not it succeeded.
 */
using System.Collections.Generic;
using System.Linq;
using ObleMex.Rfid.Ratel.Configuration;
using ObleMex.Rfid.Indy;
using CombinedFirmwareLoader.Entities;

namespace CombinedFirmwareLoader.Services
{
    /// <summary>
    /// Writes configuration registers to the reader. This runs only while the radio reports the
    /// Firmware state.
    /// </summary>
    public class RadioTaskOemUpdate : RadioTask
    {
        public RadioTaskOemUpdate()
            : base(Properties.Resources.TaskNameUpdateOem)
        {
        }

        /// <summary>
        /// Set before PerformTask runs, because PerformTask reads it without a null check.
        /// </summary>
        public Register[] Registers { get; set; }

        public override void PerformTask(IDownloadContext context)
        {
            context.Log.Info("RadioTaskOemUpdate+");
            context.Message = Properties.Resources.SubTaskConnectToReader;
            using (var radio = new RadioInterface(Service.Get<IPortNameProvider>().PortName))
            {
                context.Log.Info("Determine state");
                radio.DetermineRadioState();
                LogRadioState(context, radio);

                // Tests RadioState, whereas the prepare task tests ControlState.
                if (radio.RadioState != FirwareState.Firmware)
                {
                    throw new DownloadException(Properties.Resources.ErrorRadioNotInExpectedState);
                }

                context.Log.Info("Apply OEM Update");
                context.Message = Properties.Resources.TaskNameRadioConfigurationUpdate;
                // Each Register becomes one address-to-value pair, and the pairs keep the array's
                // order.
                radio.MacUpdateOem(Registers.Select(x => new KeyValuePair<int, int>(x.Address, x.Value)));
            }

            context.Log.Info("RadioTaskOemUpdate-");
        }
    }
}
