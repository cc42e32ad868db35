// Stand-in for the Unity engine (UnityEngine), which no package registry serves: only the members that the
// game's scripts call. It keeps Unity's order (Awake when a component wakes on an active object, Start before
// its first Update, Update each frame, coroutines stepped each frame and stopped when their object is
// deactivated). Sounds, animations and device calls are reported through Debug.Log instead of speakers and a
// screen. UnityPlayer is the one entry that is not Unity's: the host calls it to run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the host calls in place of the Unity player loop.
	/// </summary>
	public static class UnityPlayer
	{
		internal static int s_Frame;

		/// <summary>
		/// Runs one frame of deltaTime seconds, with keyDown pressed in it: every pending Start, then every
		/// Update, then the coroutines that are due.
		/// </summary>
		public static void RunFrame(float deltaTime, KeyCode keyDown = KeyCode.None)
		{
			s_Frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.s_KeyDown = keyDown;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.s_Scene.ToArray())
			{
				if (go.activeInHierarchy)
				{
					behaviours.AddRange(go.Behaviours(false));
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.m_Started)
				{
					behaviour.m_Started = true;
					behaviour.Send("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.m_Started)
				{
					behaviour.Send("Update");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				behaviour.StepCoroutines();
			}
			Input.s_KeyDown = KeyCode.None;
		}

		/// <summary>
		/// Empties the scene, sets the clock back to zero and forgets the loaded PlayerPrefs, as a new start
		/// of the player does.
		/// </summary>
		public static void Clear()
		{
			GameObject.s_Scene.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			PlayerPrefs.s_Values = null;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Clones a GameObject with its components and children; the clone is in the scene.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return ((GameObject)original).Clone(null);
		}

		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			go.transform.parent = null;
			go.RemoveFromScene();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_Scene = new List<GameObject>();
		private readonly List<Component> m_Components = new List<Component>();
		private bool m_ActiveSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			s_Scene.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>() where T : Component
		{
			T[] found = GetComponents<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component component in m_Components)
			{
				if (component is T)
				{
					found.Add((T)component);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (activeInHierarchy)
			{
				Wake();
			}
			return component;
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			if (value)
			{
				Wake();
			}
			else
			{
				foreach (MonoBehaviour behaviour in Behaviours(true))
				{
					behaviour.StopAllCoroutines();
				}
			}
		}

		/// <summary>
		/// Calls the method of that name, private ones included, on each script of this object that has it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour behaviour in Behaviours(false))
			{
				behaviour.Send(methodName);
			}
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			m_Components.Add(component);
		}

		/// <summary>
		/// Calls Awake on every behaviour below this object that is active in the hierarchy and not yet awake.
		/// </summary>
		internal void Wake()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in Behaviours(true))
			{
				if (!behaviour.m_Awake && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.m_Awake = true;
					behaviour.Send("Awake");
				}
			}
		}

		internal List<MonoBehaviour> Behaviours(bool children)
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>(GetComponents<MonoBehaviour>());
			if (children)
			{
				for (int i = 0; i < transform.childCount; i++)
				{
					behaviours.AddRange(transform.GetChild(i).gameObject.Behaviours(true));
				}
			}
			return behaviours;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(parent == null ? name + "(Clone)" : name);
			clone.m_ActiveSelf = m_ActiveSelf;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.parent = parent;
			foreach (Component component in m_Components)
			{
				if (component != transform)
				{
					clone.Attach(component.Copy());
				}
			}
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.Clone(clone.transform);
			}
			clone.Wake();
			return clone;
		}

		internal void RemoveFromScene()
		{
			s_Scene.Remove(this);
			foreach (MonoBehaviour behaviour in Behaviours(false))
			{
				behaviour.StopAllCoroutines();
			}
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.RemoveFromScene();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return gameObject.GetComponent<AudioSource>(); }
		}

		public Animation animation
		{
			get { return gameObject.GetComponent<Animation>(); }
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awake;
		internal bool m_Started;
		private List<Routine> m_Routines = new List<Routine>();

		private sealed class Routine
		{
			public IEnumerator Body;
			public int Frame;
			public float WakeTime;
		}

		/// <summary>
		/// Runs the routine up to its first yield now; the rest is stepped by the frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine started = new Routine { Body = routine };
			m_Routines.Add(started);
			Step(started);
		}

		internal void StopAllCoroutines()
		{
			m_Routines.Clear();
		}

		internal void StepCoroutines()
		{
			foreach (Routine routine in m_Routines.ToArray())
			{
				if (m_Routines.Contains(routine) && routine.Frame < UnityPlayer.s_Frame && Time.time >= routine.WakeTime)
				{
					Step(routine);
				}
			}
		}

		private void Step(Routine routine)
		{
			if (!routine.Body.MoveNext())
			{
				m_Routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
			routine.Frame = UnityPlayer.s_Frame;
			routine.WakeTime = Time.time + (wait == null ? 0f : wait.m_Seconds);
		}

		/// <summary>
		/// Calls the Unity message of that name (Awake, Start, Update, or one sent) where the script declares one.
		/// </summary>
		internal void Send(string message)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					method.Invoke(this, null);
					return;
				}
			}
		}

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.m_Awake = false;
			copy.m_Started = false;
			copy.m_Routines = new List<Routine>();
			return copy;
		}
	}

	public sealed class Transform : Component
	{
		private Transform m_Parent;
		private readonly List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// The world position: the parents' positions added up (the stand-in has no rotation or scale).
		/// </summary>
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (m_Parent != null)
				{
					m_Parent.m_Children.Remove(this);
				}
				m_Parent = value;
				if (value != null)
				{
					value.m_Children.Add(this);
					gameObject.Wake();
				}
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// t is clamped to 0..1, as in Unity.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public override string ToString()
		{
			return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Clamp01(float value)
		{
			return Max(0f, Min(1f, value));
		}
	}

	public static class Random
	{
		private static readonly System.Random s_Random = new System.Random();

		/// <summary>
		/// An int from min up to but not including max.
		/// </summary>
		public static int Range(int min, int max)
		{
			return s_Random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// A portrait phone screen.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode s_KeyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && s_KeyDown == key;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// The first camera in the scene that is active.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.s_Scene)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && go.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>
	/// Plays nothing aloud: Play reports the clip, and isPlaying holds until a clip that does not loop has
	/// run its length at its pitch.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		public float pitch = 1f;
		private bool m_Playing;
		private float m_StartTime;

		public bool isPlaying
		{
			get { return m_Playing && clip != null && (loop || (Time.time - m_StartTime) * pitch < clip.length); }
		}

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
			Debug.Log("Sound: " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name) + (loop ? ", looping" : "") + (pitch != 1f ? ", pitch " + pitch.ToString("0.00") : "") + (mute ? ", muted" : ""));
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public sealed class AnimationState
	{
		public float speed = 1f;
		internal AnimationClip m_Clip;
		internal bool m_Playing;
		internal float m_StartTime;

		internal bool IsPlaying()
		{
			return m_Playing && (m_Clip.wrapMode == WrapMode.Loop || (Time.time - m_StartTime) * speed < m_Clip.length);
		}
	}

	/// <summary>
	/// Holds named clips; one plays at a time. Play and CrossFade report the clip they start.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { return m_States[name]; }
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in m_States.Values)
				{
					if (state.IsPlaying())
					{
						return true;
					}
				}
				return false;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States[newName] = new AnimationState { m_Clip = clip };
		}

		public bool IsPlaying(string name)
		{
			AnimationState state;
			return m_States.TryGetValue(name, out state) && state.IsPlaying();
		}

		public bool Play(string name)
		{
			AnimationState state;
			if (!m_States.TryGetValue(name, out state))
			{
				return false;
			}
			Stop();
			state.m_Playing = true;
			state.m_StartTime = Time.time;
			Debug.Log("Animation: " + gameObject.name + " plays " + name);
			return true;
		}

		/// <summary>
		/// The stand-in has no blending: the clip starts at once.
		/// </summary>
		public void CrossFade(string name)
		{
			Play(name);
		}

		public void Stop()
		{
			foreach (AnimationState state in m_States.Values)
			{
				state.m_Playing = false;
			}
		}

		public void Rewind(string name)
		{
			AnimationState state;
			if (m_States.TryGetValue(name, out state))
			{
				state.m_StartTime = Time.time;
			}
		}

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.m_States = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> state in m_States)
			{
				copy.AddClip(state.Value.m_Clip, state.Key);
			}
			return copy;
		}
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// The device bridge: there is no Java here, so a call and the release of the class are reported and do nothing
	/// more.
	/// </summary>
	public sealed class AndroidJavaClass : IDisposable
	{
		private readonly string m_ClassName;

		public AndroidJavaClass(string className)
		{
			m_ClassName = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Android: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose()
		{
			Debug.Log("Android: " + m_ClassName + " released");
		}
	}

	/// <summary>
	/// The game's art is not here: each path loads a blank placeholder object of that name, kept out of the
	/// scene like a prefab.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject placeholder = new GameObject(path);
			placeholder.RemoveFromScene();
			return placeholder;
		}
	}

	/// <summary>
	/// Saved values, kept in memory and written by Save to the file that the PLAYERPREFS_FILE setting names
	/// (playerprefs.txt in the working folder when unset), one "key TAB value" a line.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_Values;

		private static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] pair = line.Split('\t');
							if (pair.Length == 2)
							{
								s_Values[pair[0]] = pair[1];
							}
						}
					}
				}
				return s_Values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			int number;
			return Values.TryGetValue(key, out value) && int.TryParse(value, out number) ? number : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
