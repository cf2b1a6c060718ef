using System.Diagnostics.CodeAnalysis ;
using System.Security.Permissions ;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// Host to MAC packet read
	/// </summary>
	class RfidPacketOemCfgRead
		:
		RfidPacketCommon
		{
		/// <summary>
		/// Initializes a new instance of the RfidPacketOemCfgRead class.
		/// </summary>
		public RfidPacketOemCfgRead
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
		// Public Properties
		// ==================================================================

		#region Public Properties

	    public uint Address
			{
			get
				{
				// The constructor requires 16 bytes: the eight-byte common header, then a 32-bit
				// address at offset 8 and 32-bit data at offset 12.
				return ReadUInt32 ( 8 ) ;
				}
			}
		
		public uint Data
			{
			get
				{
				return ReadUInt32 ( 12 ) ;
				}
			}

			#endregion Public Properties
			
		public override string ToString ( )
			{
			// Both values print as eight hex digits, for example Address=00000004.
			return BuildToString ( )
				.AppendFormat
					(
					", Address={0:X8}, Data={1:X8}",
					Address,
					Data
					)
				.ToString ( ) ;
			}
		} // RfidPacketOemCfgRead
	}
