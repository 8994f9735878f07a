// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, working on
// plain C# objects. Engine.cs beside it is the player loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public class Object
	{
		string object_name = string.Empty;
		public virtual string name { get { return object_name; } set { object_name = value; } }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Only the flag changes here. Unity would also run OnEnable or OnDisable on the
			// object's behaviours.
			active = value;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Honours [RequireComponent], and gives serialized fields the values Unity's serializer would.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => req.type.IsInstanceOfType(c))) AddComponent(req.type);
			var comp = (Component)Activator.CreateInstance(type);
			comp.gameObject = this;
			Serializer.Init(comp, 0);
			components.Add(comp);
			return comp;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Transform : Component
	{
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Transform parent { get; private set; }
		/// <summary>
		/// Adds the parent's world position to the local one. Unity also applies the parent's
		/// rotation and scale.
		/// </summary>
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }

		public void SetParent(Transform p)
		{
			// The local position stays as it is, so the world position moves with the new parent.
			// Unity's SetParent keeps the world position by default.
			parent = p;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		// The anchors meet at the parent's centre in this stand-in, so the anchored position is the local one.
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { routine = routine };
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			var obj = new T();
			Serializer.Init(obj, 0);
			return obj;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		// Extent of the box around the object's position, in world units; the pointer leaving it sends OnMouseExit.
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collider2D : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public class Canvas : Behaviour { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Camera : Behaviour
	{
		static Camera main_camera;
		const float pixels_per_unit = 100f;

		public static Camera main
		{
			get { return main_camera ?? (main_camera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>()); }
			internal set { main_camera = value; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x / pixels_per_unit, p.y / pixels_per_unit, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * pixels_per_unit, p.y * pixels_per_unit, p.z); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray { origin = ScreenToWorldPoint(p) }; }
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Transform transform; }

	// What lies under the pointer is the object the host pressed on, when its collider is enabled.
	public static class Physics
	{
		/// <summary>
		/// The ray is ignored here. Unity casts it into the scene.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			var c = Input.pointed == null ? null : Input.pointed.GetComponent<Collider>();
			hit = new RaycastHit { transform = c != null && c.enabled && c.gameObject.activeInHierarchy ? c.transform : null };
			return hit.transform != null;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			var c = Input.pointed == null ? null : Input.pointed.GetComponent<Collider2D>();
			return c != null && c.enabled && c.gameObject.activeInHierarchy ? c : null;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static GameObject pointed;
		internal static bool down;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		// No keyboard is attached to this stand-in.
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message); }
		public static void LogWarning(object message) { Engine.Print("warning: " + message); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal float resume_at;
		internal int stepped_in;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + new Vector3((b.x - a.x) * t, (b.y - a.y) * t, (b.z - a.z) * t); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color Lerp(Color x, Color y, float t) { return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
		public override string ToString() { return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }
		public string fileName { get; set; }
		public int order { get; set; }
	}

	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	// Unity's serializer: public and [SerializeField] fields, the values it gives them, and the JSON it reads.
	static class Serializer
	{
		internal static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
		}

		// A serialized field of a [Serializable] class, a UnityEvent, a list or an array is never null in Unity.
		internal static void Init(object obj, int depth)
		{
			if (depth > 7) return;
			foreach (var f in Fields(obj.GetType()))
			{
				var t = f.FieldType;
				if (f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(t)) continue;
				if (t == typeof(string)) f.SetValue(obj, string.Empty);
				else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsClass && !t.IsAbstract && (t.IsSerializable || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
				{
					f.SetValue(obj, Create(t, depth + 1));
				}
			}
		}

		internal static object Create(Type t, int depth)
		{
			var value = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
			Init(value, depth);
			return value;
		}

		internal class Contract : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t) { return Fields(t).Cast<MemberInfo>().ToList(); }

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				var p = base.CreateProperty(member, ms);
				p.Readable = p.Writable = true;
				return p;
			}

			protected override JsonObjectContract CreateObjectContract(Type t)
			{
				var c = base.CreateObjectContract(t);
				if (!t.IsAbstract) c.DefaultCreator = () => Create(t, 0);
				return c;
			}
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Serializer.Contract() };

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, settings);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (var call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Only prints the scene name. Unity unloads the current scene and loads the named one.
		/// </summary>
		public static void LoadScene(string sceneName) { Engine.Print("scene: " + sceneName); }
	}
}
