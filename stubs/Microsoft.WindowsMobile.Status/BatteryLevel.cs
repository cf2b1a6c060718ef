// Stands in for Microsoft.WindowsMobile.Status.BatteryLevel of the terminal's Windows Mobile.
namespace Microsoft.WindowsMobile.Status
{
	public enum BatteryLevel
	{
		VeryLow = 0,
		Low = 21,
		Medium = 41,
		High = 61,
		VeryHigh = 81
	}
}
