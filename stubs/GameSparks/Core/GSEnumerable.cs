// Stands in for the backend SDK's GSEnumerable: a typed view over a list of GSData.
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameSparks.Core
{
	public class GSEnumerable<T> : IEnumerable<T>
	{
		private readonly IList<GSData> list;
		private readonly Func<GSData, T> create;

		public GSEnumerable(IList<GSData> list, Func<GSData, T> create)
		{
			this.list = list ?? new List<GSData>();
			this.create = create;
		}

		public IEnumerator<T> GetEnumerator()
		{
			foreach (GSData data in list) { yield return create(data); }
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
