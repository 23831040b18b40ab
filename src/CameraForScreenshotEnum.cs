/// <summary>
/// The cameras that InGameScreenshot composes, one value per registered camera.
/// </summary>
public enum CameraForScreenshotEnum
{
    UICamera,
    ObjectRendererCamera,
    UIFrontCamera,
    ARCameraGameContent,
    ARCameraWorldContent,
}
