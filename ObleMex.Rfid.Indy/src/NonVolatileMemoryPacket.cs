using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Permissions;
using System.Text;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// Encapsulates an non volatile memory packet to be sent or recieved
	/// 	from the miniature radio.
	/// </summary>
	class NonVolatileMemoryPacket
		:
		IRadioPacket
		{
	    /// <summary>
	    /// All Packets to or from the NVMU starts with value
	    /// </summary>
		private const ushort MagicValue = 0xF00D ;

	    /// <summary>
	    /// The packet data.
	    /// </summary>
		private byte [] packetData ;

	    /// <summary>
	    /// Initializes a new instance of the
	    ///		NonVolatileMemoryPacket class reading a packet. This
	    ///		build instance literally assigns the array object to its
	    ///		local member field.
	    /// </summary>
	    /// <param name="packetData">raw packet as was read from the radio</param>
	    protected NonVolatileMemoryPacket
			(
		    byte [] packetData
			)
			{
			// The received array is wrapped as is, with no checks. Call Validate or IsValid before
			// relying on the header fields.
			this.packetData = packetData ;
			}

	    /// <summary>
	    /// Protected constructor that encapsulates the common packet header
	    ///		information.
	    /// </summary>
	    protected NonVolatileMemoryPacket
			(
		    NonVolatileMemoryCommand command,
			byte [] data
			)
			{
			// The header is eight bytes: magic at 0, command at 2, payload length at 4 counted in
			// 32-bit words, and bytes 6-7 left zero. For example, 16 data bytes give a 24-byte
			// packet with length 4, and null data gives eight bytes with length 0.
			byte [] value ;

			// better be multiple of 4
			if ( data == null )
				{
				value = new byte [ 8 ] ;
				}
			else if ( data.Length % 4 != 0 )
				{
				// The length field counts whole words, so a partial word could not be described.
				throw new ArgumentException
					(
					"data length must be a multiple of four bytes"
					) ;
				}
			else
				{
				// allocate it
				value = new byte [ 8 + data.Length ] ;

				Buffer.BlockCopy
					(
					data,
					0,
					value,
					8,
					data.Length
					) ;
				}

			// magic value
			Buffer.BlockCopy
				(
				BitConverter.GetBytes ( MagicValue ),
				0,
				value,
				0,				// base addy for packetData
				2
				) ;

			// command
			Buffer.BlockCopy
				(
				BitConverter.GetBytes
					(
					(ushort)command
					),
				0,
				value,
				2,
				2
				) ;

			// packet length
			Buffer.BlockCopy
				(
				BitConverter.GetBytes
					(
					(ushort) ( ( value.Length - 8 ) / 4 )
					),
				0,
				value,
				4,
				2
				) ;

			this.packetData = value ;

			// done
			}

			// ==================================================================
			// Public readonly properties
			// ==================================================================

			#region Readonly Properties

	    /// <summary>
	    /// Gets the magic value (offset 0, length 2)
	    /// </summary>
	    public int Magic
			{
			get
				{
				// This is read in host byte order, the same way the constructor wrote MagicValue.
				return BitConverter.ToUInt16 ( packetData, 0 ) ;
				}
			}

		/// <summary>
	    /// Gets the command (offset 2, length 2)
	    /// </summary>
	    public NonVolatileMemoryCommand Command
			{
			get
				{
				return ( NonVolatileMemoryCommand )
					BitConverter.ToUInt16 ( packetData, 2 ) ;
				}
			}

		/// <summary>
	    /// Gets the packet length (offset 4, length 2)
	    /// </summary>
	    public int PacketLength
			{
			get
				{
				// The value counts 32-bit payload words, not bytes, and excludes the eight-byte
				// header.
				return BitConverter.ToUInt16 ( packetData, 4 ) ;
				}
			}
			
			/// <summary>
	        /// Gets the complete packet data
	        /// </summary>
	        public byte [] PacketData
			    {
			    get
				    {
				    return packetData ;
				    }
			    }

			#endregion Readonly Processors

			// ==================================================================
			// Public Static Methods
			// ==================================================================

			#region Public Static Methods

		public static NonVolatileMemoryPacket UpdateComplete ( )
			{
			// This is a header-only packet: eight bytes with payload length 0.
			return
				new NonVolatileMemoryPacket
					(
					NonVolatileMemoryCommand.UpdateComplete,
					data: null
					) ;
			}

			#endregion Public Static Methods

			// ==================================================================
			// System.Object overrides
			// ==================================================================

			#region System.Object

		/// <summary>
	    /// Returns a formatted string version of the instance
	    /// </summary>
	    public override string ToString ( )
			{
			return
				BuildToString ( ).ToString ( ) ;
			}
		 
			#endregion System.Object

			// ==================================================================
			// Public Methods
			// ==================================================================

			#region Public Methods

		public virtual string Validate ( )
			{
			string result ;

			// The checks run in this order because Magic reads bytes 0-1 and would throw on a null
			// or short array. An empty string means the packet is valid.
			if ( PacketData == null )
				{
				result = "Packet data in null" ;
				}
			else if ( PacketData.Length < 8 )
				{
				result = "Non volatile memory updates packets are at least eight bytes in length" ;
				}
			else if ( this.Magic != MagicValue )
				{
				result = "Non volatile memory update packets start with the Magic value 0xF00D" ;
				}
			else
				{
				result = string.Empty ;
				}

			return result ;
			}

		public virtual bool IsValid ( )
			{
			return
				String.IsNullOrEmpty ( Validate ( ) ) ;
			}


			#endregion Public Methods

			// ==================================================================
			// Protect Methods
			// ==================================================================

			#region Protect Methods

		/// <summary>
	    /// Create string representations of common data to this subclass of
	    ///		IRadioPacket
	    /// </summary>
	    protected virtual StringBuilder BuildToString ( )
			{
			StringBuilder text =
				new StringBuilder ( ) ;

			// Command prints by its enum name, or as a number when the value has no name.
			text.AppendFormat
				(
				"Magic {0:X4}, Cmd {1}, Len {2}",
				Magic,
				Command,
				PacketLength
				) ;

			return text ;
			}

			#endregion Protect Methods

		} // NonVolatileMemoryPacket
	}
