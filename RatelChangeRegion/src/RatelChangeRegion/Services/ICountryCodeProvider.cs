namespace RatelChangeRegion.Services
{
    using RatelChangeRegion.Entities;
    using System.Collections.Generic;
    using ObleMex.Rfid.Ratel.Configuration;

    /// <summary>
    /// Source of country codes; CountryCodeProvider's FromCode never returns null.
    /// </summary>
    public interface ICountryCodeProvider
    {
        IEnumerable<CountryCode> All { get; }

        CountryCode FromCode(string code);
    }
}
