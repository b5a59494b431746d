// Stand-in for the Unity engine, which can't run here: plain C# doing what Unity does for the calls
// that the game's scripts, the example and the tests make, with no physics and no rendering. Host is
// not Unity's: it is the host's side, which runs one frame a call and plays the player's input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies the object with its children and their components. A field of a copy that pointed
		// inside the original points at the matching copy. The copy is active and awake.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			foreach(GameObject source in ((GameObject)original).Hierarchy())
			{
				GameObject copy = (GameObject)source.MemberwiseClone();
				copy.components = new List<Component>();
				copies[source] = copy;
				foreach(Component component in source.components)
				{
					copies[component] = (Component)component.MemberwiseClone();
					copy.components.Add((Component)copies[component]);
				}
				GameObject.scene.Add(copy);
			}
			foreach(Object copy in copies.Values)
			{
				for(System.Type type = copy.GetType(); type != null; type = type.BaseType)
				{
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(copy);
						if(value is Object[] array)
						{
							array = (Object[])array.Clone();
							for(int i = 0; i < array.Length; i++)
							{
								array[i] = Object.CopyOf(copies,array[i]);
							}
							field.SetValue(copy,array);
						}
						else if(value is Object reference)
						{
							field.SetValue(copy,Object.CopyOf(copies,reference));
						}
					}
				}
			}
			GameObject root = (GameObject)copies[original];
			root.name = original.name + "(Clone)";
			root.SetActive(true);
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach(MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.active))
			{
				Host.Call(behaviour,"Awake");
			}
			return root;
		}

		private static Object CopyOf(Dictionary<Object, Object> copies, Object reference)
		{
			return reference != null && copies.TryGetValue(reference,out Object copy) ? copy : reference;
		}

		public static void Destroy(Object obj)
		{
			GameObject.scene.RemoveAll(((GameObject)obj).Hierarchy().Contains);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		private bool activeSelf = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			GameObject.scene.Add(this);
		}

		// In the scene, and active with all its parents.
		public bool active
		{
			get { return GameObject.scene.Contains(this) && this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.active); }
			set { this.activeSelf = value; }
		}

		public void SetActive(bool value)
		{
			this.activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			if(component is MonoBehaviour behaviour && this.active)
			{
				Host.Call(behaviour,"Awake");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)this.components.Find(c => c is T);
		}

		public void SendMessage(string methodName)
		{
			foreach(MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToArray())
			{
				Host.Call(behaviour,methodName);
			}
		}

		public static GameObject Find(string name)
		{
			return GameObject.scene.Find(g => g.active && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return GameObject.scene.Find(g => g.active && g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return GameObject.scene.FindAll(g => g.active && g.tag == tag).ToArray();
		}

		// This object and every object below it, in scene order.
		internal List<GameObject> Hierarchy()
		{
			return GameObject.scene.FindAll(g =>
			{
				for(Transform t = g.transform; t != null; t = t.parent)
				{
					if(t.gameObject == this)
					{
						return true;
					}
				}
				return false;
			});
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return this.gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return this.gameObject.GetComponent<T>();
		}
	}

	// Plain values: no hierarchy maths. A root object's euler angles are its local ones.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localEulerAngles;
		public Transform parent;

		public Vector3 eulerAngles
		{
			get { return this.localEulerAngles; }
			set { this.localEulerAngles = value; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			this.localEulerAngles = new Vector3(this.localEulerAngles.x + xAngle,this.localEulerAngles.y + yAngle,this.localEulerAngles.z + zAngle);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add((this,methodName,Time.time + time,0));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add((this,methodName,Time.time + time,repeatRate));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(this,routine);
		}
	}

	public static class Host
	{
		internal static List<(MonoBehaviour owner, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

		// Empties the scene and the settings, as a new start of the game would.
		public static void Reset()
		{
			GameObject.scene.Clear();
			Host.invokes.Clear();
			Host.coroutines.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			Time.clock = 0;
			Application.levelAsked = null;
		}

		// The key is down in the next frame.
		public static void Press(KeyCode key)
		{
			Input.key = key;
		}

		// A click in screen pixels, seen by the buttons of the next GUI pass.
		public static void Click(float x, float y)
		{
			GUI.click = new Vector2(x,y);
		}

		// One frame that lasts `seconds` of real time: Start, Update, Invoke, coroutines, OnGUI.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.clock += Time.deltaTime;
			List<MonoBehaviour> behaviours = Host.Live();
			foreach(MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Host.Call(behaviour,"Start");
			}
			foreach(MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.active))
			{
				Host.Call(behaviour,"Update");
			}
			foreach(var invoke in Host.invokes.ToArray().Where(i => Time.time >= i.due && i.owner.gameObject.active))
			{
				Host.invokes.Remove(invoke);
				if(invoke.repeat > 0)
				{
					Host.invokes.Add((invoke.owner,invoke.method,invoke.due + invoke.repeat,invoke.repeat));
				}
				Host.Call(invoke.owner,invoke.method);
			}
			foreach(var coroutine in Host.coroutines.ToArray().Where(c => Time.time >= c.due && c.owner.gameObject.active))
			{
				Host.coroutines.Remove(coroutine);
				Host.Resume(coroutine.owner,coroutine.routine);
			}
			Input.key = null;
			GUI.matrix = Matrix4x4.identity;
			GUI.drawn.Clear();
			foreach(MonoBehaviour behaviour in Host.Live())
			{
				Host.Call(behaviour,"OnGUI");
			}
			GUI.click = null;
		}

		private static List<MonoBehaviour> Live()
		{
			return GameObject.scene.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if(routine.MoveNext())
			{
				Host.coroutines.Add((owner,routine,Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
			}
		}

		// Calls a method by name, as Unity does for its messages; a behaviour without it is skipped.
		internal static void Call(MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method,BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,System.Type.EmptyTypes);
			info?.Invoke(behaviour,BindingFlags.DoNotWrapExceptions,null,null,null);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		internal static double clock;
		public static float time { get { return (float)Time.clock; } }
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		private static T Get<T>(string key, T defaultValue)
		{
			return PlayerPrefs.values.TryGetValue(key,out object value) && value is T found ? found : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return PlayerPrefs.Get(key,defaultValue);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return PlayerPrefs.Get(key,defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.values[key] = value;
		}

		public static void DeleteAll()
		{
			PlayerPrefs.values.Clear();
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static KeyCode? key;

		public static bool GetKeyDown(KeyCode key)
		{
			return Input.key == key;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Application
	{
		// The scene the host says is loaded, and the level last asked for, for the host to read.
		public static string loadedLevelName = "";
		public static object levelAsked;

		public static void LoadLevel(int index)
		{
			Application.levelAsked = index;
		}

		public static void LoadLevel(string name)
		{
			Application.levelAsked = name;
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		// What the last GUI pass drew: texture names and label texts.
		public static List<string> drawn = new List<string>();
		internal static Vector2? click;

		public static void DrawTexture(Rect position, Texture image)
		{
			GUI.drawn.Add(image.name);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			GUI.drawn.Add(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return GUI.click != null && position.Contains(new Vector2(GUI.click.Value.x / GUI.matrix.m00,GUI.click.Value.y / GUI.matrix.m11));
		}
	}

	public class GUIStyle
	{
	}

	// A blank placeholder: a size and no pixels.
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= this.x && point.x < this.x + this.width && point.y >= this.y && point.y < this.y + this.height;
		}
	}

	// Only the scale that GUI.matrix needs.
	public struct Matrix4x4
	{
		public float m00, m11;

		public static Matrix4x4 identity
		{
			get { return new Matrix4x4 { m00 = 1, m11 = 1 }; }
		}

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { m00 = s.x, m11 = s.y };
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public static Vector3 left { get { return new Vector3(-1,0,0); } }
		public static Vector3 right { get { return new Vector3(1,0,0); } }
		public float magnitude { get { return (float)System.Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z); } }
		public float this[int index] { get { return index == 0 ? this.x : index == 1 ? this.y : this.z; } }
	}

	// Only the parts that are read or set here.
	public struct Quaternion
	{
		public float y, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * System.Math.Clamp(t,0f,1f);
		}

		// Takes the short way round: the difference is brought into -180..180 first.
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			return Mathf.Lerp(a,a + (delta > 180 ? delta - 360 : delta),t);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		// max is not included.
		public static int Range(int min, int max)
		{
			return Random.generator.Next(min,max);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// A box of `size` around its object's position, for Physics.Raycast.
	public class Collider : Component
	{
		public Vector3 size;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		// The nearest active box along the ray within maxDistance; a box that the ray starts inside
		// is skipped. A miss leaves hitInfo.distance at 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach(Collider box in GameObject.scene.Where(g => g.active).Select(g => g.GetComponent<Collider>()).Where(c => c != null))
			{
				Vector3 size = box.size;
				float near = 0;
				float far = maxDistance;
				for(int i = 0; i < 3; i++)
				{
					float low = box.transform.position[i] - size[i] / 2 - origin[i];
					float high = low + size[i];
					if(direction[i] == 0)
					{
						far = low > 0 || high < 0 ? -1 : far;
					}
					else
					{
						near = System.Math.Max(near,System.Math.Min(low / direction[i],high / direction[i]));
						far = System.Math.Min(far,System.Math.Max(low / direction[i],high / direction[i]));
					}
				}
				if(near > 0 && near <= far && (hitInfo.distance == 0 || near < hitInfo.distance))
				{
					hitInfo.distance = near;
				}
			}
			return hitInfo.distance > 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
	}

	// No physics: the torques are kept, and rpm is whatever the host sets.
	public class WheelCollider : Component
	{
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play()
		{
			this.isPlaying = true;
		}

		public void Stop()
		{
			this.isPlaying = false;
		}
	}
}
