// Stands in for Microsoft.WindowsMobile.Status.SystemState of the terminal's Windows Mobile: the
// terminal's battery comes from the environment variables POWER_BATTERY_STATE (unset or
// "Charging") and POWER_BATTERY_STRENGTH (a BatteryLevel name; unset is VeryHigh), read on each call.
namespace Microsoft.WindowsMobile.Status
{
	using System;

	public static class SystemState
	{
		public static BatteryState PowerBatteryState
		{
			get { return Read("POWER_BATTERY_STATE", (BatteryState)0); }
		}

		public static BatteryLevel PowerBatteryStrength
		{
			get { return Read("POWER_BATTERY_STRENGTH", BatteryLevel.VeryHigh); }
		}

		private static T Read<T>(string name, T unset)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? unset : (T)Enum.Parse(typeof(T), value, true);
		}
	}
}
