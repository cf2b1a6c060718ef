namespace ObleMex.Rfid.Ratel.Configuration
{
	using System;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Defines an action: upgrade radio firmware to a particular version.
	/// </summary>
	public abstract class LoaderActionFirmware : LoaderAction
	{
		/// <summary>
		/// Gets or sets the version of the firmware image.
		/// </summary>
		[XmlIgnore]
		public Version Version
		{
			get
			{
				// Only VersionText is serialized. The text is parsed on every read, so a null or
				// malformed VersionText throws here rather than when the file loads.
				return new Version(this.VersionText);
			}
			
			set
			{
				// Value must not be null, because ToString is called on it.
				this.VersionText = value.ToString();
			}
		}
        
        /// <summary>
        /// Gets or sets the version of the firmware image.
        /// </summary>
        public string VersionText { get; set; }
        
        /// <summary>
        /// Gets or sets the source of the firmware image.
        /// </summary>
        /// <remarks>Used only for reporting purposes.</remarks>
        public string Source { get; set; }
        
        /// <summary>
        /// Gets or sets the description of the firmware image.
        /// </summary>
        /// <remarks>Used only for reporting purposes.</remarks>
        public string Description { get; set; }
        
        /// <summary>
        /// Gets or sets the firmware image.
        /// </summary>
        public byte[] Binary { get; set; }         
	}
}
