/*
 * Captures the screen to a PNG file. It renders the registered cameras one after another into a
 * temporary texture, blits each into a final texture, then reads that texture back and writes it
 * to disk. A static Instance is set in Awake, and cameras come from the inspector or from
 * RegisterCamera. The component is enabled only while a capture coroutine runs. The file appears
 * on disk only near the end, which callers can poll for.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGameScreenshot : MonoBehaviour {
    [SerializeField]
    private Camera m_uiCamera;
    [SerializeField]
    private Camera m_objectRendererCamera;
    [SerializeField]
    private Camera m_frontUiCamera;

    [SerializeField]
    private Camera m_arCameraGameContent;
    [SerializeField]
    private Camera m_arCameraWorldContent;

    [SerializeField]
    private Material m_composeScreenshotMaterial;

    private string m_path;

    // Singleton instance
    public static InGameScreenshot Instance { get; private set; }

    void Awake() {
        Instance = this;
        enabled = false;
    }

    void OnDestroy() {
        Instance = null;
    }

    public void TakeScreenshot(string path, bool arMode) {
        StartCoroutine(DelayedTakeScreenshot(path, arMode));
    }

    private IEnumerator DelayedTakeScreenshot(string path, bool arMode) {
        m_path = path;
        enabled = true;

        // Both render textures match the current screen size and have a 24-bit depth buffer, so
        // each camera's output maps pixel for pixel onto the final image.
        int resWidthN = Screen.width;
        int resHeightN = Screen.height;
        RenderTexture tempRenderTexture = new RenderTexture(resWidthN, resHeightN, 24);
        tempRenderTexture.useMipMap = false;

        RenderTexture finalRenderTexture = new RenderTexture(resWidthN, resHeightN, 24);
        finalRenderTexture.useMipMap = false;

        // Non-AR mode layers the UI, object renderer and front UI cameras in that order. AR mode
        // layers world content, then game content. Each render is followed by a wait for the end
        // of the frame.
        if (!arMode) {
            CopyRender(m_uiCamera, CameraForScreenshotEnum.UICamera, tempRenderTexture, finalRenderTexture);
            yield return new WaitForEndOfFrame();

            CopyRender(m_objectRendererCamera, CameraForScreenshotEnum.ObjectRendererCamera, tempRenderTexture, finalRenderTexture);
            yield return new WaitForEndOfFrame();

            CopyRender(m_frontUiCamera, CameraForScreenshotEnum.UIFrontCamera, tempRenderTexture, finalRenderTexture);
            yield return new WaitForEndOfFrame();
        } else {
            CopyRender(m_arCameraWorldContent, CameraForScreenshotEnum.ARCameraWorldContent, tempRenderTexture, finalRenderTexture);
            yield return new WaitForEndOfFrame();

            CopyRender(m_arCameraGameContent, CameraForScreenshotEnum.ARCameraGameContent, tempRenderTexture, finalRenderTexture);
        }
        yield return new WaitForEndOfFrame();

        // ReadPixels copies from the active render texture, so the final texture must be active
        // here. RGB24 drops the alpha channel.
        RenderTexture.active = finalRenderTexture;
        Texture2D screenShot = new Texture2D(resWidthN, resHeightN, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, resWidthN, resHeightN), 0, 0);
        screenShot.Apply();

        // reset the active texture to nothing
        RenderTexture.active = null;

        yield return new WaitForEndOfFrame();

        var fileInfo = new System.IO.FileInfo(path);
        // The parent directory is created only when neither the file nor its directory exists.
        if (!fileInfo.Exists && !fileInfo.Directory.Exists) {
            System.IO.Directory.CreateDirectory(fileInfo.Directory.ToString());
        }

        //save screenshot as PNG
        byte[] bytes = screenShot.EncodeToPNG();
        System.IO.File.WriteAllBytes(path, bytes);

        yield return new WaitForEndOfFrame();

        // The render textures and the read-back texture are released and destroyed only after the
        // file has been written.
        tempRenderTexture.Release();
        Destroy(tempRenderTexture);
        finalRenderTexture.Release();
        Destroy(finalRenderTexture);
        Destroy(screenShot);

        enabled = false;
    }

    private void CopyRender(Camera myCamera, CameraForScreenshotEnum cameraType, RenderTexture tempRenderTexture, RenderTexture finalRenderTexture) {
        // A camera that is unassigned or destroyed is skipped, so the final texture keeps what
        // earlier blits left. Without the composition material, Graphics.Blit copies the temporary
        // texture straight into the final one and replaces its contents.
        if (myCamera) {
            myCamera.targetTexture = tempRenderTexture;
            myCamera.Render();
            myCamera.targetTexture = null;

            if (m_composeScreenshotMaterial) {
                Graphics.Blit(tempRenderTexture, finalRenderTexture, m_composeScreenshotMaterial);
            } else {
                Graphics.Blit(tempRenderTexture, finalRenderTexture);
            }
        }
    }

    public void RegisterCamera(Camera myCamera, CameraForScreenshotEnum cameraForScreenshot) {

        switch (cameraForScreenshot) {
            case CameraForScreenshotEnum.UICamera:
                m_uiCamera = myCamera;
                break;
            case CameraForScreenshotEnum.ObjectRendererCamera:
                m_objectRendererCamera = myCamera;
                break;
            case CameraForScreenshotEnum.UIFrontCamera:
                m_frontUiCamera = myCamera;
                break;
            case CameraForScreenshotEnum.ARCameraGameContent:
                m_arCameraGameContent = myCamera;
                break;
            case CameraForScreenshotEnum.ARCameraWorldContent:
                m_arCameraWorldContent = myCamera;
                break;
        }
    }
}
