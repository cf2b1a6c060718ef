namespace ObleMex.Rfid.Ratel.Configuration
{
    using System;

    /// <summary>
    /// Source of region names for stored region identifiers.
    /// </summary>
    public interface IRegulatoryRegionIdentityProvider
    {
        RegulatoryRegionIdentity FromIdentifier(Guid identifier);
    }
}
