/*
 * Popup that offers a set of skills as cards cloned from a template. Clicking a card passes its
 * skill and the level given to Open to the callback, plays a sound and then closes the view. Close
 * destroys the cards and raises OnClose. The title depends on the type of the first skill, so Open
 * needs at least one skill or indexing _skills[0] throws.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SkillSelectionView : MonoBehaviour
{
	public delegate void closeDelegate();
	public event closeDelegate OnClose;

	public SkillInfo originalSkillInfo;
	public AudioClip skillSelectedSound;
	private List<SkillInfo> skillInfoCopies = new List<SkillInfo>();
	public CustomLocalization title;
	private int skillLevel;

	public bool IsOpen { get; private set; }

	public void Open(FighterData _fighter, int _skilllLevel, Action<SkillScriptableObject,int> _selectCallback, params SkillScriptableObject[] _skills)
	{
		gameObject.SetActive(true);
		IsOpen = true;
		skillLevel = _skilllLevel;
		
		originalSkillInfo.gameObject.SetActive( true );
		foreach (SkillScriptableObject skill in _skills)
		{
			SkillInfo newCopy = GameObject.Instantiate( originalSkillInfo );
			newCopy.transform.SetParent( originalSkillInfo.transform.parent, false );
			newCopy.Initialize( skill , _skilllLevel);
			var auxSkillVar = skill;
			newCopy.selectButton.OnClickEvent += (GameObject _button) => {
				// skillLevel is read when the click happens, so it holds the level from the latest
				// Open.
				_selectCallback( auxSkillVar,skillLevel );
				StartCoroutine(SkillSelectedAnimation(newCopy));
				SoundManager.Instance.Play2DSound(skillSelectedSound, SoundManager.SoundMangerAudiomixers.FX);
			};
			skillInfoCopies.Add(newCopy);
		}

		if (_skills[0] as ActiveSkillSO != null) 
		{
			title.SetKey("_SELECT_SKILL_ACTIVE");
		}else {
			title.SetKey("_SELECT_SKILL_PASSIVE");
		}
		
		originalSkillInfo.gameObject.SetActive( false );
	}

	IEnumerator SkillSelectedAnimation(SkillInfo _skillInfo)
	{
		// Yielding here delays Close until a later frame, after the click handler has returned.
		yield return new WaitForSeconds(0f);

		Close();
	}
	/// <summary>
	/// Closes the view 
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
		IsOpen = false;
		foreach (SkillInfo skillInfo in skillInfoCopies)
		{
			GameObject.Destroy( skillInfo.gameObject );
		}
		skillInfoCopies.Clear();
		
		if( OnClose != null )
        {
			OnClose();
		}
	}
}
