namespace RatelChangeRegion.Services
{
    using RatelChangeRegion.Entities;
    using ObleMex.Rfid.Ratel.Configuration;

    /// <summary>
    /// Maps a stored customer selection back to a region and country pair.
    /// </summary>
    public interface IConvertService
    {
        RegionCountryCode ToRegionCountryCode(CustomerSelection value);
    }
}
