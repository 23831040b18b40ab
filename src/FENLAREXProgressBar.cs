using Reborn.TaskManaging;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar on a building that shows a task's progress.
/// </summary>
[RequireComponent(typeof(Slider))]
public class FENLAREXProgressBar : MonoBehaviour
{
	private Task<TaskTypes> task;

	public void InitBar(Building _building, Task<TaskTypes> _task)
	{
		task = _task;
		gameObject.SetActive(true);
	}

	private void Update()
	{
		if (task != null)
			GetComponent<Slider>().value = task.GetProgress();
	}
}
