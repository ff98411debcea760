using System;
using System.Security.Cryptography;
using System.Text;

namespace CydaNix.Security.Configuration
{
	/// <summary>
	/// Random strings of letters and digits from a cryptographic random source: pass phrases, IVs,
	/// salts and reset passwords.
	/// </summary>
	public class CryptoString
	{
		private const string CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

		/// <summary>
		/// A string whose length is from minLength to maxLength, both included.
		/// </summary>
		public static string Generate(int minLength, int maxLength)
		{
			using(RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
			{
				int length = minLength + Next(random, maxLength - minLength + 1);
				StringBuilder text = new StringBuilder(length);
				for(int i = 0; i < length; i++)
					text.Append(CHARACTERS[Next(random, CHARACTERS.Length)]);
				return text.ToString();
			}
		}

		private static int Next(RNGCryptoServiceProvider random, int count)
		{
			byte[] buffer = new byte[4];
			random.GetBytes(buffer);
			return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)count);
		}
	}
}
