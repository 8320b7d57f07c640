// Stand-in for the Unity engine's object model (Object, Component, Transform, MonoBehaviour,
// GameObject): only the members the game's scripts call, plus what the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal virtual bool alive => true;

		static Object Live(Object o) => (object)o != null && o.alive ? o : null;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj)
		{
			GameObject g = (GameObject)obj;
			// This stub destroys at once and takes only a GameObject, so a component throws on the
			// cast; Unity's Destroy also accepts components and destroys after the current Update
			// loop.
			g.destroyed = true;
			Engine.objects.Remove(g);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Engine.objects)
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c))
						return c;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool alive => gameObject.alive;
		public Transform transform => gameObject.transform;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>Calls the named method, private or not, if this behaviour has it; an exception is printed, as the engine logs it, and play goes on.</summary>
		internal void Call(string method, object value)
		{
			if (!alive)
				return;
			if (!methods.TryGetValue((GetType(), method), out MethodInfo m))
				methods[(GetType(), method)] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Engine.Report(e.InnerException, GetType().Name + "." + method);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed, kept;

		/// <summary>A new object joins the scene at once.</summary>
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal override bool alive => !destroyed;
		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// A method that no behaviour has is skipped silently here, whereas Unity's SendMessage by
		/// default logs an error when a message has no receiver.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				b.Call(method, value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
	}
}
