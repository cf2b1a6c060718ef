namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// MAC register and OEM access together; RegisterAccessExtensions reads the versions, serial
	/// number and battery level through it.
	/// </summary>
	public interface IRegisterAccess : IMacRegisterAccess, IOemRegisterAccess
	{
	}
}
