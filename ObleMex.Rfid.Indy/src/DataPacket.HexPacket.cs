using System ;

namespace ObleMex.Rfid.Indy
	{
	public partial class DataPacket
		{
		/// <summary>
		/// The packet's bytes as two hex digits each, separated by spaces.
		/// </summary>
		public string HexPacket
			{
			get
				{
				return ( this.data == null )
					? string.Empty
					: BitConverter.ToString ( this.data ).Replace ( '-', ' ' ) ;
				}
			}
		}
	}
