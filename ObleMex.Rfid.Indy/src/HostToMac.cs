/*
 * Reads and writes 16- and 32-bit unsigned values at a byte offset through BitConverter, so bytes
 * follow the host machine's own order; the register and packet classes read their fields through
 * it.
 */
using System ;
using System.Diagnostics.CodeAnalysis ;
using System.Security.Permissions ;
using System.Text ;

namespace ObleMex.Rfid.Indy
	{
    using log4net ;

	public static class HostToMac
		{
		public static ushort ReadUInt16 ( byte [ ] buffer, int offset )
			{
			return BitConverter.ToUInt16 ( buffer, offset ) ;
			}
		
		/// <summary>
		/// Copies exactly two bytes of the value into the buffer at the offset; the buffer must
		/// have room for them or BlockCopy throws.
		/// </summary>
		public static void WriteUInt16 ( byte [ ] buffer, int offset, ushort value )
			{
			Buffer.BlockCopy
				(
				BitConverter.GetBytes ( value ),
				0,
				buffer,
				offset,
				2
				) ;
			}
		
		public static uint ReadUInt32 ( byte [] buffer, int offset )
			{
			return BitConverter.ToUInt32 ( buffer, offset ) ;
			}

		public static void WriteUInt32 ( byte [] buffer, int offset, uint value )
			{
			Buffer.BlockCopy
				(
				BitConverter.GetBytes ( value ),
				0,
				buffer,
				offset,
				4
				) ;
			}


		}
	}
