// Stand-in for the Unity engine's objects, components and behaviours: only what the scripts call.
// The host (the example or a test) plays the engine: it reaches Awake, Start, Update and the rest
// through SendMessage, and a coroutine runs to its end at once.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, this ignores rotation, keeps the name without "(Clone)" and shallow-copies
		/// just this component onto a bare new GameObject.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
		{
			T copy = (T)original.MemberwiseClone();
			copy.gameObject = new GameObject(original.name);
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Only a null check here; Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return (object)o != null;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform
	{
		public Vector3 position;
	}

	public class GameObject : Object
	{
		public readonly Transform transform = new Transform();

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.name = name;
			component.gameObject = this;
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the routine through at once, ignoring its yields, where Unity spreads it over
		/// frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while(routine.MoveNext())
			{
			}
		}

		public void SendMessage(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null)
			{
				return;
			}
			IEnumerator routine = method.Invoke(this, method.GetParameters().Length > 0 ? new object[] { value } : null) as IEnumerator;
			if(routine != null)
			{
				StartCoroutine(routine);
			}
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool ignoreListenerVolume;

		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Material : Object
	{
		protected System.Collections.Generic.Dictionary<string, float> _floats = new System.Collections.Generic.Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			_floats[name] = value;
		}

		public float GetFloat(string name)
		{
			return _floats[name];
		}
	}

	public class SerializeField : System.Attribute
	{
	}

	public class HideInInspector : System.Attribute
	{
	}
}
