// Stand-in for Unity's built-in components and assets (UnityEngine): Camera, Renderer, SpriteRenderer, Sprite,
// TextMesh, LineRenderer, Material, Animator, ParticleSystem, AudioSource, AudioClip, Collider2D, BoxCollider2D.
// They draw and sound nothing: they keep what the scripts set (in serialized fields, so Instantiate copies it).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        // The first active, enabled camera whose object is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component c in go.components)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && cam.enabled && !cam.destroyed)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        Material m_Material;
        bool ownMaterial;

        // As in Unity, the first access makes the renderer its own copy of the material.
        public Material material
        {
            get
            {
                // The copy keeps the source's name, whereas Unity gives the renderer's own
                // instance the name with " (Instance)" appended.
                if (!ownMaterial)
                {
                    m_Material = m_Material == null ? new Material() : new Material(m_Material);
                    ownMaterial = true;
                }
                return m_Material;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    // A blank placeholder: a name and a size in pixels.
    public class Sprite : Object
    {
        Rect rect;
        float ppu;

        internal Sprite()
        {
        }

        // Stand-in only: a sprite of that name and pixel size.
        public static Sprite Create(string name, Vector2 size, float pixelsPerUnit = 100f)
        {
            Sprite s = new Sprite();
            s.objectName = name;
            s.rect = new Rect(size.x, size.y);
            s.ppu = pixelsPerUnit;
            return s;
        }

        public Rect textureRect
        {
            get { return rect; }
        }

        public float pixelsPerUnit
        {
            get { return ppu; }
        }

        public Bounds bounds
        {
            get { return new Bounds(new Vector3(rect.width / ppu, rect.height / ppu, 0)); }
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField]
        Vector3[] m_Positions = new Vector3[2];

        public void SetPositions(Vector3[] positions)
        {
            System.Array.Copy(positions, m_Positions, Mathf.Min(positions.Length, m_Positions.Length));
        }

        public Vector3 GetPosition(int index)
        {
            return m_Positions[index];
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material()
        {
            objectName = "Default-Material";
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            objectName = source.objectName;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : new Color(0, 0, 0, 0);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        [SerializeField]
        string m_State = string.Empty;

        /// <summary>
        /// The state changes at once and speed has no effect, so GetCurrentAnimatorStateInfo
        /// reports the new state straight after Play; in Unity, Play takes effect at the animator's
        /// next update.
        /// </summary>
        public void Play(string stateName)
        {
            m_State = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        /// <summary>
        /// Only the exact state name matches here, while Unity also accepts the name with its layer
        /// prefix.
        /// </summary>
        public bool IsName(string name)
        {
            return name == state;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField]
        bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        /// <summary>
        /// isPlaying stays true for good after Play, while Unity's stops once a non-looping system
        /// has finished.
        /// </summary>
        public void Play()
        {
            m_Playing = true;
        }
    }

    // Plays nothing; isPlaying turns false once the clip's length of game time has passed (unless loop).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        double startTime;

        public bool isPlaying
        {
            get
            {
                return playing && clip != null && isActiveAndEnabled
                    && (loop || Engine.time - startTime < clip.length - 1e-6);
            }
        }

        public void Play()
        {
            playing = clip != null && isActiveAndEnabled;
            startTime = Engine.time;
        }

        public void Stop()
        {
            playing = false;
        }

        void OnDisable()
        {
            playing = false;
        }
    }

    public class AudioClip : Object
    {
        float seconds;

        internal AudioClip()
        {
        }

        // A silent clip of lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.objectName = name;
            clip.seconds = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }

        public float length
        {
            get { return seconds; }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }
}
