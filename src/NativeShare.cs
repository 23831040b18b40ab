/*
 * Shares a fresh screenshot on Android. It deletes any previous file, asks InGameScreenshot to
 * write a new one into the persistent data folder, and polls until the file exists. It then sends
 * an ACTION_SEND intent with the given text and the image attached through a FileProvider URI.
 */
using System.Collections;
using UnityEngine;

public class NativeShare : MonoBehaviour {

    public string ScreenshotName = "gladiatorheroesscreenshot.png";

    //Share current screenshot
    public void ShareScreenshotWithText(string text, bool arMode) {
        var ssPath = GetSaveFolderRoot() + ScreenshotName;
        // The old file is removed first so that delayedShare waits for the new capture instead of
        // finding the stale one.
        if (System.IO.File.Exists(ssPath)) {
            System.IO.File.Delete(ssPath);
        }
        InGameScreenshot.Instance.TakeScreenshot(ssPath, arMode);
        StartCoroutine(delayedShare(ssPath, text));
    }

    private IEnumerator delayedShare(string screenShotPath, string text) {
        // Checks every 0.05 s with no time limit, then waits one more interval before sharing.
        while (!System.IO.File.Exists(screenShotPath)) {
            yield return new WaitForSeconds(.05f);
        }
        yield return new WaitForSeconds(.05f);
        Share(text, screenShotPath, string.Empty, string.Empty);
    }

    //Share method
    public void Share(string shareText, string imagePath, string url, string subject = "") {
        // An empty url makes ShareAndroid attach the image file rather than a URL stream.
        var imagePaths = new[] { imagePath };
        ShareAndroid(shareText, imagePaths, url, subject, "image/png");
    }

    //Android share logic
    public static void ShareAndroid(string body, string[] filePaths = null, string url = null, string subject = "", string mimeType = "text/html", bool chooser = false, string chooserText = "Select sharing app") {
        using (var unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
        using (var intentClass = new AndroidJavaClass("android.content.Intent"))
        using (var intentObject = new AndroidJavaObject("android.content.Intent")) {
            // Each intent setter returns the intent, and each empty using disposes that returned
            // Java reference at once.
            using (intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"))) { }
            using (intentObject.Call<AndroidJavaObject>("setType", mimeType)) { }
            using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject)) { }
            using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body)) { }

            // A non-empty url takes priority and is parsed as the stream. Otherwise only the first
            // file path is attached.
            if (!string.IsNullOrEmpty(url)) {
                using (var uriClass = new AndroidJavaClass("android.net.Uri"))
                using (var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", url))
                using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject)) { }
            } else if (filePaths != null)
                using (var fileProviderClass = new AndroidJavaClass("android.support.v4.content.FileProvider"))
                using (var appContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                using (var uriClass = new AndroidJavaClass("android.net.Uri"))
                using (var uriArray = new AndroidJavaObject("java.util.ArrayList")) {
                    string packageName = appContext.Call<string>("getPackageName");
                    // The FileProvider authority is the package name plus ".provider", so the
                    // Android manifest must declare a provider with that authority.
                    string authority = packageName + ".provider";

                    AndroidJavaObject imageFileJavaObject = new AndroidJavaObject("java.io.File", filePaths[0]);
                    AndroidJavaObject imageURI = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", appContext, authority, imageFileJavaObject);

                    // The read-URI grant lets the receiving app open the content URI.
                    int FLAG_GRANT_READ_URI_PERMISSION = intentObject.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
                    intentObject.Call<AndroidJavaObject>("addFlags", FLAG_GRANT_READ_URI_PERMISSION);

                    using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), imageURI)) { }
                }

            // With chooser set, the system app chooser titled chooserText is shown. Otherwise the
            // intent is started directly.
            if (chooser) {
                var chooserIntent = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, chooserText);

                currentActivity.Call("startActivity", chooserIntent);
            } else
                currentActivity.Call("startActivity", intentObject);
        }
    }

    //Get screenshot save folder path
    public string GetSaveFolderRoot() {
        string folderPath = string.Empty;
        // The persistent data path plus a trailing slash, so a file name can be appended directly.
        folderPath = string.Format("{0}{1}", Application.persistentDataPath, @"/");

        return folderPath;
    }
}
