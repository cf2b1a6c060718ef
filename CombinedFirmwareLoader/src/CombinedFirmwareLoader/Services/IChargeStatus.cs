/*
 * Read-only view of the device's charging flag and battery percentage.
 */
namespace CombinedFirmwareLoader.Services
{
    public interface IChargeStatus
    {
        bool IsCharging { get; }
        int BatteryPercent { get; }
    }
}
