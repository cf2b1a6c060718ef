namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Host Register Response
	/// </summary>
	/// <remarks>
	/// Deeper in the firmware this packet would arrive back up to the application level in host memory, but this is the closest
	/// user level representation of that packet.
	/// </remarks>
	public class HostRegisterResponse : HostRegisterBase
	{}
}
