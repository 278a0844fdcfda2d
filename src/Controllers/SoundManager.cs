using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Plays game sound effects by name. Each effect has its own AudioSource on a child object
    /// named after it, so one effect can loop or be stopped without touching the others; its clip
    /// is the resource Sounds/name.
    /// </summary>
    public class SoundManager
    {
        private const string SoundsFolder = "Sounds/";

        private Transform _root;

        public void Init(Transform parent)
        {
            _root = new GameObject("Sounds").transform;
            _root.parent = parent;
        }

        /// <summary>
        /// An effect that is still playing is not restarted.
        /// </summary>
        public void PlayGameFx(string fxName, float delay = 0f, float volume = 1f, bool loop = false)
        {
            AudioSource source = GetSource(fxName);
            if (source.isPlaying)
            {
                return;
            }

            source.volume = volume;
            source.loop = loop;
            source.PlayDelayed(delay);
        }

        /// <summary>
        /// Plays the effect from the start even if it is playing, as for rapid shots.
        /// </summary>
        public void PlayGameFxForced(string fxName)
        {
            AudioSource source = GetSource(fxName);
            source.Stop();
            source.volume = 1f;
            source.loop = false;
            source.Play();
        }

        public void StopGameFx(string fxName)
        {
            GetSource(fxName).Stop();
        }

        private AudioSource GetSource(string fxName)
        {
            Transform fx = _root.Find(fxName);
            if (fx == null)
            {
                fx = new GameObject(fxName).transform;
                fx.parent = _root;
                var source = fx.gameObject.AddComponent<AudioSource>();
                source.clip = Resources.Load<AudioClip>(SoundsFolder + fxName);
                return source;
            }
            return fx.GetComponent<AudioSource>();
        }
    }
}
