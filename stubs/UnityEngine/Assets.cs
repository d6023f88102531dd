// Stand-in for the Unity engine: assets (Material, Texture, Texture2D, Font, AudioClip) and Resources.Load placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		static Material defaultMaterial;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		internal Material(string name)
		{
			this.name = name;
			colors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		internal static Material DefaultMaterial
		{
			get
			{
				if (defaultMaterial == null)
				{
					defaultMaterial = new Material("Default-Diffuse");
				}
				return defaultMaterial;
			}
		}

		public Color color
		{
			get
			{
				return GetColor("_Color");
			}
			set
			{
				SetColor("_Color", value);
			}
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored in this stub, unlike Unity, where they give the texture its
		/// size.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		// Nothing is heard: the console says which clip plays.
		public void Play()
		{
			// isPlaying stays true in this stub because nothing clears it; in Unity it turns false
			// when the clip ends.
			isPlaying = true;
			Debug.Log("AudioSource \"" + clip.name + "\" plays");
		}
	}

	// The art is missing: every path gives a blank placeholder, the same one each time.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(GameObject);
			if (type == typeof(Object))
			{
				type = typeof(GameObject);
			}
			string key = type.FullName + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset) && asset != null)
			{
				return asset;
			}
			if (type == typeof(GameObject))
			{
				GameObject template = new GameObject(path, false);
				template.AddComponent<MeshRenderer>().sharedMaterial = Material.DefaultMaterial;
				new GameObject("Model", false).transform.parent = template.transform;
				asset = template;
			}
			else if (type == typeof(Material))
			{
				asset = new Material(path);
			}
			else if (typeof(Texture).IsAssignableFrom(type))
			{
				asset = new Texture2D(1, 1);
			}
			else if (type == typeof(Font) || type == typeof(AudioClip))
			{
				asset = (Object)Activator.CreateInstance(type);
			}
			else
			{
				return null;
			}
			asset.name = path;
			loaded[key] = asset;
			return asset;
		}
	}
}
