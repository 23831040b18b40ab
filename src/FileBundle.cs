using System;
using UnityEngine;

/// <summary>
/// A file that a downloader keeps up to date: its name on the server and the default that ships
/// with the game.
/// </summary>
[Serializable]
public class FileBundle
{
    public string fileName;
    public TextAsset defaultFile;
}
