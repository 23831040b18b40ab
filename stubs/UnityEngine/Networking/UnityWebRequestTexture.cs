// Stand-in for UnityEngine.Networking.UnityWebRequestTexture and DownloadHandlerTexture (Unity engine):
// an image request to a server; as no server is reached, no texture comes.
namespace UnityEngine.Networking
{
    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; internal set; }

        public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerTexture() };
        }
    }
}
