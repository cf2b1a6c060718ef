using System;

namespace ObleMex.Rfid.Ratel.Configuration
{
    /// <summary>
    /// One OEM word an OEM update step writes: its address and its value.
    /// </summary>
    [Serializable]
    public class Register
    {
        public int Address { get; set; }

        public int Value { get; set; }
    }
}
