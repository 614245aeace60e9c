using System;

namespace PelbeLor.Library
{
	public class Utility
	{
		static readonly DateTime m_kEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static string BytesToBase64String(byte[] bytes)
		{
			return Convert.ToBase64String(bytes);
		}

		public static byte[] Base64StringToBytes(string text)
		{
			return Convert.FromBase64String(text);
		}

		/// <summary>
		/// Whole seconds since 1970-01-01 UTC.
		/// </summary>
		public static int ConvertToUnixTimestamp(DateTime date)
		{
			return (int)(date.ToUniversalTime() - m_kEpoch).TotalSeconds;
		}

		public static DateTime ConvertFromUnixTimestamp(int timestamp)
		{
			return m_kEpoch.AddSeconds(timestamp);
		}
	}
}
