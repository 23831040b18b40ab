using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The save games' encrypted format: the LZ4 block of the plain bytes, AES encrypted,
/// laid out as [16 bytes IV][cipher]
/// </summary>
public static class DataEncryptor {
    static readonly byte[] KEY = SHA256.HashData(Encoding.UTF8.GetBytes("SaveGame.DataEncryptor"));

    public static byte[] Plain2CryptedAndZipped(byte[] _plain) {
        byte[] zipped = DataCompressor.LZ4Compress(_plain);
        using (Aes aes = Aes.Create()) {
            aes.Key = KEY;
            aes.GenerateIV();
            byte[] crypted = aes.EncryptCbc(zipped, aes.IV);
            byte[] result = new byte[aes.IV.Length + crypted.Length];
            Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
            Buffer.BlockCopy(crypted, 0, result, aes.IV.Length, crypted.Length);
            return result;
        }
    }

    public static byte[] CryptedAndZipped2Plain(byte[] _crypted) {
        using (Aes aes = Aes.Create()) {
            aes.Key = KEY;
            byte[] iv = new byte[16];
            Buffer.BlockCopy(_crypted, 0, iv, 0, iv.Length);
            byte[] zipped = aes.DecryptCbc(new ReadOnlySpan<byte>(_crypted, iv.Length, _crypted.Length - iv.Length), iv);
            return DataCompressor.LZ4Decompress(zipped);
        }
    }

    /// <summary>
    /// Turns bytes written in the given mode back into the plain (UTF-8 JSON) bytes; throws when they are not of that mode
    /// </summary>
    public static byte[] ConvertToPlainTest(byte[] _bytes, ConversionMode _mode) {
        if (_mode == ConversionMode.Compressed) {
            return DataCompressor.LZ4Decompress(_bytes);
        } else if (_mode == ConversionMode.CompressedAndEncrypted) {
            return CryptedAndZipped2Plain(_bytes);
        }
        return _bytes;
    }
}
