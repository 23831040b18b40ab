using System.Collections.Generic;
using Reborn.TaskManaging;

/// <summary>
/// The task manager's uploadable save (GameFSM.TaskSaveGame); OnlineTaskManagerDataConverter writes it
/// </summary>
public class OnlineTaskManagerData : OnlineResource {
    /// <summary>
    /// The city's timed tasks; the task manager works on this list.
    /// </summary>
    public List<Task<TaskTypes>> tasks = new List<Task<TaskTypes>>();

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
