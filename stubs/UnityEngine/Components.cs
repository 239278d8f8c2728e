// Stand-in for the Unity engine's built-in components (not the engine): renderers, the audio
// source and the 2D box collider, with only the members that the scripts in src/ call.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class BoxCollider2D : Component
    {
    }

    // Plays no sound: it keeps time, and a clip that does not loop stops once clipLength
    // seconds, set by the scene, have passed.
    public class AudioSource : Component
    {
        public bool loop;
        public float clipLength;
        internal float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal void Advance(float seconds)
        {
            time += seconds;
            if (isPlaying && !loop && time >= clipLength)
                isPlaying = false;
        }
    }
}
