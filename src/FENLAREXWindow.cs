/*
 * Windows share one static list used as a stack: Open shows a window and puts it on top, Close
 * removes and hides it, and the static queries drop destroyed windows before reading the top.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game's windows: an opened window goes on top of the others; closing takes it off.
/// </summary>
public class FENLAREXWindow : MonoBehaviour
{
	private static readonly List<FENLAREXWindow> openedWindows = new List<FENLAREXWindow>();

	public bool closeIfBackgroundIsClicked = true;

	public bool IsOpened { get; private set; }

	public RebornButton closeButton;

	protected virtual void Awake()
	{
		closeButton.OnClickEvent += _source => Close(true);
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	public virtual void Open()
	{
		gameObject.SetActive(true);
		// Removing first moves a reopened window to the top instead of listing it twice.
		openedWindows.Remove(this);
		openedWindows.Add(this);
		IsOpened = true;
	}

	public virtual void Close(bool _withAnimation = true)
	{
		openedWindows.Remove(this);
		IsOpened = false;
		gameObject.SetActive(false);
	}

	public static int GetOpenedWindows()
	{
		openedWindows.RemoveAll(_window => _window == null);
		return openedWindows.Count;
	}

	public static FENLAREXWindow GetCurrentOpenedWindow()
	{
		return GetOpenedWindows() > 0 ? openedWindows[openedWindows.Count - 1] : null;
	}

	public static void CloseAll()
	{
		while (GetOpenedWindows() > 0)
		{
			// Close takes the top window off the list, so each pass shrinks it and the loop ends.
			GetCurrentOpenedWindow().Close(false);
		}
	}
}
