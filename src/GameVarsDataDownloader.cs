/*
 * Turns JSON text into GameVarsData for the generic downloader: the default comes from the bundled
 * asset at the given index, and a downloaded file is parsed and stored in cachedVersion at that
 * index before being returned.
 */
using UnityEngine;
using Newtonsoft.Json;

public class GameVarsDataDownloader : FileDownloader<GameVarsData, FileBundle> {
    public override string FileExtension {
        get {
            return "json";
        }
        set {
            base.FileExtension = value;
        }
    }

    public override GameVarsData GetDefaultFile(int _index) {
        JsonSerializerSettings settings = new JsonSerializerSettings() {
            TypeNameHandling = TypeNameHandling.Auto
        };
        // The bundled default is parsed with automatic type-name handling, so "$type" hints in the
        // asset are read.
        return JsonConvert.DeserializeObject<GameVarsData>(fileBundles[_index].defaultFile.text, settings);
    }

    public override GameVarsData CallbackProcessing(FileData _fileData, int _index) {
        GameVarsData data = JsonConvert.DeserializeObject<GameVarsData>(_fileData.text);
        cachedVersion[_index] = data;
        return data;
    }
}
