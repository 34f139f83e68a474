// Stand-in for Unity's engine (UnityEngine): art, camera, particles and audio as blank placeholders. Nothing is drawn or
// sounded; what a player would hear is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        [SerializeField] public bool enabled = true;
        [SerializeField] public string sortingLayerName = "Default";
        bool? visible;

        /// <summary>OnBecameInvisible once each time an object leaves Camera.main's view.</summary>
        internal static void CheckVisibility()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            // Only Camera.main is tested, as an orthographic box around its position, and a
            // renderer without a Collider2D counts as a single point; Unity tests the renderer's
            // own bounds against every camera.
            float halfH = cam.orthographicSize, halfW = halfH * Screen.width / Screen.height;
            Vector3 c = cam.transform.position;
            foreach (var r in Engine.LiveComponents<Renderer>().ToArray())
            {
                if (!r.enabled) continue;
                var box = r.GetComponent<Collider2D>();
                Bounds b = box != null ? box.bounds : new Bounds(r.transform.position, Vector3.zero);
                bool now = b.max.x >= c.x - halfW && b.min.x <= c.x + halfW && b.max.y >= c.y - halfH && b.min.y <= c.y + halfH;
                bool was = r.visible ?? now;
                r.visible = now;
                if (was && !now)
                    foreach (var mb in r.GetComponents<MonoBehaviour>())
                        if (mb.awoken && !mb.destroyed) Engine.Call(mb, "OnBecameInvisible");
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite shown;
        public Sprite sprite { get { return shown; } set { shown = Engine.ShowSprite(gameObject, shown, value); } }
    }

    public class Camera : Behaviour
    {
        [SerializeField] public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.LiveComponents<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] public float startLifetime = 1f;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] public AudioClip clip;
        [SerializeField] public float volume = 1f;

        public void Play()
        {
            // The clip's name is printed instead of any audio being played, and volume is ignored.
            if (clip != null && isActiveAndEnabled) Engine.Print("[sound] " + clip.name);
        }
    }
}
