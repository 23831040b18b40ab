// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): no server is reached. A sent
// request is done at once with a network error, as on a device without a connection.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; protected set; } = string.Empty;
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        /// <summary>
        /// Always false here; Unity sets it when the server replies with an error status.
        /// </summary>
        public bool isHttpError { get { return false; } }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        /// <summary>
        /// The header is dropped here; Unity sends it with the request.
        /// </summary>
        public void SetRequestHeader(string name, string value) { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            isDone = true;
            isNetworkError = true;
            error = "Cannot connect to destination host";
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}
