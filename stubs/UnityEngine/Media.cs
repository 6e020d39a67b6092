// Stand-in for the Unity engine: camera, animation, sound, sprites and text, recording what they were asked to show or play.
namespace UnityEngine
{
    /// <summary>A plain orthographic projection along the camera's forward.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.camera;

        float pixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x * pixelsPerUnit + Screen.width / 2f, local.y * pixelsPerUnit + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * new Vector3(
            (position.x - Screen.width / 2f) / pixelsPerUnit, (position.y - Screen.height / 2f) / pixelsPerUnit, position.z);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.TransformDirection(Vector3.forward));
    }

    public class Animation : Behaviour
    {
        string playing;

        /// <summary>
        /// Play and CrossFade only record the name, with no fade; IsPlaying then stays true for
        /// that name until another is played, unlike Unity, where a clip stops playing at its end.
        /// </summary>
        public void Play(string animation) => playing = animation;
        public void CrossFade(string animation) => playing = animation;
        public bool IsPlaying(string animation) => playing == animation;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastOneShot;
        public float pitch = 1, volume = 1;
        public bool loop, playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        double playsFrom = double.MaxValue;

        public bool isPlaying => Time.time >= playsFrom;

        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
        public void PlayDelayed(float delay) => playsFrom = Time.time + delay;
        public void Stop() => playsFrom = double.MaxValue;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
