using System;
using Newtonsoft.Json;

namespace Reborn.TaskManaging
{
	/// <summary>
	/// A timed task of the city, measured on the server's clock: it runs from its start for its
	/// length, on a target, started from a source (both entities, kept by id so a saved task finds
	/// them again after a new start).
	/// </summary>
	public class Task<T> where T : struct, IConvertible
	{
		public string id;
		public T type;
		public string sourceId;
		public string targetId;
		public DateTime startTime;
		public float length;
		public Status status = Status.ACTIVE;
		public bool persistent;
		public bool freeQuickComplete;
		public float hardCoinsPerMinute;

		[JsonIgnore]
		private AbstractEntity source;
		[JsonIgnore]
		private AbstractEntity target;

		public string GetId()
		{
			return id;
		}

		public AbstractEntity GetSource()
		{
			if (!source)
				source = AbstractEntity.Find(sourceId);
			return source;
		}

		public AbstractEntity GetTarget()
		{
			if (!target)
				target = AbstractEntity.Find(targetId);
			return target;
		}

		public void SetEntities(AbstractEntity _source, AbstractEntity _target)
		{
			source = _source;
			target = _target;
			sourceId = _source != null ? _source.GetId() : null;
			targetId = _target != null ? _target.GetId() : null;
		}

		public double GetSecondsLeft()
		{
			return Math.Max(0d, length - (TimeManager.Instance.GetServerTime() - startTime).TotalSeconds);
		}

		public float GetProgress()
		{
			if (length <= 0f)
				return 1f;
			return Math.Min(1f, (float)((TimeManager.Instance.GetServerTime() - startTime).TotalSeconds / length));
		}

		/// <summary>
		/// Moves the start so that the given share of the length has passed.
		/// </summary>
		public void SetProgress(float _progress)
		{
			startTime = TimeManager.Instance.GetServerTime().AddSeconds(-_progress * length);
		}

		public void ChangeLength(float _length)
		{
			length = _length;
		}

		public int GetQuickCompleteCost()
		{
			return freeQuickComplete ? 0 : TaskProperties<T>.GetQuickCompleteCost(GetSecondsLeft(), hardCoinsPerMinute);
		}

		/// <summary>
		/// Ends an active task. Finishing early charges its cost in hard coins first and is refused when
		/// they are missing. With _notify the task manager's listeners hear of it.
		/// </summary>
		public bool ChangeStatus(Status _status, bool _notify)
		{
			if (status != Status.ACTIVE)
				return false;
			if (_status == Status.QUICK_COMPLETED && GetQuickCompleteCost() > 0
				&& !FENLAREXResourcesManager.Instance.TrySubstract(new FENLAREXResourcesCollection(ResourceTypes.HARD_COIN, GetQuickCompleteCost())))
				return false;
			status = _status;
			TaskManager<T>.Instance.OnStatusChanged(this, _notify);
			return true;
		}

		/// <summary>
		/// The time left as the city shows it: hours and minutes, or minutes and seconds under an hour.
		/// </summary>
		public string GetAutoFormatedDate()
		{
			TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(GetSecondsLeft()));
			if (left.TotalHours >= 1d)
				return string.Format("{0}h {1:00}m", (int)left.TotalHours, left.Minutes);
			return string.Format("{0}m {1:00}s", left.Minutes, left.Seconds);
		}
	
		/// <summary>
		/// A time left as the offers' buttons show it: days and hours, hours and minutes, or minutes and
		/// seconds.
		/// </summary>
		public static string GetFormatedDate(float _seconds)
		{
			TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(_seconds));
			if (left.TotalDays >= 1d)
				return string.Format("{0}d {1:00}h", (int)left.TotalDays, left.Hours);
			if (left.TotalHours >= 1d)
				return string.Format("{0}h {1:00}m", (int)left.TotalHours, left.Minutes);
			return string.Format("{0}m {1:00}s", left.Minutes, left.Seconds);
		}

		/// <summary>
		/// A time left as a clock: hours, minutes and seconds.
		/// </summary>
		public static string GetSpecialFormatedTime(float _seconds)
		{
			TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(_seconds));
			return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
		}
}
}
