// Stand-in for the Unity engine: components (Component, Behaviour, MonoBehaviour) and the RequireComponent attribute.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool started;
		internal bool dying;

		public GameObject gameObject
		{
			get
			{
				return go;
			}
		}

		public Transform transform
		{
			get
			{
				return (object)go == null ? null : go.transform;
			}
		}

		public override string name
		{
			get
			{
				return (object)go == null ? base.name : go.name;
			}
			set
			{
				if ((object)go == null)
				{
					base.name = value;
				}
				else
				{
					go.name = value;
				}
			}
		}

		public Renderer renderer
		{
			get
			{
				return GetComponent<Renderer>();
			}
		}

		public GUIText guiText
		{
			get
			{
				return GetComponent<GUIText>();
			}
		}

		public GUITexture guiTexture
		{
			get
			{
				return GetComponent<GUITexture>();
			}
		}

		public NetworkView networkView
		{
			get
			{
				return GetComponent<NetworkView>();
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (object)go == null ? null : go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (object)go == null ? null : go.GetComponentInChildren<T>();
		}

		// Engine hooks: after being put on an object, after Instantiate copied the fields, after removal.
		internal virtual void OnAttached()
		{
		}

		internal virtual void AfterCopy()
		{
		}

		internal virtual void OnRemoved()
		{
		}

		internal void Wake()
		{
			if (awoken || destroyed)
			{
				return;
			}
			awoken = true;
			if (this is MonoBehaviour)
			{
				Messages.Send(this, "Awake");
			}
		}

		internal void DestroyComponent()
		{
			if (dying || destroyed)
			{
				return;
			}
			dying = true;
			if (awoken && this is MonoBehaviour)
			{
				Messages.Send(this, "OnDestroy");
			}
			if ((object)go != null)
			{
				go.components.Remove(this);
			}
			destroyed = true;
			OnRemoved();
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get
			{
				return enabledValue;
			}
			set
			{
				// Only the flag is stored in this stub; Unity also calls OnEnable or OnDisable on
				// the script when the value changes while its object is active.
				enabledValue = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}
}
