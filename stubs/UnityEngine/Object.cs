// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine): base of scene objects.
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Only a GameObject can be copied here and any other object fails the cast, unlike Unity,
		/// which also clones components.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject copy = Clone((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.SetActive(((GameObject)original).activeSelf);
			return copy;
		}

		static GameObject Clone(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.active = false;
			copy.tag = original.tag;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform)
			{
				GameObject childCopy = Clone(child.gameObject);
				childCopy.active = child.gameObject.activeSelf;
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}

		/// <summary>
		/// Marks the object destroyed at once, whereas Unity destroys it after the current frame's
		/// update.
		/// </summary>
		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				go.transform.parent = null;
				foreach (Transform child in go.transform) Destroy(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
			}
		}
	}
}
