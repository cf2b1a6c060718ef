// Stands in for Microsoft.WindowsMobile.Status.BatteryState of the terminal's Windows Mobile: only
// the flag CombinedFirmwareLoader tests.
namespace Microsoft.WindowsMobile.Status
{
	using System;

	[Flags]
	public enum BatteryState
	{
		Charging = 8
	}
}
