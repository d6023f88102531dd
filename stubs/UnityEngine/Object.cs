// Stand-in for the Unity engine: the base of every engine object (identity, destruction, cloning).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Engine objects compare equal to null once destroyed, and Instantiate clones them by copying
	/// fields through reflection, pointing references inside a copied tree at the copies.
	/// </summary>
	public class Object
	{
		static int lastInstanceID;
		readonly int instanceID = ++lastInstanceID;
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get
			{
				return objectName;
			}
			set
			{
				objectName = value;
			}
		}

		public int GetInstanceID()
		{
			return instanceID;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return instanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				go.DestroyTree();
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					// Destroying a Transform does nothing and reports nothing in this stub, while
					// Unity logs an error for it.
					return;
				}
				c.DestroyComponent();
				return;
			}
			// The object counts as destroyed at once in this stub, whereas Unity's Destroy takes
			// effect only after the current frame's update.
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if ((object)go != null)
			{
				go.transform.Root.gameObject.keptOnLoad = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			if ((object)original == null || original.destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp != null)
			{
				go = comp.gameObject;
			}
			if ((object)go == null)
			{
				Object copy = original is Material ? new Material((Material)original) : (Object)Activator.CreateInstance(original.GetType(), true);
				if (!(original is Material))
				{
					CopyFields(original, copy, typeof(Object), null);
				}
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = go.CloneTree(null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, typeof(Component), map);
					((Component)pair.Value).AfterCopy();
				}
			}
			root.name = go.name + "(Clone)";
			root.transform.localPosition = go.transform.position;
			root.transform.localRotation = go.transform.rotation;
			root.AwakeTree();
			if ((object)comp != null)
			{
				return map[comp];
			}
			return root;
		}

		// Copies every instance field declared below stopAt, remapping references to objects of the copied tree.
		static void CopyFields(Object from, Object to, Type stopAt, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NotCopiedAttribute), false))
					{
						continue;
					}
					object value = f.GetValue(from);
					Object o = value as Object;
					Object mapped;
					if ((object)o != null && map != null && map.TryGetValue(o, out mapped))
					{
						value = mapped;
					}
					f.SetValue(to, value);
				}
			}
		}
	}

	// Marks engine bookkeeping fields that Instantiate must not copy.
	[AttributeUsage(AttributeTargets.Field)]
	internal sealed class NotCopiedAttribute : Attribute
	{
	}
}
