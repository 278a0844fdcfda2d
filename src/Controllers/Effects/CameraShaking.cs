using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Controllers.Effects
{
    /// <summary>
    /// Shakes the player's camera pivot for a moment (on damage); the shake fades out and the
    /// pivot returns to its rest position.
    /// </summary>
    public class CameraShaking : MonoBehaviour
    {
        public float Duration = 0.3f;
        public float Amplitude = 0.1f;

        private Transform _pivot;
        private Vector3 _restPosition;
        private Coroutine _shakeCoroutine;

        public void Shake()
        {
            if (_shakeCoroutine != null)
                StopCoroutine(_shakeCoroutine);
            else
            {
                _pivot = GetComponent<FpsControls>().CameraPivot;
                _restPosition = _pivot.localPosition;
            }

            _shakeCoroutine = StartCoroutine(ShakeCoroutine());
        }

        private IEnumerator ShakeCoroutine()
        {
            float time = 0;
            while (time < Duration)
            {
                time += Time.deltaTime;
                _pivot.localPosition = _restPosition + Random.insideUnitSphere * (Amplitude * (1 - time / Duration));
                yield return null;
            }

            _pivot.localPosition = _restPosition;
            _shakeCoroutine = null;
        }
    }
}
