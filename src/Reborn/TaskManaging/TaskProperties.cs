using System;
using UnityEngine;

namespace Reborn.TaskManaging
{
	/// <summary>
	/// The tuning of a kind of task: what finishing it early costs in hard coins.
	/// </summary>
	public class TaskProperties<T> : ScriptableObject where T : struct, IConvertible
	{
		public float hardCoinsPerMinute;

		/// <summary>
		/// Hard coins to finish a task with this much time left; a started minute counts whole.
		/// </summary>
		public static int GetQuickCompleteCost(double _secondsLeft, float _hardCoinsPerMinute)
		{
			return Mathf.CeilToInt((float)Math.Ceiling(_secondsLeft / 60d) * _hardCoinsPerMinute);
		}
	}
}
