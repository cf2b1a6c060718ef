namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// The common CRC-32 (reflected polynomial 0xEDB88320). A result passed back in as crc
	/// continues it, so two calls over two pieces equal one call over both.
	/// </summary>
	public static class CRC32
	{
		private static readonly uint[] Table = BuildTable();

		public static uint FastCrc32(uint crc, byte[] buffer, int offset, int count)
		{
			crc = ~crc;

			for (int i = offset; i < offset + count; i++)
			{
				crc = Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
			}

			return ~crc;
		}

		private static uint[] BuildTable()
		{
			uint[] table = new uint[256];

			for (uint n = 0; n < table.Length; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
				}
				table[n] = c;
			}

			return table;
		}
	}
}
