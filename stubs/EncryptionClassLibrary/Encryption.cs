// Stand-in for the outside EncryptionClassLibrary, which no package registry serves: only the
// members that LORVARA.RPU.Client calls, doing real Rijndael through System.Security.Cryptography.
using System;
using System.Security.Cryptography;
using System.Text;

namespace EncryptionClassLibrary.Encryption
{
    /// <summary>
    /// Bytes to encrypt or decrypt, made from a text or from raw bytes
    /// </summary>
    public class Data
    {
        internal byte[] Bytes;

        public Data(string text)
        {
            Bytes = Encoding.UTF8.GetBytes(text);
        }

        public Data(byte[] bytes)
        {
            Bytes = bytes;
        }

        public string ToBase64()
        {
            return Convert.ToBase64String(Bytes);
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(Bytes);
        }
    }

    /// <summary>
    /// Symmetric encryption with a key fitted to the algorithm's legal key sizes
    /// </summary>
    public class Symmetric
    {
        public enum Provider
        {
            Rijndael
        }

        private readonly SymmetricAlgorithm algorithm;

        public Symmetric(Provider provider, bool useDefaultInitializationVector)
        {
            algorithm = new RijndaelManaged();
            if (useDefaultInitializationVector)
            {
                algorithm.IV = new byte[algorithm.BlockSize / 8];
            }
        }

        public Data Encrypt(Data data, Data key)
        {
            using (ICryptoTransform transform = algorithm.CreateEncryptor(FitKey(key.Bytes), algorithm.IV))
            {
                return new Data(transform.TransformFinalBlock(data.Bytes, 0, data.Bytes.Length));
            }
        }

        public Data Decrypt(Data data, Data key)
        {
            using (ICryptoTransform transform = algorithm.CreateDecryptor(FitKey(key.Bytes), algorithm.IV))
            {
                return new Data(transform.TransformFinalBlock(data.Bytes, 0, data.Bytes.Length));
            }
        }

        // Pads the key with zeros to the smallest legal size that holds it, or cuts it to the largest.
        private byte[] FitKey(byte[] key)
        {
            KeySizes sizes = algorithm.LegalKeySizes[0];
            int bits = sizes.MinSize;
            while (bits < key.Length * 8 && bits < sizes.MaxSize)
            {
                bits += sizes.SkipSize;
            }
            int size = bits / 8;
            byte[] fitted = new byte[size];
            Array.Copy(key, fitted, Math.Min(key.Length, size));
            return fitted;
        }
    }
}
