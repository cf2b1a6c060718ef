using System;
using System.Text;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Conversions between radio words and values, in host byte order. A version is four bytes,
	/// least significant component first; a string is a descriptor: byte 0 the total length, byte 1
	/// the value 3, then UTF-16LE text.
	/// </summary>
	public static class RatelConvert
	{
		private const byte StringDescriptor = 3;

		public static byte[] GetBytes(int value)
		{
			return BitConverter.GetBytes(value);
		}

		public static byte[] GetBytes(int[] values)
		{
			return GetBytes(values, 0, values.Length);
		}

		public static byte[] GetBytes(int[] values, int offset, int count)
		{
			byte[] result = new byte[count * sizeof(int)];
			Buffer.BlockCopy(values, offset * sizeof(int), result, 0, result.Length);
			return result;
		}

		/// <summary>
		/// Undefined components are stored as 0.
		/// </summary>
		public static byte[] GetBytes(Version value)
		{
			return new byte[]
			{
				(byte)Math.Max(0, value.Revision),
				(byte)Math.Max(0, value.Build),
				(byte)value.Minor,
				(byte)value.Major
			};
		}

		public static byte[] GetBytes(string value)
		{
			byte[] text = Encoding.Unicode.GetBytes(value);
			byte[] result = new byte[text.Length + 2];

			result[0] = (byte)result.Length;
			result[1] = StringDescriptor;
			Buffer.BlockCopy(text, 0, result, 2, text.Length);
			return result;
		}

		public static Version ToVersion(byte[] buffer, int offset)
		{
			return new Version(buffer[offset + 3], buffer[offset + 2], buffer[offset + 1], buffer[offset]);
		}

		/// <summary>
		/// Bytes that are no string descriptor give an empty string.
		/// </summary>
		public static string ToString(byte[] buffer, int offset)
		{
			if (buffer[offset + 1] != StringDescriptor || buffer[offset] < 2)
			{
				return string.Empty;
			}

			return Encoding.Unicode.GetString(buffer, offset + 2, buffer[offset] - 2);
		}

		public static int ToInt32(byte[] buffer, int offset)
		{
			return BitConverter.ToInt32(buffer, offset);
		}

		/// <summary>
		/// A last partial word is filled with zeros.
		/// </summary>
		public static int[] ToInt32(byte[] buffer)
		{
			int[] result = new int[(buffer.Length + 3) / sizeof(int)];
			Buffer.BlockCopy(buffer, 0, result, 0, buffer.Length);
			return result;
		}

		public static Guid ToGuid(int[] values)
		{
			return ToGuid(values, 0);
		}

		public static Guid ToGuid(int[] values, int offset)
		{
			return new Guid(GetBytes(values, offset, 4));
		}
	}
}
