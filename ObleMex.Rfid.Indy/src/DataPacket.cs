using System ;
using System.Diagnostics.CodeAnalysis ;
using System.Globalization ;
using System.Linq ;
using System.Security.Permissions ;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// Carries packets from the APIs for the sample code to use
	///		Packet is partially for insulation from the impinj API also,
	///		for insulation, it was put in its own class
	/// </summary>
	public partial class DataPacket
		{
	    private byte [] data ;
    #region Object Initialization

	    /// <summary>
	    /// This instance is the container for my packets.
	    /// </summary>
	    /// <param name="size"></param>
	    public DataPacket
			(
		    int size
			)
			{
			// This allocates a zero-filled buffer that derived classes fill in place.
			data = new byte [ size ] ;
            }

		
		/// <summary>
        /// This instance is the container for my packets.
        /// </summary>
        /// <param name="packet"></param>
        public DataPacket
			(
		    byte [] packet
			)
			{
		    // The caller's array is kept, not copied, so later changes to it show in the packet.
		    // Null is allowed and gives Length 0.
		    data = packet ;
			}

    #endregion

    #region Properties
	    
		/// <summary>
        ///  Gets the length of this instance
        /// </summary>
        /// <value>
        /// The <see cref="System.Int32"/>.
        /// </value>
        public int Length
			{
			get
				{
				return ( this.data != null ) ? this.data.Length : 0 ;
				}
			}

		protected byte [] PacketData
			{
			get
				{
				return data ;
				}
			}

    #endregion

    #region Helpers

		public static string ToString ( IFormatProvider provider, DataPacket packet )
			{
			if ( packet == null )
				{
				throw new ArgumentNullException ( "packet" ) ;
				}

			// Hex bytes are included only for packets under 128 bytes; longer packets log just
			// their type and length.
			return string.Format
				(
				provider,
				"{0} {1} bytes {2}",
				packet.GetType ( ).Name,
				packet.Length,
				( packet.Length < 128 ) ? packet.HexPacket : string.Empty
				) ;
			}

    #endregion

    #region Public Methods

	    public virtual void PrepareToSend ( )
			{
			}

        /// <summary>
        /// PrepareToSend runs first so derived classes can finish the buffer. The result is a copy,
        /// and it is empty when there is no data.
        /// </summary>
        public byte [ ] ToArray ( )
			{
			// make sure derived classes are ready
			// to send
			PrepareToSend ( ) ;

			byte [] output ;

			if ( data == null )
				{
				output = new byte [ 0 ] ;
				}
			else
				{
				output = new byte [ data.Length ] ;

				Buffer.BlockCopy ( data, 0, output, 0, output.Length ) ;
				}

			// return data to caller
			return
				output ;
			}

	    public override string ToString ( )
			{
			return ToString
				(
				CultureInfo.InvariantCulture,
				this
				) ;
			}
    #endregion
		}
	}
