using System.Collections;
using UnityEngine;

/// <summary>
/// The AR photo scene: the fighter takes the poses named here, and a picture of the AR view is
/// shared; touch comes back once the picture is taken.
/// </summary>
public class ARFighterCustomSceneOperations : ARCustomSceneOperations
{
	public const string SHARE_TEXT_KEY = "_AR_SHARE_TEXT";

	public string[] posesNames;
	public Animator fighterAnimator;
	public NativeShare nativeShare;

	public void SetPose(int _index)
	{
		fighterAnimator.Play(posesNames[_index]);
	}

	public void ShareImage()
	{
		nativeShare.ShareScreenshotWithText(RebornLocalization.Get(SHARE_TEXT_KEY), true);
		StartCoroutine(RestoreTouchWhenCaptured());
	}

	private IEnumerator RestoreTouchWhenCaptured()
	{
		yield return new WaitUntil(() => !InGameScreenshot.Instance.enabled);
		ArFsm.arController.ToggleTouch(true);
	}
}
