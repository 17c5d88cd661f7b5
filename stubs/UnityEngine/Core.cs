// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour and the script messages). Unity itself is not rebuilt: this is a plain host that runs the
// game's scripts frame by frame. The Engine class at the bottom is the host's side (not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Engine.Clone(go);
			if (original is Component c)
			{
				GameObject clone = Engine.Clone(c.gameObject);
				return clone.GetComponents<Component>().First(x => x.GetType() == c.GetType());
			}
			return (Object)Engine.ShallowCopy(original);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// <summary>
		/// Destruction happens at once here: the object reads as null straight away and OnDestroy
		/// runs inside this call, unlike Unity, which delays destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) Engine.DestroyGameObject(go);
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj.destroyed = true;
		}
		/// <summary>
		/// The root of whatever object is given is kept here, even for a child, unlike Unity, where
		/// this only works for root GameObjects or components on them.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = AddComponentInternal(type);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}
		internal Component AddComponentInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}
		internal void RemoveComponent(Component c)
		{
			Engine.Send(c, "OnDestroy", null);
			c.destroyed = true;
			components.Remove(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => c is T).Cast<T>().ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// The message goes to the scripts even when the object is inactive. Unity also reaches
		/// disabled scripts but sends nothing to an inactive GameObject.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && Engine.Send(c, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		/// <summary>Host side: what the plain renderer prints for this component (null = nothing).</summary>
		protected internal virtual string Describe() { return null; }
		/// <summary>Host side: per-frame work of the engine's own components (animators, particles).</summary>
		internal virtual void EngineUpdate() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour && go != null && go.activeInHierarchy && Engine.awake.Contains(this))
					Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform == value) return;
				bool before = go.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				if (before != go.activeInHierarchy) Engine.ActiveChanged(go, !before);
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Vector3 position
		{
			// Only the parents' positions are added here; their rotation and scale are ignored,
			// unlike Unity. For example, with a parent at (10,0,0) scaled by 2 and a child at
			// local (1,0,0), this gives (11,0,0) where Unity gives (12,0,0).
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>
		/// Only direct children are searched, by exact name, unlike Unity's Transform.Find, which
		/// also takes a path such as "a/b" down through descendants.
		/// </summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.go.name == childName); }
		public Transform FindChild(string childName) { return Find(childName); }
	}

	/// <summary>
	/// The host's side of the stand-in (not Unity API): the object registry, the frame loop, scene loading
	/// and the plain screen print.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<Component> awake = new HashSet<Component>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingLevel;

		/// <summary>Seconds a frame lasts before Time.timeScale.</summary>
		public static float frameStep = 1f / 30f;
		/// <summary>Builds the objects of a scene when Application.LoadLevel loads it.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Exceptions thrown by scripts: logged, as Unity does, and kept here.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();
		public static int frameCount;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Frame()
		{
			frameCount++;
			inFrame = true;
			Time.Advance();
			Input.BeginFrame();
			List<Component> all = objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).ToList();
			foreach (Component c in all)
			{
				if (c is MonoBehaviour mb && !mb.started && Ready(mb)) { mb.started = true; Send(mb, "Start", null); }
			}
			foreach (Component c in all)
			{
				// Only Start and Update are sent each frame; Unity also sends FixedUpdate and
				// LateUpdate, which never run here.
				if (c is MonoBehaviour mb) { if (mb.started && Ready(mb)) Send(mb, "Update", null); }
				else if (!c.destroyed && c.go.activeInHierarchy) c.EngineUpdate();
			}
			Input.EndFrame();
			inFrame = false;
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadNow(level); }
		}
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		static bool Ready(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		static bool inFrame;
		internal static void RequestLoad(string level) { if (inFrame) pendingLevel = level; else LoadNow(level); }

		/// <summary>Loads a scene at once: every object not kept by DontDestroyOnLoad goes, then SceneBuilder builds the new one.</summary>
		public static void LoadNow(string level)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keep) DestroyGameObject(go);
			}
			Application.loadedLevelName = level;
			SceneBuilder?.Invoke(level);
		}

		/// <summary>Destroys every object, kept ones too, and resets time and input.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyGameObject(go);
			objects.Clear();
			awake.Clear();
			exceptions.Clear();
			pendingLevel = null;
			frameCount = 0;
			Time.Reset();
			Input.SetTouches();
			Input.mousePosition = Vector3.zero;
			Application.loadedLevelName = "";
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour) || awake.Contains(c)) return;
			awake.Add(c);
			Send(c, "Awake", null);
			if (((Behaviour)c).enabled && !c.destroyed) Send(c, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				if (nowActive) { if (!awake.Contains(c)) Wake(c); else if (mb.enabled) Send(c, "OnEnable", null); }
				else if (mb.enabled && awake.Contains(c)) Send(c, "OnDisable", null);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.go.activeSelf) ActiveChanged(child.go, nowActive);
			}
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyGameObject(child.go);
			foreach (Component c in go.components.ToArray())
			{
				if (awake.Contains(c)) Send(c, "OnDestroy", null);
				c.destroyed = true;
				awake.Remove(c);
			}
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		/// <summary>Calls a script method by name (public or not, with no argument or one); false when it has none.</summary>
		internal static bool Send(Component target, string methodName, object value)
		{
			if (target.destroyed) return false;
			Type type = target.GetType();
			if (!methodCache.TryGetValue((type, methodName), out MethodInfo[] methods))
			{
				var found = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				{
					found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == methodName && m.GetParameters().Length <= 1 && !found.Any(f => f.GetBaseDefinition() == m.GetBaseDefinition())));
				}
				methods = found.ToArray();
				methodCache[(type, methodName)] = methods;
			}
			MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? methods.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? methods.FirstOrDefault(m => m.GetParameters().Length == 1 && value == null);
			if (method == null) return false;
			try
			{
				object[] args = method.GetParameters().Length == 0 ? null : new object[] { value ?? DefaultOf(method.GetParameters()[0].ParameterType) };
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}
		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
			}
			Transform t = original.transform, ct = clone.transform;
			// The clone takes the original's parent here, unlike Unity, where Instantiate with no
			// parent argument puts the clone at the scene root.
			ct.parent = t.parent;
			ct.localPosition = t.localPosition; ct.localScale = t.localScale; ct.localEulerAngles = t.localEulerAngles;
			clone.name = original.name + "(Clone)";
			if (clone.activeInHierarchy) ActiveChanged(clone, true);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.SetActive(false);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.components.Skip(1)) map[c] = go.AddComponentInternal(c.GetType());
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.go, go.transform, map);
			go.keep = false;
			typeof(GameObject).GetField("active", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(go, src.activeSelf);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every field that is not readonly is copied here, private and non-serialized
					// ones too. Unity copies only serialized fields and leaves the others in the
					// clone at their initial values.
					if (f.IsInitOnly || f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value != null && value.GetType().IsClass && value.GetType().Assembly != typeof(object).Assembly && !(value is Delegate) && value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				// serialized classes are copied with the object, as Unity does
				object copy = ShallowCopy(value);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly) f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			return value;
		}

		internal static object ShallowCopy(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		/// <summary>The plain renderer: the active objects that show something, with label texts and sprite names.</summary>
		public static string Screen(Func<GameObject, bool> hide = null)
		{
			var sb = new StringBuilder();
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) Print(go, 0, sb, hide);
			return sb.ToString();
		}

		static void Print(GameObject go, int depth, StringBuilder sb, Func<GameObject, bool> hide)
		{
			if (!go.activeInHierarchy || (hide != null && hide(go))) return;
			string shown = string.Join(" ", go.components.Where(c => !(c is Behaviour b) || b.enabled).Select(c => c.Describe()).Where(s => !string.IsNullOrEmpty(s)));
			if (shown.Length > 0) sb.Append(new string(' ', depth * 2)).Append(go.name).Append(": ").Append(shown).Append('\n');
			foreach (Transform child in go.transform.children.ToArray()) Print(child.go, shown.Length > 0 ? depth + 1 : depth, sb, hide);
		}
	}
}
