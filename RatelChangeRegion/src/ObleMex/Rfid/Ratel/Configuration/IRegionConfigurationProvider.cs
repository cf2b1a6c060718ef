namespace ObleMex.Rfid.Ratel.Configuration
{
    using System.Collections.Generic;

    /// <summary>
    /// The known regions, and those for the firmware signature of the connected reader.
    /// </summary>
    public interface IRegionConfigurationProvider
    {
        IEnumerable<RegionConfiguration> All { get; }

        IEnumerable<RegionConfiguration> AllForSignature { get; }

        FirmwareSignature Signature { get; set; }
    }
}
