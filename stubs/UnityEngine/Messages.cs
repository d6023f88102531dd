// Stand-in for the Unity engine: calls script messages (Awake, Start, Update, OnGUI, OnTriggerEnter ...) by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived declaration of the name wins (public or private); among its overloads the one taking the arguments.
		internal static MethodInfo Find(Type type, string name, int argc)
		{
			MethodInfo found;
			if (cache.TryGetValue((type, name, argc), out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool declared = false;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					declared = true;
					int n = m.GetParameters().Length;
					if (n == argc || (n == 0 && found == null))
					{
						found = m;
					}
				}
				if (declared)
				{
					break;
				}
			}
			cache[(type, name, argc)] = found;
			return found;
		}

		internal static void Send(Component c, string name, params object[] args)
		{
			if ((object)c == null || c.destroyed || !(c is MonoBehaviour))
			{
				return;
			}
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m != null)
			{
				Invoke(c, m, m.GetParameters().Length == 0 ? null : args);
			}
		}

		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				Send(c, name, args);
			}
		}

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
		}

		// Like Unity, an exception in a script is logged and the frame goes on.
		internal static void Report(Exception e)
		{
			EngineHost.exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}
	}
}
