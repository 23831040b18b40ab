using UnityEngine;

public interface OnlineResource
{
	
	//Upload ID related squad
	
	string	GetUploadId();
	void	SetUploadId(string uploadId);

	//Modified squad
	
	bool	IsModified();
	/// <summary>
	/// True while the item holds changes that are not yet saved.
	/// </summary>
	void	SetIsModified(bool _bIsModified);
	
	//Device name modifier squad
	string GetLastDeviceNameModifier();
	void SetLastDeviceNameModifier(string deviceName);
}
