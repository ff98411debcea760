/*
 * Encrypt and DecryptToString share CreateCipher, which rebuilds the key and IV from its arguments
 * on every call, so data decrypts only when every argument matches the ones used to encrypt it.
 * Encrypt takes raw bytes while DecryptToString decodes the result as UTF-8, so text round-trips
 * only when it was encoded as UTF-8 first.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CydaNix.Security
{
    /// <summary>
    /// Rijndael (AES, CBC mode) encryption of passwords. The key is derived from the pass phrase and
    /// salt with the named hash and iteration count; with no hash named, PasswordDeriveBytes' own
    /// default hash is used. The 16-character initVector is the IV; keySize is in bits.
    /// </summary>
    public static class Cryosis
    {
        public static byte[] Encrypt(byte[] plain, string passPhrase, string salt, string hashAlgorithm,
                                     int iterations, string initVector, int keySize)
        {
            using (ICryptoTransform encryptor = CreateCipher(passPhrase, salt, hashAlgorithm, iterations, initVector, keySize, true))
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The inner using disposes the CryptoStream before ToArray runs, which writes the
                // final padded block; reading the memory stream earlier would lose that block.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    cryptoStream.Write(plain, 0, plain.Length);
                return memoryStream.ToArray();
            }
        }

        public static string DecryptToString(byte[] cipher, string passPhrase, string salt, string hashAlgorithm,
                                             int iterations, string initVector, int keySize)
        {
            using (ICryptoTransform decryptor = CreateCipher(passPhrase, salt, hashAlgorithm, iterations, initVector, keySize, false))
            using (CryptoStream cryptoStream = new CryptoStream(new MemoryStream(cipher), decryptor, CryptoStreamMode.Read))
            using (StreamReader reader = new StreamReader(cryptoStream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static ICryptoTransform CreateCipher(string passPhrase, string salt, string hashAlgorithm, int iterations,
                                                     string initVector, int keySize, bool encrypt)
        {
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes(salt));
            if (hashAlgorithm != null)
                password.HashName = hashAlgorithm;
            password.IterationCount = iterations;
            // keySize is in bits and GetBytes counts bytes, so 256 gives a 32-byte key and 128
            // gives 16.
            byte[] key = password.GetBytes(keySize / 8);
            // The IV must match Rijndael's default 128-bit block, so initVector needs 16 ASCII
            // characters to give 16 bytes.
            byte[] iv = Encoding.ASCII.GetBytes(initVector);

            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            return encrypt ? symmetricKey.CreateEncryptor(key, iv) : symmetricKey.CreateDecryptor(key, iv);
        }
    }
}
