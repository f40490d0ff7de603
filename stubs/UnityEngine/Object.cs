// Stand-in for the Unity engine (not Unity itself): objects, game objects, components and transforms, with
// Unity's rule that a destroyed object counts as null and Unity 3's own active flag on each object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Object's bool conversion and == treat a destroyed object as null. Each GameObject adds
	/// itself to Engine's list and keeps its components, Transform first. Transform stores local
	/// position and rotation and derives world values through its parents, and its parent setter
	/// keeps the world pose. Destroy only queues the object, and Engine removes it after
	/// LateUpdate.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Only GameObjects can be cloned here; Unity's Instantiate also takes components.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
		/// <summary>Carried out at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool own = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>The object's own flag: an inactive parent leaves its children as they are.</summary>
		public bool active
		{
			get => own;
			set
			{
				if (own == value) return;
				own = value;
				if (value && !Engine.building) Engine.Activate(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		T Get<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Renderer renderer => Get<Renderer>();
		public Collider collider => Get<Collider>();
		public Rigidbody rigidbody => Get<Rigidbody>();
		public AudioSource audio => Get<AudioSource>();
		public ParticleEmitter particleEmitter => Get<ParticleEmitter>();
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public bool CompareTag(string tag) => this.tag == tag;
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.own && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		internal virtual Component CloneTo(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		/// <summary>Runs to the first yield at once; then on with the frames.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, co = routine }, true);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, wait = time, rate = repeatRate });
		internal override Component CloneTo(GameObject go)
		{
			MonoBehaviour c = (MonoBehaviour)base.CloneTo(go);
			c.awoken = c.started = false;
			return c;
		}
	}

	public enum Space { World, Self }

	/// <summary>Position and rotation against the parent; scale is kept but does not scale the children.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, rotation); }
		public Vector3 up => rotation * Vector3.up;

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? translation : rotation * translation;
		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self) =>
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulerAngles) * rotation : rotation * Quaternion.Euler(eulerAngles);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
		public void LookAt(Transform target) => forward = target.position - position;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}
}
