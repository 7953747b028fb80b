// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours, transforms, messages and coroutines. Not the engine: a plain host for the game's
// scripts, whose frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Does not overload ==, so a destroyed object here still compares unequal to null, unlike
	/// Unity, where it compares equal.
	/// </summary>
	public class Object
	{
		string mName = "";
		public virtual string name { get { return mName; } set { mName = value; } }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if (obj != null) Engine.doomed.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T && !c.destroyed) found.Add((T)c);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept, destroyed;
		readonly Transform mTransform;
		/// <summary>
		/// Takes any string here, while Unity throws when the tag being set is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.owner = this;
			components.Add(mTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Finds an active object by name.
		public static GameObject Find(string name)
		{
			// Compares whole names only, while Unity also reads a name containing '/' as a path
			// down the hierarchy.
			foreach (GameObject go in Engine.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.owner = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Engine.behaviours.Add(mb);
				Engine.Wake(mb);
			}
			return c;
		}

		// Activates or deactivates the object and all below it. Behaviours that become active for the
		// first time awake; deactivated ones lose their coroutines.
		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (!state) Engine.coroutines.RemoveAll(r => r.owner == mb);
				else if (!mb.awoken && activeInHierarchy) Engine.Wake(mb);
			}
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, false, null); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, true, value); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool destroyed;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity, where
		/// enabled is a property that does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs the routine at once up to its first yield, then on later frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Step()) Engine.coroutines.Add(c);
			return c;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait, waited;
		internal int frame;

		internal bool Step()
		{
			frame = Engine.frameCount;
			if (!routine.MoveNext()) return false;
			WaitForSeconds w = routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds, including a yielded Coroutine, gives a wait of
			// zero here, while Unity waits for a yielded Coroutine to finish.
			wait = w != null ? w.seconds : 0;
			waited = 0;
			return true;
		}
	}

	// Waits in scaled time.
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		Vector3 mEuler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		// Local values are kept when the parent changes.
		public Transform parent
		{
			get { return mParent; }
			// Unity's parent setter keeps the world position, rotation and scale and changes the
			// local ones, while this stub keeps the local values instead.
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// A direct child by name, active or not.
		public Transform Find(string name)
		{
			foreach (Transform t in children) if (t.name == name && !t.gameObject.destroyed) return t;
			return null;
		}

		// Euler angles read back in [0, 360) exactly as they were set.
		public Vector3 localEulerAngles { get { return mEuler; } set { mEuler = Mathf.Angles(value); } }
		public Quaternion localRotation
		{
			get { return Quaternion.Euler(mEuler); }
			set { mEuler = value.eulerAngles; }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return mParent == null ? mEuler : rotation.eulerAngles; }
			set { if (mParent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
		}

		Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { forward = target.position - position; }
	}
}
