// A stand-in for Unity's engine, written from how the scripts in src/ use it: the object tree of
// GameObjects, Components and Transforms, cloning and destroying, and Unity's messages by name. It
// draws nothing; Host runs its frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity, so a reference kept from an
		/// earlier scene reads as missing.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aIsNull = ReferenceEquals(a, null) || a.destroyed;
			bool bIsNull = ReferenceEquals(b, null) || b.destroyed;
			return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals(object other) {
			return base.Equals(other);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones the whole tree with each component's field values; references into the tree point
		/// at the clone's own parts. Only the root's name gains "(Clone)". The clone has no parent.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			return Instantiate(original, original.transform.position, Quaternion.identity);
		}
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = Host.CloneTree(original, clones);
			foreach (KeyValuePair<Object, Object> pair in clones) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					Host.CopyFields((Component)pair.Key, (Component)pair.Value, clones);
				}
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			if (clone.activeInHierarchy) {
				Host.Enable(clone);
			}
			return clone;
		}

		/// <summary>
		/// Takes effect at the end of the frame, as in Unity.
		/// </summary>
		public static void Destroy(Object obj) {
			Host.destroyQueue.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}
		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object {
			return Host.objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true;
		public Transform transform { get; private set; }
		public int layer;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf {
			get { return isActive; }
		}
		public bool activeInHierarchy {
			get { return isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Sends OnEnable to the behaviours that become active with this object.
		/// </summary>
		public void SetActive(bool value) {
			bool wasActive = activeInHierarchy;
			isActive = value;
			if (!wasActive && activeInHierarchy) {
				Host.Enable(this);
			}
		}

		/// <summary>
		/// A RectTransform takes the place of the new object's Transform, as in Unity.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			if (component is Transform) {
				components.Remove(transform);
				transform = component as Transform;
			}
			components.Add(component);
			if (component is MonoBehaviour && activeInHierarchy) {
				Host.Send(component as MonoBehaviour, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}
		/// <summary>
		/// Depth first, this object before its children; inactive objects only when asked for.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy) {
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform.children) {
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Calls the method on each behaviour of this object, disabled ones too, as Unity does.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				Host.Send(behaviour, methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform {
			get { return gameObject.transform; }
		}
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			return gameObject.GetComponentInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	/// <summary>
	/// Positions are plain stored values: nothing is drawn, so no world matrix is kept.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 position;
		public Vector3 localPosition;

		public int childCount {
			get { return children.Count; }
		}
		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			if (parent != null) {
				parent.children.Remove(this);
			}
			parent = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
		}

		/// <summary>
		/// Finds a child by name, or a descendant by a path such as "a/b"; inactive ones too.
		/// </summary>
		public Transform Find(string path) {
			Transform found = this;
			foreach (string childName in path.Split('/')) {
				found = found.children.FirstOrDefault(child => child.name == childName);
				if (found == null) {
					return null;
				}
			}
			return found;
		}
	}
}
