/*
 * Reads and writes a customer's region selection as eight 32-bit words: words 0 and 1 hold the
 * timestamp ticks, 2 and 3 the country code bytes, and 4 to 7 the region GUID. FromMac reads MAC
 * registers 4040 to 4047 one at a time, while FromOem and ToOem move the same layout as a block at
 * OEM address 1480. Both read paths decode with CustomerSelectionFromArray, and ToOem encodes with
 * CustomerSelectionToArray.
 */
namespace RatelChangeRegion.Services
{
    using System;
    using Entities;
    using ObleMex.Rfid.Indy;
    using ObleMex.Rfid.Ratel.Configuration;

    public class CustomerSelectionReader
    {
        private const int MacBaseAddress = 4040;
        private const int OemBaseAddress = 1480;
        /// <summary>
        /// Two words of ticks, two of country code and four of GUID make eight words.
        /// </summary>
        private const int RegisterCount = 8;

        public static CustomerSelection FromMac(IMacRegisterAccess registers)
        {
            int[] macData = new int[RegisterCount];

            for (int index = 0; index < macData.Length; ++index)
            {
                macData[index] = registers.MacReadRegister(MacBaseAddress + index);
            }
            return CustomerSelectionFromArray(macData);
        }

        public static CustomerSelection FromOem(IOemRegisterAccess registers)
        {
            int[] oemData = registers.MacReadOemData(OemBaseAddress, RegisterCount);
            return CustomerSelectionFromArray(oemData);
        }

        public static void ToOem(IOemRegisterAccess registers, CustomerSelection value)
        {
            int[] data = CustomerSelectionToArray(value);

            registers.MacWriteOemData(OemBaseAddress, data);

            // add bogus command so engineering timestamp will get commited to memory
            registers.MacReadOemData(OemBaseAddress, 1);
        }

        #region Helpers
        
        public static CustomerSelection CustomerSelectionFromArray(int[] values)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            
            CustomerSelection value = new CustomerSelection();
            
            // Decodes the country code from the bytes of words 2 and 3.
            value.CountryCode = RatelConvert.ToString(RatelConvert.GetBytes(values, 2, 2), 0);
            value.RegionIdentifier = RatelConvert.ToGuid(values, 4);
            // Ticks from words 0 and 1; a value outside the DateTime range makes the constructor
            // throw, and ToTimestamp returns DateTime.MinValue instead.
            value.Timestamp = ToTimestamp(values, 0);
            return value;
        }

        public static int[] CustomerSelectionToArray(CustomerSelection value)
        {
            int[] result = new int[RegisterCount];

            var temp = FromTimestamp(value.Timestamp);
            // Copies only the first two words of the converted ticks.
            Array.Copy(temp, 0, result, 0, 2);
            temp = RatelConvert.ToInt32(RatelConvert.GetBytes(value.CountryCode));
            // Array.Copy throws when the converted country code has fewer than two words; any
            // words past the second are dropped.
            Array.Copy(temp, 0, result, 2, 2);
            temp = RatelConvert.ToInt32(value.RegionIdentifier.ToByteArray());
            // The 16-byte GUID fills words 4 to 7.
            Array.Copy(temp, 0, result, 4, 4);
            return result;
        }

        private static int[] FromTimestamp(DateTime value)
        {
            return RatelConvert.ToInt32(BitConverter.GetBytes(value.Ticks));
        }

        private static DateTime ToTimestamp(int[] value, int offset)
        {
            try
            {
                return new DateTime(BitConverter.ToInt64(RatelConvert.GetBytes(value, offset, 2), 0));
            }
            catch (Exception)
            {
                // Unreadable timestamp data decodes as DateTime.MinValue rather than failing the
                // whole selection.
                return DateTime.MinValue;
            }
        }
        
        #endregion
    }
}
