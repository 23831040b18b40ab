using System;
using System.Collections.Generic;
using UnityEngine;

namespace Reborn.TaskManaging
{
	/// <summary>
	/// Runs the city's timed tasks on the server's clock: a task whose time is up completes once its
	/// target is in the scene (a saved task waits for the city), and the listeners hear of tasks that
	/// complete or are cancelled.
	/// </summary>
	public class TaskManager<T> : MonoBehaviour where T : struct, IConvertible
	{
		public static TaskManager<T> Instance { get; private set; }

		public event Action<Task<T>> OnTaskComplete;
		public event Action<Task<T>> OnTaskCancel;

		private List<Task<T>> tasks = new List<Task<T>>();

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			if (Instance == this)
				Instance = null;
		}

		/// <summary>
		/// Takes the saved list of tasks, which the manager keeps up to date from then on.
		/// </summary>
		public void Initialize(List<Task<T>> _tasks)
		{
			tasks = _tasks;
		}

		private void Update()
		{
			foreach (Task<T> task in tasks.ToArray())
			{
				if (task.status == Status.ACTIVE && task.GetProgress() >= 1f && (task.targetId == null || task.GetTarget() != null))
					task.ChangeStatus(Status.COMPLETED, true);
			}
		}

		/// <summary>
		/// Starts a task, or answers null when the target already runs as many tasks as it allows.
		/// </summary>
		public Task<T> CreateTask(AbstractEntity _target, float _length, T _type, bool _persistent, TaskProperties<T> _properties, bool _freeQuickComplete, AbstractEntity _source)
		{
			if (_target != null && _target.GetMaxActivesTasks() > 0
				&& tasks.FindAll(_t => _t.status == Status.ACTIVE && _t.targetId == _target.GetId()).Count >= _target.GetMaxActivesTasks())
				return null;
			Task<T> task = new Task<T>
			{
				id = Guid.NewGuid().ToString("N"),
				type = _type,
				startTime = TimeManager.Instance.GetServerTime(),
				length = _length,
				persistent = _persistent,
				freeQuickComplete = _freeQuickComplete,
				hardCoinsPerMinute = _properties != null ? _properties.hardCoinsPerMinute : 0f,
			};
			task.SetEntities(_source, _target);
			tasks.Add(task);
			return task;
		}

		public Task<T> GetTask(string _id)
		{
			return tasks.Find(_t => _t.id == _id);
		}

		public List<Task<T>> GetActiveTasksFromSource(AbstractEntity _source, T _type)
		{
			return tasks.FindAll(_t => _t.status == Status.ACTIVE && _t.type.Equals(_type) && _t.GetSource() == _source);
		}

		public int CountActiveTasksFromSource(AbstractEntity _source, T _type)
		{
			return GetActiveTasksFromSource(_source, _type).Count;
		}

		public Task<T> GetFirstActiveTask(AbstractEntity _source, T _type)
		{
			List<Task<T>> active = GetActiveTasksFromSource(_source, _type);
			return active.Count > 0 ? active[0] : null;
		}

		public Task<T> GetFirstActiveTaskOnTarget(AbstractEntity _target)
		{
			return tasks.Find(_t => _t.status == Status.ACTIVE && _t.GetTarget() == _target);
		}

		/// <summary>
		/// A task that has ended leaves the list; quick-completed tasks count as completed.
		/// </summary>
		public void OnStatusChanged(Task<T> _task, bool _notify)
		{
			tasks.Remove(_task);
			GameFSM.TaskSaveGame.SetIsModified(true);
			if (!_notify)
				return;
			if (_task.status == Status.CANCELLED)
			{
				if (OnTaskCancel != null)
					OnTaskCancel(_task);
			}
			else if (OnTaskComplete != null)
			{
				OnTaskComplete(_task);
			}
		}
	}
}
