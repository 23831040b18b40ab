/*
 * Saves and restores one object type T as JSON on local disk in plain, LZ4-compressed or
 * compressed-and-encrypted form, and converts byte payloads for online use. Save writes through
 * GameFSM to a GUID-suffixed file and then swaps it over the main file, moving the previous main
 * file into Backup/. Load reads the main file, falls back to the backup on any exception, and
 * caches the result in LoadedSaveGame; later Loads return that cache unless told to ignore it. The
 * binary formats store an Int32 length followed by the payload. All JSON goes through one set of
 * settings with the vector and custom converters.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Newtonsoft.Json;


/// <summary>
/// Saving Game helper class
/// – At any point you can use SaveGame.Save ("name", variable, mode); to save any variable
/// – At any point you can retrieve the variable by using SaveGame.Load("name", mode);
/// – At any point you can use SaveGame.Delete("name", plain) to clear a saved variable
///</summary>

public class SaveGame<T> where T : new() {
    /// <summary>
    /// File extensions for converted and plain save games
    /// </summary>
    public static readonly string SAVEGAME_COMPRESSED_EXTENSION = "enc";
    public static readonly string SAVEGAME_PLAIN_EXTENSION = "json";

    static string filePath = string.Empty;

    /// <summary>
    /// Static fields of a generic class exist separately for each T, so each type has its own
    /// cache.
    /// </summary>
    public static T LoadedSaveGame { get; private set; }

    /// <summary>
    /// Main Save function
    /// Just place this whereever you need and pass a string indentifying the saved variable, and the variable itself
    /// </summary>
    public static void Save(string _fileName, T _objectToSave, ConversionMode _writeMode) {
        if (_objectToSave == null) {
            //Trying to save null object
            _objectToSave = LoadedSaveGame;
        }

        if (_objectToSave == null) {
            //Trying to save empty object
            return;
        }

        // These are the GUID temp path, the fixed main path and the same name under Backup/. The
        // main file changes only through the final replace or move.
        string filePath = GetCompleteAndUniquePath(_fileName, _writeMode, true, false);
        string oldFilePath = GetCompleteAndUniquePath(_fileName, _writeMode, false, false);
        string filePathBackup = GetCompleteAndUniquePath(_fileName, _writeMode, false, true);
        if (GameFSM.Instance == null) {
            return;
        }
        // The object is serialized when this callback runs, so it reflects the object's state at
        // that moment.
        GameFSM.Instance.SaveGameAsync(_objectToSave.GetType(), () => {
            try {
                if (_writeMode == ConversionMode.Compressed) {
                    string text = Serialize(_objectToSave);
                    byte[] bytesToCompress = Encoding.UTF8.GetBytes(text);
                    bytesToCompress = DataCompressor.LZ4Compress(bytesToCompress);
                    using (BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Create))) {
                        // The four-byte length prefix tells the loaders how many payload bytes to
                        // read.
                        writer.Write(bytesToCompress.Length);
                        writer.Write(bytesToCompress, 0, bytesToCompress.Length);
                    }
                } else if (_writeMode == ConversionMode.CompressedAndEncrypted) {
                    var text = Serialize(_objectToSave);
                    byte[] bytesToCompress = Encoding.UTF8.GetBytes(text);
                    bytesToCompress = DataEncryptor.Plain2CryptedAndZipped(bytesToCompress);
                    using (BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Create))) {
                        writer.Write(bytesToCompress.Length);
                        writer.Write(bytesToCompress, 0, bytesToCompress.Length);
                    }
                } else {
                    using (StreamWriter file = new StreamWriter(filePath, false)) {
                        var text = Serialize(_objectToSave);
                        file.WriteLine(text);
                    }
                }

                //We just need to check at this point
                try {
                    // File.Replace puts the new content in place and moves the old main file to
                    // the backup path; on the first save the temp file is simply renamed.
                    if (File.Exists(filePath) && File.Exists(oldFilePath)) {
                        File.Replace(filePath, oldFilePath, filePathBackup);
                    } else {
                        File.Move(filePath, oldFilePath);
                    }
                } catch (Exception) {
                    //the original file wont be modified until this stage is reached: the new one is dropped below
                    throw;
                }

            } catch (Exception e) {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("ERROR SAVING FILE", e.ToString(), e.StackTrace);
                // On any failure the error is recorded, the leftover temp file is removed, and
                // nothing is rethrown to the caller.
                if (File.Exists(filePath)) {
                    File.Delete(filePath);
                }
            }

        });


    }

    /// <summary>
    /// Main Load function
    /// Loads the save game from the fileName, falling back to the backup file if loading fails
    /// </summary>
    public static T Load(string _fileName, ConversionMode fileMode, bool _ignoreAlreadyLoadedSaveGame = false) {
        // The cache wins by default, so disk is read only on the first Load or when forced.
        if (LoadedSaveGame != null && !_ignoreAlreadyLoadedSaveGame) {
            return LoadedSaveGame;
        }
        T saveGame = (typeof(T) != typeof(string) ? new T() : default(T));
        string filePath = GetCompleteAndUniquePath(_fileName, fileMode, false, false);
        string filePathBackup = GetCompleteAndUniquePath(_fileName, fileMode, false, true);

        FileInfo file = new FileInfo(filePath);
        FileInfo fileBackup = new FileInfo(filePathBackup);
        try {
            // Creating Backup/ here gives a later File.Replace an existing destination directory.
            if (!fileBackup.Exists && !fileBackup.Directory.Exists) {
                Directory.CreateDirectory(fileBackup.Directory.ToString());
            }

            // A missing main file returns a fresh new T() without trying the backup; only an
            // exception leads to the backup.
            if (!file.Exists) {
                if (!file.Directory.Exists) {
                    Directory.CreateDirectory(file.Directory.ToString());
                }
            } else {
                if (fileMode == ConversionMode.Plain) {
                    saveGame = PlainLoad(filePath);
                } else if (fileMode == ConversionMode.CompressedAndEncrypted) {
                    saveGame = CompressedAndEncryptedLoad(filePath);
                } else {
                    // Compressed and any other mode, None included, are read as LZ4.
                    saveGame = CompressedLoad(filePath);
                }
            }
        } catch (Exception e) {
            Fabric.Crashlytics.Crashlytics.RecordCustomException("ERROR LOADING FILE BEFORE TRIYING TO LOAD BACKUP", e.ToString(), e.StackTrace);
            try {
                if (fileMode == ConversionMode.Plain) {
                    saveGame = PlainLoad(filePathBackup);
                } else if (fileMode == ConversionMode.CompressedAndEncrypted) {
                    saveGame = CompressedAndEncryptedLoad(filePathBackup);
                } else {
                    saveGame = CompressedLoad(filePathBackup);
                }
            } catch (Exception e2) {
                // If the backup also fails, saveGame stays the fresh new T() and that is what gets
                // cached.
                Fabric.Crashlytics.Crashlytics.RecordCustomException("ERROR LOADING BACKUP FILE", e2.ToString(), e2.StackTrace);
            }
        }

        // Even a fresh default is cached, so later Loads return it without reading disk.
        LoadedSaveGame = saveGame;
        return saveGame;
    }

    public static T OverwriteData(T _newData) {
        // This replaces only the cache; a later Save with null writes this object.
        LoadedSaveGame = _newData;
        return _newData;
    }

    public static T CompressedAndEncryptedLoad(string path) {
        T s = (typeof(T) != typeof(string) ? new T() : default(T));
        //We follow the structure of:
        //int with the size of byte[] to read
        //byte[] with the rest of the file content

        using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open))) {
            int count = reader.ReadInt32();
            // ReadBytes returns fewer bytes than count if the file is short.
            byte[] decompressingBytes = reader.ReadBytes(count);

            try {
                byte[] objBytes = DataEncryptor.CryptedAndZipped2Plain(decompressingBytes);

                s = Deserialize(objBytes);
            } catch (Exception) {
                throw;
            }
        }
        return s;
    }

    public static T CompressedLoad(string path) {
        T s = (typeof(T) != typeof(string) ? new T() : default(T));
        //We follow the structure of:
        //int with the size of byte[] to read
        //byte[] with the rest of the file content
        using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open))) {
            try {
                int count = reader.ReadInt32();
                byte[] decompressingBytes = reader.ReadBytes(count);

                byte[] objBytes = DataCompressor.LZ4Decompress(decompressingBytes);

                s = Deserialize(objBytes);
            } catch (Exception) {
                throw;
            }
        }
        return s;
    }

    public static T PlainLoad(string path) {
        T s = (typeof(T) != typeof(string) ? new T() : default(T));
        using (StreamReader file = new StreamReader(path)) {
            var text = file.ReadToEnd();

            // An empty file yields the fresh new T() instead of being deserialized.
            if (text.Length > 0) {
                s = Deserialize(text);
            }
        }
        return s;
    }

    public static string GetCompleteAndUniquePath(string _fileName, ConversionMode fileMode, bool _randomId, bool _backup) {
        string basePath = string.Empty;
        basePath = string.Format("{0}{1}", Application.persistentDataPath, "/");
        if (_backup) {
            basePath += "Backup/";
        }
        string userSuffix = System.Environment.UserName;
        string extension = fileMode != ConversionMode.Plain ? SAVEGAME_COMPRESSED_EXTENSION : SAVEGAME_PLAIN_EXTENSION;
        string randomization = !_randomId ? string.Empty : "_" + Guid.NewGuid();

        // For example, name "GameData", user "u", compressed, no GUID and no backup give
        // "<persistentDataPath>/GameData_u.enc". Both non-plain modes share the "enc" extension.
        return string.Format("{0}{1}_{2}{3}.{4}", basePath, _fileName, userSuffix, randomization, extension);
    }

    public static void Delete(string _fileName, bool _plain) {
        if (!string.IsNullOrEmpty(_fileName)) {
            // Because both non-plain modes map to "enc", this path matches either of them; the
            // backup copy is left in place.
            string filePath = GetCompleteAndUniquePath(_fileName, _plain ? ConversionMode.Plain : ConversionMode.CompressedAndEncrypted, false, false);
            if (File.Exists(filePath)) {
                File.Delete(filePath);
            }
        }
    }

    //Serialization purpose methods
    private static JsonSerializerSettings GetSerializationSettings(TypeNameHandling _handling) {
        // New settings with the vector, task-data and encrypted-data converters are built on every
        // call.
        JsonSerializerSettings settings = new JsonSerializerSettings {
            TypeNameHandling = _handling
        };
        settings.Converters.Add(new Vector2Converter());
        settings.Converters.Add(new Vector3Converter());
        settings.Converters.Add(new Vector4Converter());
        settings.Converters.Add(new OnlineTaskManagerDataConverter());
        settings.Converters.Add(new Newtonsoft.Json.Converters.CryptedDataConverter());
        return settings;
    }

    public static string Serialize(T _object) {
        // Auto writes "$type" only where the runtime type differs from the declared type, and
        // Deserialize reads those hints back.
        return JsonConvert.SerializeObject(_object, Formatting.Indented, GetSerializationSettings(TypeNameHandling.Auto));
    }

    public static string Serialize(T _object, TypeNameHandling _typeHandling) {
        return JsonConvert.SerializeObject(_object, Formatting.Indented, GetSerializationSettings(_typeHandling));
    }

    public static T Deserialize(byte[] _object) {
        string text = Encoding.UTF8.GetString(_object);
        return JsonConvert.DeserializeObject<T>(text, GetSerializationSettings(TypeNameHandling.Auto));
    }

    public static T Deserialize(string _object) {
        return JsonConvert.DeserializeObject<T>(_object, GetSerializationSettings(TypeNameHandling.Auto));
    }

    public static T Deserialize(string _object, TypeNameHandling _typeHandling) {
        return JsonConvert.DeserializeObject<T>(_object, GetSerializationSettings(_typeHandling));
    }

    /// <summary>
    /// Tries the given mode first (None becomes GameFSM.Instance.writeMode), then every other enum
    /// value except None, and stops at the first that deserializes. If all of them throw, it
    /// records an error and returns default(T).
    /// </summary>
    public static T TryToDeserialize(byte[] _fileBytes, ConversionMode _conversionMode = ConversionMode.None) {
        T auxSavegame = default(T);
        byte[] bytes = null;
        bool trying = false;
        string message = string.Empty;
        if (_conversionMode == ConversionMode.None) {
            _conversionMode = GameFSM.Instance.writeMode;
        }

        try {
            bytes = DataEncryptor.ConvertToPlainTest(_fileBytes, _conversionMode);
            auxSavegame = Deserialize(bytes);
        } catch (Exception e) {
            message = string.Format("[WARNING] Fail to type {1} using Method: {2} Exception: {0}", e, typeof(T).ToString(), _conversionMode);
            trying = true;
        }

        if (trying) {
            Array modes = Enum.GetValues(typeof(ConversionMode));
            trying = false;
            foreach (var mode in modes) {
                ConversionMode converionMode = (ConversionMode)((int)mode);
                if (converionMode == ConversionMode.None || converionMode == _conversionMode) {
                    continue;
                }

                trying = false;
                try {
                    bytes = DataEncryptor.ConvertToPlainTest(_fileBytes, converionMode);
                    auxSavegame = Deserialize(bytes);
                } catch (Exception e) {
                    message = string.Format("[WARNING] Fail to deserialize: {0} Of Type {1} Using Method: {2}", e, typeof(T), converionMode);
                    trying = true;
                }
                if (!trying) {
                    break;
                }
            }

            if (trying) {
                message = string.Format("[ERROR] Error to deserialize type {0} Using Method: {1} after trying all conversion methods", typeof(T), _conversionMode);
                Fabric.Crashlytics.Crashlytics.RecordCustomException(message, "Deseralizing File", string.Empty);
            }
        }

        return auxSavegame;
    }

    /// <summary>
    /// JSON becomes UTF-8 bytes, then LZ4 or encrypt-and-zip according to the mode; Plain and None
    /// return the raw UTF-8. No length prefix is added, unlike the saved files.
    /// </summary>
    public static byte[] SerializedAndConvert(T _object, ConversionMode _conversionMode) {
        byte[] bytesToWrite = null;
        var text = Serialize(_object);

        bytesToWrite = Encoding.UTF8.GetBytes(text);
        if (_conversionMode == ConversionMode.Compressed) {
            bytesToWrite = DataCompressor.LZ4Compress(bytesToWrite);
        } else if (_conversionMode == ConversionMode.CompressedAndEncrypted) {
            bytesToWrite = DataEncryptor.Plain2CryptedAndZipped(bytesToWrite);
        }

        return bytesToWrite;
    }
}
