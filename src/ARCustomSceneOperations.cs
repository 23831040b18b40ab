using UnityEngine;

/// <summary>
/// What one AR scene does beside the AR state machine on its object.
/// </summary>
public abstract class ARCustomSceneOperations : MonoBehaviour
{
	public ArFsm ArFsm { get; private set; }

	protected virtual void Awake()
	{
		ArFsm = GetComponent<ArFsm>();
	}
}
