// Engine stand-in, not Unity: the object model that the game's scripts run on (objects, components,
// transforms, coroutines and messages sent by name). No renderer, no physics.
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
		internal bool destroyed;

		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		/// <summary>
		/// Unlike Unity, which copies every component and child of the original, this copy gets
		/// only a Transform, the name with (Clone) and the tag.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be passed here; a component throws an InvalidCastException,
		/// whereas Unity's Destroy removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) => Host.DestroyAt((GameObject)obj, Time.time + t);

		public static void DestroyImmediate(Object obj) => ((GameObject)obj).Remove();

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
				all.Add(this);
		}

		public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Sends no Awake, unlike Unity, which calls Awake at once when a behaviour is added to an
		/// active object; here Awake waits for SetActive(true) or a scene load.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
				Host.Wake(this);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= behaviour.Send(methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal void Remove()
		{
			if (destroyed)
				return;
			foreach (Transform child in transform)
				child.gameObject.Remove();
			destroyed = true;
			all.Remove(this);
			transform.parent = null;
			foreach (Component component in components)
			{
				component.destroyed = true;
				(component as MonoBehaviour)?.Send("OnDestroy");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;
		readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public IEnumerator steps;
			public float at;
			public int frame;
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Routine started = new Routine { steps = routine };
			routines.Add(started);
			Advance(started);
		}

		internal void StepRoutines()
		{
			foreach (Routine routine in routines.ToList())
				if (!destroyed && Time.time >= routine.at && routine.frame < Host.frameCount)
					Advance(routine);
		}

		void Advance(Routine routine)
		{
			routine.frame = Host.frameCount;
			if (!routine.steps.MoveNext())
				routines.Remove(routine);
			else
				routine.at = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0f);
		}

		/// <summary>Calls this behaviour's method of that name, private too, as the engine's messages do.</summary>
		internal bool Send(string message, object value = null)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, value == null ? Type.EmptyTypes : new[] { value.GetType() }, null);
			try
			{
				method?.Invoke(this, value == null ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
			return method != null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			// Adds only the parent's world position; Unity also applies the parent's rotation and
			// scale, so a child of a turned parent lands elsewhere there.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }

		/// <summary>Keeps the world pose, as the engine does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double degrees = 180 / Math.PI;
			rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * degrees), (float)(Math.Atan2(d.x, d.z) * degrees), 0f);
		}
	}
}
