using System;
using GameSparks.Api.Requests;
using UnityEngine;

/// <summary>
/// Keeps a set of data files up to date from the server: each file reads as its default until its
/// download has come, then as the downloaded version.
/// </summary>
public abstract class FileDownloader<T, B> : MonoBehaviour where T : class where B : FileBundle
{
    public B[] fileBundles;

    protected T[] cachedVersion;

    public virtual string FileExtension { get; set; }

    public abstract T GetDefaultFile(int _index);

    public abstract T CallbackProcessing(FileData _fileData, int _index);

    public T GetFile(int _index)
    {
        if (cachedVersion == null || cachedVersion[_index] == null)
        {
            return GetDefaultFile(_index);
        }
        return cachedVersion[_index];
    }

    /// <summary>
    /// Asks the server for each file (name.extension); a file that comes is processed and kept, one
    /// that does not keeps its earlier version.
    /// </summary>
    public void Download(Action<int, bool> _callback)
    {
        if (cachedVersion == null)
        {
            cachedVersion = new T[fileBundles.Length];
        }
        for (int i = 0; i < fileBundles.Length; i++)
        {
            int index = i;
            LogEventRequest request = new LogEventRequest();
            request.SetEventKey("DOWNLOAD_FILE");
            request.SetEventAttribute("fileName", fileBundles[i].fileName + "." + FileExtension);
            request.Send(_response =>
            {
                string text = !_response.HasErrors && _response.ScriptData != null ? _response.ScriptData.GetString("text") : null;
                if (text != null)
                {
                    CallbackProcessing(new FileData(text), index);
                }
                if (_callback != null)
                {
                    _callback(index, text != null);
                }
            });
        }
    }
}
