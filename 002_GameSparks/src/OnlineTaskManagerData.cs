/// <summary>
/// The task manager's uploadable save (GameFSM.TaskSaveGame); OnlineTaskManagerDataConverter writes it
/// </summary>
public class OnlineTaskManagerData : OnlineResource {
    private string uploadId = string.Empty;
    private bool isModified;
    private string lastDeviceNameModifier = string.Empty;

    public string GetUploadId() {
        return uploadId;
    }

    public void SetUploadId(string _uploadId) {
        uploadId = _uploadId;
    }

    public bool IsModified() {
        return isModified;
    }

    public void SetIsModified(bool _bIsModified) {
        isModified = _bIsModified;
    }

    public string GetLastDeviceNameModifier() {
        return lastDeviceNameModifier;
    }

    public void SetLastDeviceNameModifier(string _deviceName) {
        lastDeviceNameModifier = _deviceName;
    }
}
