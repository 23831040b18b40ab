using K4os.Compression.LZ4;

/// <summary>
/// LZ4 compression of the save games; the compressed block carries its own original length
/// </summary>
public static class DataCompressor {
    public static byte[] LZ4Compress(byte[] _plain) {
        return LZ4Pickler.Pickle(_plain);
    }

    public static byte[] LZ4Decompress(byte[] _compressed) {
        return LZ4Pickler.Unpickle(_compressed);
    }
}
