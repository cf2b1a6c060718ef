namespace ObleMex.Rfid
{
    using System;

    /// <summary>
    /// A reader found by Factory.GetReader; disposing it lets go of it.
    /// </summary>
    public interface IReaderDevice : IDisposable
    {
    }
}
