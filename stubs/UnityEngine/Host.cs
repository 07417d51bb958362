// A stand-in for Unity's engine: the part of the player loop that the host program drives. Unity has
// no such class; here it runs frames, carries out Destroy calls and clears the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		/// <summary>
		/// One frame: Start for behaviours not yet started, Update for those running, then the
		/// frame's Destroy calls. Behaviours that come to life in an Update start before the end.
		/// </summary>
		public static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> running = Running();
			StartAll(running);
			foreach (MonoBehaviour behaviour in running) {
				if (started.Contains(behaviour) && behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
					Send(behaviour, "Update");
				}
			}
			StartAll(Running());
			List<Object> toDestroy = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (Object obj in toDestroy) {
				DestroyNow(obj);
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Destroys every object, as loading a new scene does.
		/// </summary>
		public static void ClearScene() {
			foreach (GameObject obj in objects) {
				MarkDestroyed(obj);
			}
			objects.Clear();
			destroyQueue.Clear();
			started.Clear();
			Input.SetMouseButton(false);
			Input.EndFrame();
		}

		static List<MonoBehaviour> Running() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		static void StartAll(List<MonoBehaviour> behaviours) {
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && started.Add(behaviour)) {
					Send(behaviour, "Start");
				}
			}
		}

		/// <summary>
		/// Calls a message such as Update by name, private or public, when the script has it.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string methodName) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		internal static void Enable(GameObject root) {
			foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>()) {
				if (behaviour.enabled) {
					Send(behaviour, "OnEnable");
				}
			}
		}

		internal static GameObject CloneTree(GameObject original, Dictionary<Object, Object> clones) {
			GameObject clone = new GameObject(original.name);
			clone.isActive = original.activeSelf;
			clone.layer = original.layer;
			clone.transform.position = original.transform.position;
			clone.transform.localPosition = original.transform.localPosition;
			clones[original] = clone;
			clones[original.transform] = clone.transform;
			foreach (Component component in original.components) {
				if (!(component is Transform)) {
					Component copy = (Component)Activator.CreateInstance(component.GetType());
					copy.gameObject = clone;
					clone.components.Add(copy);
					clones[component] = copy;
				}
			}
			foreach (Transform child in original.transform.children) {
				CloneTree(child.gameObject, clones).transform.SetParent(clone.transform);
			}
			return clone;
		}

		/// <summary>
		/// Copies the fields that the component's own classes declare, Behaviour.enabled among them.
		/// </summary>
		internal static void CopyFields(Component original, Component copy, Dictionary<Object, Object> clones) {
			for (Type type = original.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(original);
					if (value is Object && clones.ContainsKey((Object)value)) {
						value = clones[(Object)value];
					}
					field.SetValue(copy, value);
				}
			}
		}

		static void DestroyNow(Object obj) {
			if (obj is GameObject) {
				GameObject gameObject = (GameObject)obj;
				gameObject.transform.SetParent(null);
				foreach (Transform part in gameObject.GetComponentsInChildren<Transform>(true)) {
					objects.Remove(part.gameObject);
					MarkDestroyed(part.gameObject);
				}
			} else if (obj is Component) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject gameObject) {
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components) {
				component.destroyed = true;
			}
		}
	}
}
