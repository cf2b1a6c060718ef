namespace CombinedFirmwareLoader.Services
{
	using System;
	using CombinedFirmwareLoader.Entities;
	using log4net;
	using ObleMex.Rfid.Indy;
	
    
    /// <summary>
    /// Base class for all radio tasks.
    /// </summary>
	public abstract class RadioTask : IRadioTask
	{
        /// <summary>
        /// Initializes a new instance of the RadioTask class.
        /// </summary>
        /// <param name="taskName">Name of the task.</param>
        protected RadioTask(string taskName)
        {
            // Empty is rejected as well as null because PerformTasks copies this value into
            // context.TaskName before each task runs.
            if (string.IsNullOrEmpty(taskName))   
            {
                throw new ArgumentNullException("taskName");
            }

            this.TaskName = taskName;
        }

        /// <inheritdoc/>
        public string TaskName { get; private set; }

        /// <inheritdoc/>
        public abstract void PerformTask(IDownloadContext context);
        
        /// <summary>
        /// Determines the radio state and logs the result.
        /// </summary>  
        /// <param name="context">The download context.</param>
        /// <param name="radio">The radio.</param>
        protected static void DetermineAndLogRadioState(IDownloadContext context, RadioInterface radio)
        {
            context.Log.Info("Determine radio state");
            // Callers run this before reading the state properties, and run it again after any
            // reset or download so later checks see the new state.
            radio.DetermineRadioState();
            LogRadioState(context, radio);
        }

        /// <summary>
        /// Logs the radio state.
        /// </summary>
        /// <param name="context">The download context.</param>
        /// <param name="radio">The radio.</param>
        protected static void LogRadioState(IDownloadContext context, RadioInterface radio)
        {
            // This only reads and logs properties and makes no query of its own. Call it after
            // DetermineRadioState.
            context.Log.InfoFormat("Control Bootloader Version: {0}", radio.ControlBootloaderVersion);
            context.Log.InfoFormat("Control Firmware Version: {0}", radio.ControlFirmwareVersion);
            context.Log.InfoFormat("Control Serial Number: {0}", radio.ControlSerialNumber);
            context.Log.InfoFormat("Radio Bootloader Version: {0}", radio.RadioBootloaderVersion);
            context.Log.InfoFormat("Radio Firmware Version: {0}", radio.RadioFirmwareVersion);
            context.Log.InfoFormat("Radio Serial Number: {0}", radio.RadioSerialNumber);
        }        
	}
}
