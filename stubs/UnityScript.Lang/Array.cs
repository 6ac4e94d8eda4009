// Stand-in for UnityScript's runtime array (UnityScript.Lang.Array): only what src calls.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		private readonly List<object> items = new List<object>();

		public Array(params object[] values)
		{
			if (values != null) items.AddRange(values);
		}

		public System.Array ToBuiltin(System.Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
			return result;
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}
	}
}
