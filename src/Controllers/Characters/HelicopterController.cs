using UnityEngine;

namespace Assets.Scripts.Controllers.Characters
{
    /// <summary>
    /// Flies a helicopter kinematically, as HelicopterAi steers it. Roll and pitch inputs turn the
    /// attitude, yaw turns the heading, throttle sets the forward speed. Angles are in radians: a
    /// positive pitch is nose down and a positive roll is banked to the right.
    /// </summary>
    public class HelicopterController : MonoBehaviour
    {
        public float MaxForwardSpeed = 40;
        /// <summary>
        /// Part of the speed difference made up per second.
        /// </summary>
        public float Acceleration = 0.5f;
        public float RollEffect = 5;
        public float PitchEffect = 2;
        public float YawEffect = 2;
        /// <summary>
        /// Part of the throttle speed kept while a target is detected: it slows down over its target.
        /// </summary>
        public float DetectedSpeedFactor = 0.5f;

        public float Altitude { get; private set; }
        public float ForwardSpeed { get; private set; }
        public float PitchAngle { get; private set; }
        public float RollAngle { get; private set; }

        private float _heading;

        private void Awake()
        {
            _heading = transform.eulerAngles.y * Mathf.Deg2Rad;
        }

        public void Move(float roll, float pitch, float yaw, float throttle, bool targetDetected)
        {
            var dt = Time.deltaTime;
            RollAngle += roll * RollEffect * dt;
            PitchAngle += pitch * PitchEffect * dt;
            _heading += yaw * YawEffect * dt;
            var speed = throttle * MaxForwardSpeed * (targetDetected ? DetectedSpeedFactor : 1f);
            ForwardSpeed = Mathf.Lerp(ForwardSpeed, speed, Acceleration * dt);

            transform.rotation = Quaternion.Euler(PitchAngle * Mathf.Rad2Deg, _heading * Mathf.Rad2Deg,
                -RollAngle * Mathf.Rad2Deg);
            transform.position += transform.forward * (ForwardSpeed * dt);
            var terrain = Terrain.activeTerrain;
            Altitude = transform.position.y - terrain.SampleHeight(transform.position) - terrain.transform.position.y;
        }
    }
}
