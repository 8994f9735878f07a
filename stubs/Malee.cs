// Stand-in for Malee's ReorderableList: a list that Unity serializes as {"array": [...]}, and its
// inspector attribute.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Malee
{
	[Serializable]
	public class ReorderableArray<T>
	{
		[SerializeField]
		protected List<T> array = new List<T>();

		public T this[int index] { get { return array[index]; } }
		public int Count { get { return array.Count; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ReorderableAttribute : Attribute { }
}
