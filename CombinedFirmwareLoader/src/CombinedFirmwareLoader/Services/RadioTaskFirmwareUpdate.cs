namespace CombinedFirmwareLoader.Services
{
	using System;
	using CombinedFirmwareLoader.Entities;
	using ObleMex.Rfid.Ratel.Configuration;
	using ObleMex.Rfid.Indy;
	
	/// <summary>
	/// Base class for radio control firmware tasks.
	/// </summary>
	public abstract class RadioTaskFirmwareUpdate : RadioTask
	{
		/// <summary>
		/// Initializes a new instance of the RadioTaskFirmwareUpdate class.
		/// </summary>
		/// <param name="taskName">Name of the task.</param>
		protected RadioTaskFirmwareUpdate(string taskName) : base(taskName)
		{
		}
		
		/// <summary>
		/// Gets or sets the firmware.
		/// </summary>
		public System.IO.Stream Binary
		{
			// Must be set before PerformTask runs. The subclass reads it through
			// StreamPositionContextAdapter during the download.
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the firmware description.
		/// </summary>
		public string Description
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the firmware source.
		/// </summary>
		public string Source
		{
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the firmware version.
		/// </summary>
		public Version Version
		{
			get;
			set;
		}
		
		/// <summary>
		/// Records the firmware information.
		/// </summary>
		/// <param name="context">The download context.</param>
		protected void RecordFirmwareInformation(IDownloadContext context)
		{
			// These values are only logged. A null Version or Source prints as empty text.
			context.Log.InfoFormat("Source: {0} v{1}\r\nDescription: {2}",
				this.Source,
				this.Version,
				this.Description);
		}
	}
}
