namespace ObleMex.Rfid.RatelRadio
{
    using System;
    using ObleMex.Rfid.Indy;

    /// <summary>
    /// One session with the reader: its MAC registers and OEM words, and its commands. Disposing
    /// it lets go of the port.
    /// </summary>
    public interface IRadioContext : IDisposable
    {
        IRegisterAccess MacAndOem { get; }

        RadioInterface Commands { get; }
    }
}
