/*
 * Builds and reads framed command packets for the control processor: a 7-byte header, an optional
 * parameter block and a 2-byte checksum. The framing constructor fills the whole buffer inherited
 * from DataPacket. The read-only properties and GetParameters decode the same offsets, so building
 * and reading share one layout. ThrowIfNotFor and ThrowIfOptionError check a reply against its
 * request and can be chained.
 */
using System ;
using System.Diagnostics.CodeAnalysis ;
using System.Security.Permissions ;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// Represents outbound packets intended for the Control
	///		processor.
	/// </summary>
	public class CyneniaDataPacket
		:
		DataPacket
		{
		public CyneniaDataPacket ( byte [] data ) : base ( data ) { }

		public CyneniaDataPacket ( byte destination, byte command )
			:
			this
				(
				destination,
				command,
				0
				)
			{
			}

		public CyneniaDataPacket
			(
			byte destination,
			byte command,
			byte optionFlags
			)
			:
			this
				(
				destination,
				command,
				optionFlags,
				data: null
				)
			{
			}

		/// <summary>
		/// Layout: byte 0 is 0x02, byte 1 is 0, and bytes 2-4 are destination, command and options.
		/// Bytes 5-6 hold the parameter length, low byte first, parameters start at byte 7, and the
		/// checksum fills the last two bytes. Null data gives a 9-byte packet with length 0; 3
		/// bytes of data give a 12-byte packet with length bytes 3 and 0.
		/// </summary>
		public CyneniaDataPacket
			(
			byte destination,
			byte command,
			byte optionFlags,
			byte [] data
			)
			:
			base ( data == null
				? new byte [ 9 ]
				: new byte [ 9 + data.Length ] )
			{
			// Parameters are copied before the header is written; the header and checksum sit at
			// offsets the copy never reaches.
			if (data != null)
				Buffer.BlockCopy(data, 0, this.PacketData, 7, data.Length);

			this.PacketData [ 0 ] = 0x02 ;
			this.PacketData [ 1 ] = 0x00 ;
			this.PacketData [ 2 ] = destination ;
			this.PacketData [ 3 ] = command ;
			this.PacketData [ 4 ] = optionFlags ;
			// Total length minus the 9 framing bytes is the parameter count. With 65,536 or more
			// parameter bytes the high byte would be 256, and Convert.ToByte throws
			// OverflowException.
			this.PacketData [ 5 ] = Convert.ToByte ( ( this.PacketData.Length - 9 ) % 256 ) ;
			this.PacketData [ 6 ] = Convert.ToByte ( ( this.PacketData.Length - 9 ) / 256 ) ;

			int checksum = 0 ;

			// The checksum is the plain sum of every byte before the last two, stored low byte
			// first; for example, a sum of 0x0134 stores 0x34 and then 0x01.
			for ( int indexer = 0 ; indexer < ( this.PacketData.Length - 2 ) ; indexer++ )
				{
				checksum += this.PacketData [ indexer ] ;
				}

			this.PacketData [ this.PacketData.Length - 2 ] = Convert.ToByte ( checksum % 256 ) ;
			this.PacketData [ this.PacketData.Length - 1 ] = Convert.ToByte ( checksum / 256 % 256 ) ;

			}





		public byte Destination
			{
			get
				{
				return PacketData [ 2 ] ;
				}
			}

		public byte Command
			{
			get
				{
				return PacketData [ 3 ] ;
				}
			}

		public byte Options
			{
			get
				{
				return PacketData [ 4 ] ;
				}
			}

		/// <summary>
		/// Decoded from bytes 5-6, so it matches the real data length only when the buffer follows
		/// the framing layout.
		/// </summary>
		public int ParametersLength
			{
			get
				{
				return PacketData [ 5 ] + ( PacketData [ 6 ] * 256 ) ;
				}
			}

		/// <summary>
		/// Copies ParametersLength bytes starting at offset 7; if a raw packet is shorter than its
		/// length field claims, BlockCopy throws.
		/// </summary>
		public byte [] GetParameters ( )
			{
			byte [ ] parameters =
				new byte [ this.ParametersLength ] ;

			Buffer.BlockCopy
				(
				PacketData,
				7,
				parameters,
				0,
				parameters.Length
				) ;

			return parameters ;

			}

		/// <summary>
		/// A reply is for the request that carried the same command.
		/// </summary>
		public bool IsCommandFor ( CyneniaDataPacket request )
			{
			return request != null && this.Command == request.Command ;
			}

		/// <summary>
		/// Returns this on success so checks can be chained, as in
		/// reply.ThrowIfNotFor(request).ThrowIfOptionError(). Only the command byte is compared,
		/// and ThrowIfOptionError treats any non-zero option byte as a failure.
		/// </summary>
		public CyneniaDataPacket ThrowIfNotFor ( CyneniaDataPacket request )
			{
			if ( this.IsCommandFor ( request ) == false )
				{
				throw new CommandException ( "Reply is not for the command sent" ) ;
				}

			return this ;
			}

		public CyneniaDataPacket ThrowIfOptionError ( )
			{
			if ( this.Options != 0 )
				{
				throw new CommandException ( "Command failed with options " + this.Options ) ;
				}

			return this ;
			}
	}
}
