/*
 * Encrypts and decrypts strings with a pass phrase and returns Base64 text. Encrypt derives a
 * 32-byte key from the pass phrase and a fresh random salt. It then encrypts the UTF-8 bytes with
 * Rijndael (256-bit blocks, CBC, PKCS7) and puts the salt and IV in front of the ciphertext.
 * Decrypt splits that same layout apart, derives the key again from the stored salt and reverses
 * the steps.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System;

public static class Crypto
{
    /// <summary>
    /// In bits. Divided by 8 it gives the 32-byte key length and the width of the salt and IV
    /// fields that Decrypt slices, which must match the 32 bytes produced below.
    /// </summary>
    private static readonly int KEYSIZE = 256;

    static private byte[] Generate256BitsOfRandomEntropy()
    {
        var randomBytes = new byte[32];
        using (var rngCsp = new RNGCryptoServiceProvider())
        {
            rngCsp.GetBytes(randomBytes);
        }
        return randomBytes;
    }

    public static string Encrypt(string plainText, string passPhrase)
    {
        var salt = Generate256BitsOfRandomEntropy();
        var iv = Generate256BitsOfRandomEntropy();

        var plainTextBytes = Encoding.UTF8.GetBytes(plainText);

        // The same pass phrase and salt always give the same key, which is why the salt travels
        // inside the output.
        var keyBytes = new Rfc2898DeriveBytes(passPhrase, salt).GetBytes(KEYSIZE / 8);

        using (var symmetricKey = new RijndaelManaged())
        {
            // A 256-bit block needs a 32-byte IV, which is what the random generator supplies.
            symmetricKey.BlockSize = 256;
            symmetricKey.Mode = CipherMode.CBC;
            symmetricKey.Padding = PaddingMode.PKCS7;

            using (var encryptor = symmetricKey.CreateEncryptor(keyBytes, iv))
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                        // Writes the padded last block; without it the final bytes would be
                        // missing from memoryStream.ToArray below.
                        cryptoStream.FlushFinalBlock();

                        // The layout is salt (32) + IV (32) + ciphertext. Example: 5 plaintext
                        // bytes pad to one 32-byte block, giving 96 bytes and 128 Base64
                        // characters.
                        var cipherTextBytes = salt.Concat(iv).ToArray().Concat(memoryStream.ToArray()).ToArray();

                        memoryStream.Close();
                        cryptoStream.Close();

                        return Convert.ToBase64String(cipherTextBytes);
                    }
                }
            }
        }
    }

    public static string Decrypt(string cipherText, string passPhrase)
    {
        var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);

        // Offsets 0, 32 and 64 mirror the layout built in Encrypt.
        var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(KEYSIZE / 8).ToArray();
        var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(KEYSIZE / 8).Take(KEYSIZE / 8).ToArray();
        var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip((KEYSIZE / 8) * 2).Take(cipherTextBytesWithSaltAndIv.Length - ((KEYSIZE / 8) * 2)).ToArray();

        var keyBytes = new Rfc2898DeriveBytes(passPhrase, saltStringBytes).GetBytes(KEYSIZE / 8);

        using (var symmetricKey = new RijndaelManaged())
        {
            symmetricKey.BlockSize = 256;
            symmetricKey.Mode = CipherMode.CBC;
            symmetricKey.Padding = PaddingMode.PKCS7;

            using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes))
            {
                using (var memoryStream = new MemoryStream(cipherTextBytes))
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        // Padding makes the ciphertext longer than the plaintext, so this buffer
                        // is large enough; only decryptedByteCount bytes become text.
                        var plainTextBytes = new byte[cipherTextBytes.Length];
                        var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                        memoryStream.Close();
                        cryptoStream.Close();

                        return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                    }
                }
            }
        }
    }
}
