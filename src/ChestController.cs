using System;
using UnityEngine;

/// <summary>
/// A chest in the city: clicking it tells its owner, which may open it; opening plays its animation
/// and then tells the owner that it is open. A muted chest plays no sound.
/// </summary>
public class ChestController : MonoBehaviour
{
	public const string CLOSED_STATE = "Closed";
	public const string OPEN_STATE = "Open";

	public event Action<ChestController> OnChestCkicled;
	public event Action<ChestController> OnChestOpened;

	[SerializeField]
	private Animator m_animator;

	[SerializeField]
	private AudioSource m_openSound;

	public Animator Animator { get { return m_animator; } }

	public bool IsOpened { get; private set; }

	public bool IsMuted { get; private set; }

	public void SetChestOnMute(bool _mute)
	{
		IsMuted = _mute;
	}

	/// <summary>
	/// Shuts the chest.
	/// </summary>
	public void ResetChest()
	{
		IsOpened = false;
		m_animator.Play(CLOSED_STATE);
	}

	public void Open()
	{
		if (IsOpened)
		{
			return;
		}
		IsOpened = true;
		m_animator.Play(OPEN_STATE);
		if (!IsMuted)
		{
			m_openSound.Play();
		}
		if (OnChestOpened != null)
		{
			OnChestOpened(this);
		}
	}

	/// <summary>
	/// Unity's message for a click on the chest's collider.
	/// </summary>
	private void OnMouseUpAsButton()
	{
		if (OnChestCkicled != null)
		{
			OnChestCkicled(this);
		}
	}
}
