/// <summary>
/// How a save game is turned into bytes: None lets the caller pick GameFSM's write mode
/// </summary>
public enum ConversionMode {
    None,
    Plain,
    Compressed,
    CompressedAndEncrypted
}
