/*
 * Reports the charging state and a coarse battery percentage, both read from the Windows Mobile
 * SystemState power properties.
 */
using ObleMex;
using Microsoft.WindowsMobile.Status;

namespace CombinedFirmwareLoader.Services
{
    public class ChargeStatusService : IChargeStatus
    {
        public bool IsCharging
        {
            get
            {
                // Charging is one flag bit in the battery state, so it is tested with a mask; any
                // other bits set at the same time are ignored.
                return (SystemState.PowerBatteryState & BatteryState.Charging) > 0 ? true : false;
            }
        }

        public int BatteryPercent
        {
            get
            {
                var batteryPercent = 0;

                // Only a battery level band is available, so each band maps to a fixed number:
                // VeryHigh 81, High 61, Medium 41, Low 21, and VeryLow or any unlisted value 0.
                switch(SystemState.PowerBatteryStrength)
                {
                    case BatteryLevel.VeryHigh:
                        batteryPercent = 81;
                        break;
                    case BatteryLevel.High:
                        batteryPercent = 61;
                        break;
                    case BatteryLevel.Medium:
                        batteryPercent = 41;
                        break;
                    case BatteryLevel.Low:
                        batteryPercent = 21;
                        break;
                    case BatteryLevel.VeryLow:
                        batteryPercent = 0;
                        break;
                    default:
                        batteryPercent = 0;
                        break;
                }

                return batteryPercent;
            }
        }
    }
}
