using System ;
using System.Diagnostics.CodeAnalysis ;
using System.Security.Permissions ;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// MAC Nonvolatily memory write update complete response
	/// </summary>
	class RfidPacketNvMemUpdCfg
	:
		RfidPacketCommon
		{
	    /// <summary>
	    /// Initializes a new instance of the RfidPacketNvMemUpdCfg class.
	    /// </summary>
	    public RfidPacketNvMemUpdCfg
			(
			byte [] packetData
			)
			:
			base
				(
				packetData,
				16
				)
			{
			}
		
		// ==================================================================
		// Public Properies
		// ==================================================================

		#region Public Properties

		/// <summary>
		/// Gets the max length read at offset 8
		/// </summary>
	    public uint MaxLength 
			{
			get
				{
                // The constructor requires sixteen bytes; MaxLength is the four bytes at offset 8.
                return ReadUInt32 ( 8 ) ;
				}
			}
		
		/// <summary>
		/// Gets the NV version read at offset 12
		/// </summary>
	    public ushort NV_Version 
			{
			get
				{
                // Only two bytes are read at offset 12; bytes 14-15 are not interpreted.
                return ReadUInt16 ( 12 ) ;
				}
			}

			#endregion Public Properties

			public override string ToString ( )
				{
				// The two values are appended in decimal after the common header text.
				return BuildToString ( )
					.AppendFormat
						(
						", MaxLength {0}, NV Version {1}",
						MaxLength,
						NV_Version
						)
					.ToString ( ) ;
				}
		}
	}
