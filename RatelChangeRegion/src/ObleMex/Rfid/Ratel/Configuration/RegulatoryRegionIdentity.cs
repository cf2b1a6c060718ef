namespace ObleMex.Rfid.Ratel.Configuration
{
    using System;

    /// <summary>
    /// Name and identifier of a regulatory region. A value type, so a default RegionCountryCode
    /// still has one, with an empty identifier.
    /// </summary>
    public struct RegulatoryRegionIdentity
    {
        private string name;
        private Guid identifier;

        public RegulatoryRegionIdentity(string name, Guid identifier)
        {
            this.name = name;
            this.identifier = identifier;
        }

        public string Name
        {
            get { return this.name; }
        }

        public Guid Identifier
        {
            get { return this.identifier; }
        }
    }
}
