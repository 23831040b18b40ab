using System;

/// <summary>
/// The season event's spin minigame. Finishing it tells the event's screen, and closes the window
/// when asked.
/// </summary>
public class SeasonEventSpinWindow : FENLAREXWindow
{
	public event Action OnMinigameFinished;

	public void FinishMinigame(bool _close)
	{
		if (OnMinigameFinished != null)
		{
			OnMinigameFinished();
		}
		if (_close)
		{
			Close(false);
		}
	}
}
