namespace ObleMex.Rfid.Ratel.Configuration
{
    using System;
    using ObleMex.Rfid.Indy;

    /// <summary>
    /// Reads the signature as RadioInterface.ReadFirmwareSignatureAsBase64 does, through the
    /// registers given.
    /// </summary>
    public static class FirmwareSignatureReader
    {
        /// <summary>
        /// Bytes 0-3 come from MAC register 0, bytes 4-7 from OEM word 11 and bytes 8-23 from OEM
        /// words 4-7.
        /// </summary>
        public static FirmwareSignature Read(IRegisterAccess registers)
        {
            int[] oem = registers.MacReadOemData(4, 8);
            byte[] signature = new byte[24];

            Buffer.BlockCopy(RatelConvert.GetBytes(registers.MacReadRegister((int)RegisterAddresses.MacFirmwareVersion)), 0, signature, 0, 4);
            Buffer.BlockCopy(RatelConvert.GetBytes(oem[7]), 0, signature, 4, 4);
            Buffer.BlockCopy(RatelConvert.GetBytes(oem), 0, signature, 8, 16);
            return FirmwareSignature.FromArray(signature);
        }
    }
}
