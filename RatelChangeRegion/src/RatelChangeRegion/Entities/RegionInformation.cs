namespace RatelChangeRegion.Entities
{
    using ObleMex.Rfid.Ratel.Configuration;

    /// <summary>
    /// Snapshot built by ReadRegion. It holds the reader's active region plus two copies of the
    /// customer selection: Selection read from MAC registers and BackingStore read from OEM data.
    /// </summary>
    public class RegionInformation
    {
        private string regionName;

        private System.Guid regionIdentifier;

        private CustomerSelection selection;

        private CustomerSelection backingStore;

        public string RegionName
        {
            get { return this.regionName; }
            set { this.regionName = value; }
        }

        public System.Guid RegionIdentifier
        {
            get { return this.regionIdentifier; }
            set { this.regionIdentifier = value; }
        }

        public CustomerSelection Selection
        {
            get { return this.selection; }
            set { this.selection = value; }
        }

        public CustomerSelection BackingStore
        {
            get { return this.backingStore; }
            set { this.backingStore = value; }
        }
    }
}
