// Stand-in for the Unity engine: game objects, their components, activity, lookup and primitives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere,
		Capsule,
		Cylinder,
		Cube,
		Plane,
		Quad
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;
		internal bool keptOnLoad;
		internal bool dying;
		readonly Transform transformValue;
		bool activeSelfValue = true;
		string tagValue = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object", true)
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			if (inScene)
			{
				EngineHost.objects.Add(this);
			}
			transformValue = new Transform();
			Attach(transformValue, false);
			transformValue.awoken = true;
		}

		public GameObject gameObject
		{
			get
			{
				return this;
			}
		}

		public Transform transform
		{
			get
			{
				return transformValue;
			}
		}

		public string tag
		{
			get
			{
				return tagValue;
			}
			set
			{
				// Any string is stored here; Unity throws when the tag is not defined in the
				// project's tag list.
				tagValue = value;
			}
		}

		public bool activeSelf
		{
			get
			{
				return activeSelfValue;
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!inScene || destroyed || !activeSelfValue)
				{
					return false;
				}
				Transform p = transformValue.parentValue;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
			{
				return;
			}
			activeSelfValue = value;
			// Only Awake is sent here, to components not yet woken; Unity also calls OnEnable or
			// OnDisable on the scripts whose objects change activity.
			AwakeTree();
		}

		public Renderer renderer
		{
			get
			{
				return GetComponent<Renderer>();
			}
		}

		public Rigidbody rigidbody
		{
			get
			{
				return GetComponent<Rigidbody>();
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

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type type = FindComponentType(className);
			if (type == null)
			{
				Debug.Log("AddComponent asking for invalid class name '" + className + "'");
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.Log("AddComponent asking for an invalid type '" + componentType + "'");
				return null;
			}
			// A conflict gives null here with nothing logged; Unity also logs a message when it
			// refuses the component.
			if (HasConflicting(componentType))
			{
				return null;
			}
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.type != null && !req.type.IsAbstract && GetComponent(req.type) == null)
				{
					AddComponent(req.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c, true);
			FillStyles(c);
			if (activeInHierarchy)
			{
				c.Wake();
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.destroyed)
				{
					continue;
				}
				for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				{
					if (t.Name == type)
					{
						return c;
					}
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			Component c = GetComponent(type);
			if (c != null)
			{
				return c;
			}
			foreach (Transform child in transformValue.children)
			{
				if (child.gameObject.activeSelf)
				{
					c = child.gameObject.GetComponentInChildren(type);
					if (c != null)
					{
						return c;
					}
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.objects)
			{
				// The name must equal the object's own name here; Unity also accepts a path with
				// slashes, a parent's name followed by a child's.
				if (!go.destroyed && go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>().sharedMaterial = Material.DefaultMaterial;
			// Only the sphere and the cube get a collider here, and no primitive gets a
			// MeshFilter; Unity gives every primitive a MeshFilter and a fitting collider.
			if (type == PrimitiveType.Sphere)
			{
				go.AddComponent<SphereCollider>();
			}
			else if (type == PrimitiveType.Cube)
			{
				go.AddComponent<BoxCollider>();
			}
			return go;
		}

		internal void Attach(Component c, bool notify)
		{
			c.go = this;
			components.Add(c);
			if (inScene)
			{
				EngineHost.components.Add(c);
			}
			if (notify)
			{
				c.OnAttached();
			}
		}

		// Unity keeps one Transform, one Renderer, one Rigidbody, one Camera and one GUIText/GUITexture per object.
		bool HasConflicting(Type type)
		{
			Type kind = SingleKind(type);
			if (kind == null)
			{
				return false;
			}
			foreach (Component c in components)
			{
				if (!c.destroyed && SingleKind(c.GetType()) == kind)
				{
					return true;
				}
			}
			return false;
		}

		static Type SingleKind(Type t)
		{
			Type[] kinds = { typeof(Transform), typeof(Renderer), typeof(Rigidbody), typeof(Camera), typeof(GUIText), typeof(GUITexture) };
			foreach (Type k in kinds)
			{
				if (k.IsAssignableFrom(t))
				{
					return k;
				}
			}
			return null;
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		static Type FindComponentType(string className)
		{
			Type found;
			if (typesByName.TryGetValue(className, out found))
			{
				return found;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
					{
						typesByName[className] = t;
						return t;
					}
				}
			}
			return null;
		}

		// Unity's serializer gives a script's public GUIStyle fields a style before Awake.
		static void FillStyles(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
				{
					f.SetValue(c, new GUIStyle());
				}
			}
		}

		internal void AwakeTree()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component c in components.ToArray())
			{
				c.Wake();
			}
			foreach (Transform child in transformValue.children.ToArray())
			{
				child.gameObject.AwakeTree();
			}
		}

		void CollectTree(List<GameObject> into)
		{
			into.Add(this);
			foreach (Transform child in transformValue.children)
			{
				child.gameObject.CollectTree(into);
			}
		}

		internal void DestroyTree()
		{
			if (dying)
			{
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(tree);
			foreach (GameObject g in tree)
			{
				g.dying = true;
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c.awoken && !c.dying && c is MonoBehaviour)
					{
						c.dying = true;
						Messages.Send(c, "OnDestroy");
					}
				}
			}
			Transform p = transformValue.parentValue;
			if ((object)p != null)
			{
				p.children.Remove(transformValue);
				transformValue.parentValue = null;
			}
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
				{
					c.dying = true;
					c.destroyed = true;
					c.OnRemoved();
				}
			}
		}

		internal GameObject CloneTree(Transform newParent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, true);
			copy.layer = layer;
			copy.tagValue = tagValue;
			copy.activeSelfValue = activeSelfValue;
			map[this] = copy;
			map[transformValue] = copy.transformValue;
			foreach (Component c in components)
			{
				if (c.destroyed || c is Transform)
				{
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc, false);
				map[c] = cc;
			}
			if ((object)newParent != null)
			{
				copy.transformValue.parentValue = newParent;
				newParent.children.Add(copy.transformValue);
			}
			foreach (Transform child in transformValue.children)
			{
				child.gameObject.CloneTree(copy.transformValue, map);
			}
			return copy;
		}
	}
}
