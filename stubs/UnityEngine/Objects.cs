// Stand-in for Unity's objects, GameObjects and components: only the members that src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; } = string.Empty;

        // A copy named "…(Clone)" with the original's transform, its own material, collider and audio source.
        public static Object Instantiate(Object original)
        {
            // Only GameObjects can be copied, since other objects fail this cast. Unlike Unity,
            // the copy gets no children and no scripts, and of the other components only those
            // named below.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.renderer != null)
                copy.AddComponent<Renderer>().material = new Material(source.renderer.material);
            if (source.collider != null)
                ((Collider)copy.AddComponent(source.collider.GetType())).isTrigger = source.collider.isTrigger;
            if (source.audio != null)
                copy.AddComponent<AudioSource>().clip = source.audio.clip;
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // A GameObject leaves the scene and its parent at the end of the frame, a texture is freed at once;
        // other objects need no freeing here.
        public static void Destroy(Object obj)
        {
            // A texture goes at once, whereas Unity delays every Destroy until after the current
            // Update loop.
            if (obj is Texture t)
                Engine.Textures.Remove(t);
            if (obj is GameObject g && !Engine.destroyed.Contains(g))
                Engine.destroyed.Add(g);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Scene.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public static GameObject Find(string name)
        {
            return Engine.Scene.FirstOrDefault(g => g.activeSelf && g.name == name);
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, children stay active when a parent is deactivated, because the engine
            // checks only each object's own activeSelf.
            activeSelf = value;
        }

        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
            return AddComponent(type);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake", null);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        // Calls the method on the object's behaviours, passing the argument where the method takes one.
        public void SendMessage(string methodName, object value = null)
        {
            // Unity by default logs an error when no behaviour has the method. Here a missing
            // receiver is skipped without a word.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Collider collider { get { return gameObject.collider; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// This is a plain world position: setting parent, or moving the parent, never moves the
        /// child here, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Adds to the Euler angles, rather than turning about the object's local axes as
            // Unity's Rotate does.
            rotation.eulerAngles = rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine, this);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public static void print(object message)
        {
            Engine.Log(message?.ToString());
        }

        // A message by name, as Unity sends Start, Update, OnGUI, OnMouseDown and the like.
        internal object Call(string methodName, object value)
        {
            (Type, string) key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Engine.Log("Error in " + GetType().Name + "." + methodName + ": " + e.InnerException.Message);
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public bool isGrounded;
        public Vector3 velocity;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;

        public void Play()
        {
            PlayOneShot(clip);
        }

        /// <summary>
        /// Nothing is played: Play and PlayOneShot only log the clip's name, and volume, pitch and
        /// volumeScale are ignored.
        /// </summary>
        public void PlayOneShot(AudioClip sound, float volumeScale = 1f)
        {
            Engine.Log("sound: " + sound.name);
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
        }

        public void SetColor(string propertyName, Color value)
        {
            // Only _Color is kept, while Unity's SetColor sets any named property.
            if (propertyName == "_Color")
                color = value;
        }

        public void SetTextureScale(string propertyName, Vector2 scale)
        {
            if (propertyName == "_MainTex")
                mainTextureScale = scale;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            Engine.Textures.Add(this);
        }
    }
}
