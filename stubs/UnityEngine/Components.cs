// Stand-in for the Unity engine: the built-in components, keeping the state the scripts set.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Returns the first Camera component in the scene, active or not, without checking for the
        /// MainCamera tag that Unity's Camera.main needs.
        /// </summary>
        public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
    }

    public class TrailRenderer : Component
    {
        public float time;
        public float startWidth;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect };
        }
    }

    // Anchors are not modelled: the rect is the size the object is given.
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
    }
}
