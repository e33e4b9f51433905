// Stand-ins for UnityEngine.AudioClip, AudioSource and Resources. A clip's length is read from the
// MP3 with NLayer; a playing source's time runs with the frames, times its pitch.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum AudioType
    {
        MPEG = 13
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        internal static AudioClip FromMp3(string name, Stream mp3)
        {
            using (var file = new NLayer.MpegFile(mp3))
            {
                return new AudioClip { name = name, length = (float)file.Duration.TotalSeconds };
            }
        }

        public bool UnloadAudioData()
        {
            // Frees nothing and always reports success.
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool mute;
        public float time;
        public bool isPlaying { get; private set; }
        private float delay;

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            this.delay = delay;
            isPlaying = clip != null;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying) return;
            if (delay > 0)
            {
                delay -= deltaTime;
                return;
            }
            time += deltaTime * pitch;
            if (clip == null || time >= clip.length) Stop();
        }
    }

    public static class Resources
    {
        /// <summary>Loads Resources/&lt;path&gt; beside the program; an .mp3 becomes an AudioClip.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            // Only .mp3 files load, and any other file gives null, where Unity's Resources.Load
            // would return the asset of that type.
            if (file == null || !file.EndsWith(".mp3")) return null;
            using (FileStream stream = File.OpenRead(file))
            {
                return AudioClip.FromMp3(Path.GetFileName(path), stream);
            }
        }
    }
}
