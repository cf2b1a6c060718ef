/*
 * Fills the 8-byte host register packet held by HostRegisterBase, with the register address at
 * offset 2; only the Read and Write factories can create one.
 */
namespace ObleMex.Rfid.Indy
	{
	public class HostRegisterRequest
		:
		HostRegisterBase
		{
		private HostRegisterRequest
			(
			ushort address
			)
			{
			HostToMac.WriteUInt16 ( this.PacketData, 2, address ) ;
			}

		private HostRegisterRequest
			(
			ushort address,
			uint value
			)
			:
			this
				(
				address
				)
			{
			// A write sets byte 0 to 1 and stores the value at offset 4; a read leaves byte 0 and
			// the value bytes at zero.
			this.PacketData [ 0 ] = 0x01 ;

			HostToMac.WriteUInt32 ( this.PacketData, 4, value ) ;
			}

		public static HostRegisterRequest Read ( ushort address )
			{
			return new HostRegisterRequest( address ) ;
			}

		public static HostRegisterRequest Write
			(
			ushort address,
			uint value
			)
			{
			return new HostRegisterRequest ( address, value ) ;
			}
		}
	}
