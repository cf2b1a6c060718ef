using System ;
using System.Diagnostics.CodeAnalysis ;
using System.Globalization ;
using System.Linq ;
using System.Security.Permissions ;
using System.Text ;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// General indy packet state
	/// </summary>
	public class RfidPacketCommon
		{
	    /// <summary>
	    /// Indy packet as read from the comm layer
	    /// </summary>
	    private byte [] packetData ;

	    /// <summary>
	    /// Initializes a new instance of the RfidPacketCommon class with
	    /// 	a minimum length of eight bytes
	    /// </summary>
	    /// <param name="packetData">
	    /// raw radio packet
	    /// </param>
	    public RfidPacketCommon
			(
		    byte [] packetData
			)
			: this
				(
				packetData,
				8
				)
			{
			// done
			}

		/// <summary>
		/// Initializes a new instance of the RfidPacketCommon class.
		/// </summary>
		/// <param name="packetData">
		/// raw radio packet
		/// </param>
		public RfidPacketCommon
			(
			byte [] packetData,
			int minimumLength
			)
			{
			// A null array is rejected here, before the length check would dereference it.
			if ( packetData == null )
				{
				throw new ArgumentNullException ( "packetData" ) ;
				}

			 // save off the bytes
			this.packetData = packetData ;

			// This runs after the field is set because the check reads it. It is virtual and
			// called from the constructor, so an override runs before the derived constructor
			// body.
			CheckMinimumLength ( minimumLength ) ;

			// done
			}

			// ==================================================================
			// Public Properties
			// ==================================================================

			#region Public Properties

		public byte PacketVersion
			{
			get
				{
				// Header layout: byte 0 is the version, byte 1 the flags, bytes 2-3 the packet
				// type and bytes 4-7 the length. The eight-byte minimum covers exactly this
				// header.
				return ReadByte ( 0 ) ;
				}
			}
		
		// ==================================================================
		// PacketTypeIdentifier
		// ==================================================================

		public RfidPacketType PacketTypeIdentifier
			{
			get
				{
				return
					( RfidPacketType ) ReadUInt16 ( 2 ) ;
				}
			}

		// ==================================================================
		// PacketLengthIndicator
		// ==================================================================

		public int PacketLengthIndicator
			{
			get
				{
				// The unsigned value is cast without a check, so values above int.MaxValue come
				// out negative.
				return
					( int ) ReadUInt32 ( 4 ) ;
				}
			}

			#endregion Public Properties	

			// ==================================================================
			// Internal Properties
			// ==================================================================

			#region Internal Properties

		protected byte Flags
			{
			get
				{
				return ReadByte ( 1 ) ;
				}
			}

			#endregion Internal Properties

			// ==================================================================
			// Static public methods
			// ==================================================================

			#region Static

		public static byte ToPacketVersion ( byte [] header, int offset )
			{
			// These static readers take the same header layout at any offset and do no bounds
			// check. A buffer that is too short throws from the array indexer or from
			// BitConverter.
			return header [ offset ] ;
			}

		public static byte ToFlags ( byte [] header, int offset )
			{
			return header [ offset + 1 ] ;
			}
		
		public static RfidPacketType ToPacketType ( byte [] header, int offset )
			{
			return ( RfidPacketType ) HostToMac.ReadUInt16 ( header, offset + 2 ) ;
			}
		
		public static int ToPacketLengthIndicator ( byte [] header, int offset )
			{
			// Only two bytes are read at offset + 4, so the result stays within 0 to 65535.
			return HostToMac.ReadUInt16 ( header, offset + 4 ) ;
			}

			#endregion Static

			// ==================================================================
			// Public Methods
			// ==================================================================

			#region Public Methods

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current 
		///		<see cref="ObleMex.Rfid.Indy.RfidPacketCommon"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current 
		///		<see cref="ObleMex.Rfid.Indy.RfidPacketCommon"/>.
		/// </returns>
		public override string ToString ( )
			{
			return BuildToString ( ).ToString ( ) ;
			}

			#endregion Public Methods

			// ==================================================================
			// Protected Methods
			// ==================================================================

			#region Protected Methods

		protected virtual void CheckMinimumLength 
			(
			int minimumLength
			)
			{
			if ( packetData.Length < minimumLength )
				{
				throw new ArgumentException
					(
					string.Format
						(
						CultureInfo.InvariantCulture,
						"rfid packet must be at least {0} bytes",
						minimumLength
						)
					) ;
				}

			// done
			}

		protected byte ReadByte
			(
			int offset
			)
			{
			return packetData [ offset ] ;
			}
		
		protected ushort ReadUInt16
			(
			int offset
			)
			{
			// Multi-byte fields are read in the host's own byte order, through HostToMac.
			return HostToMac.ReadUInt16 ( packetData, offset ) ;
			}

		protected uint ReadUInt32
			(
			int offset
			)
			{
			return HostToMac.ReadUInt32 ( packetData, offset ) ;
			}

	    /// <summary>
	    /// Generates a string representation of the packet
	    /// </summary>
	    protected virtual StringBuilder BuildToString ( )
			{
			StringBuilder text ;

			// create the StringBuilder 
			text = new StringBuilder ( ) ;
            // This gives, for example, "V1, F0, <type name>, L16". Derived classes append their
            // own fields.
            text.AppendFormat
				(
				"V{0}, F{1}, {2}, L{3}",
				PacketVersion,
				Flags,
				PacketTypeIdentifier,
				PacketLengthIndicator
				) ;

			// return it ...
			return text ;
			}

			#endregion Protected Methods
		}
	}
