/*
 * Wraps ProtectedData so that one scope, fixed at construction, serves both Encrypt and Decrypt;
 * decrypting needs the same entropy bytes and the same scope that were used to encrypt.
 */
using System.Security.Cryptography;

namespace CydaNix.Common
{
	/// <summary>
	/// Encrypts data for the current user or for the machine (System.Security.Cryptography.ProtectedData).
	/// </summary>
	public class DataProtector
	{
		public enum Store
		{
			USE_USER_STORE,
			USE_MACHINE_STORE
		}

		private DataProtectionScope scope;

		public DataProtector(Store store)
		{
			// Any value other than USE_MACHINE_STORE falls back to the current user.
			scope = store == Store.USE_MACHINE_STORE ? DataProtectionScope.LocalMachine : DataProtectionScope.CurrentUser;
		}

		public byte[] Encrypt(byte[] data, byte[] entropy)
		{
			return ProtectedData.Protect(data, entropy, scope);
		}

		public byte[] Decrypt(byte[] data, byte[] entropy)
		{
			return ProtectedData.Unprotect(data, entropy, scope);
		}
	}
}
