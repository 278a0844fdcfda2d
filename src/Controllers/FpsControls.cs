using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// First-person mover. Walks (Speed 4, sprint 8), jumps and falls with the CharacterController.
    /// In water mode (InWaterMode, set by the PlayerSwimController, or UnderWaterMode) it swims:
    /// forward follows the camera, so looking down dives, and the water lifts an idle player until
    /// the camera floats at the surface. The body turns left and right, the camera pivot (a child
    /// holding the Camera) up and down. It tells the player when the camera goes under the water
    /// surface and when it comes back up.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class FpsControls : MonoBehaviour
    {
        public Transform CameraPivot;

        public float Speed = 4f;
        public float JumpSpeed = 5f;
        public float Gravity = 15f;
        public float SwimSpeedFactor = 0.5f;
        public float LookSpeed = 90f;

        /// <summary>
        /// Height of the camera above the water surface while floating.
        /// </summary>
        public float FloatHeight = 0.2f;

        public bool RunMode;
        public bool Jump;
        public bool Locked;
        public bool PcControlsMode;
        public bool InWaterMode;
        public bool UnderWaterMode;

        /// <summary>
        /// Movement input of the active controls: x strafes, y goes forward, each -1 to 1.
        /// </summary>
        public Vector2 MoveInput;

        /// <summary>
        /// Look input of the active controls: x turns right, y looks up, each -1 to 1.
        /// </summary>
        public Vector2 LookInput;

        public CharacterController CharacterContr { get; private set; }

        private PlayerViewController _player;
        private WaterVolumeController[] _waterVolumes;
        private float _verticalSpeed;
        private float _pitch;

        public void Initialize()
        {
            CharacterContr = GetComponent<CharacterController>();
            _player = GetComponent<PlayerViewController>();
            _waterVolumes = FindObjectsOfType<WaterVolumeController>();
        }

        private void Update()
        {
            var deltaTime = Time.deltaTime;
            var input = Locked ? Vector2.zero : MoveInput;
            var jump = Jump && !Locked;
            Jump = false;
            if (input.sqrMagnitude > 1)
                input = input.normalized;

            if (!Locked)
                Look(deltaTime);

            Vector3 move;
            var water = InWaterMode || UnderWaterMode ? GetWaterBelow(CameraPivot.position) : null;
            if (water != null)
            {
                move = CameraPivot.TransformDirection(new Vector3(input.x, 0, input.y)) * (Speed * SwimSpeedFactor);
                // Above the floating height the player falls; below it the water brakes the fall and,
                // while the player does not swim, lifts the player at up to 2 units/s.
                var depth = water.SurfaceHeight + FloatHeight - CameraPivot.position.y;
                if (jump)
                    _verticalSpeed = JumpSpeed;
                else if (depth < -0.5f)
                    _verticalSpeed -= Gravity * deltaTime;
                else
                    _verticalSpeed = Mathf.MoveTowards(_verticalSpeed, Mathf.Clamp(depth * 2f, -2f, input.sqrMagnitude > 0 ? 0f : 2f), 15f * deltaTime);
            }
            else
            {
                move = transform.TransformDirection(new Vector3(input.x, 0, input.y)) * Speed;
                if (CharacterContr.isGrounded)
                    _verticalSpeed = jump ? JumpSpeed : -1f;
                else
                    _verticalSpeed -= Gravity * deltaTime;
            }

            move.y += _verticalSpeed;
            CharacterContr.Move(move * deltaTime);

            UpdateUnderWaterMode();
        }

        private void Look(float deltaTime)
        {
            if (LookInput.x != 0)
                transform.rotation = transform.rotation * Quaternion.Euler(0, LookInput.x * LookSpeed * deltaTime, 0);

            if (LookInput.y != 0)
            {
                _pitch = Mathf.Clamp(_pitch - LookInput.y * LookSpeed * deltaTime, -80f, 80f);
                CameraPivot.localRotation = Quaternion.Euler(_pitch, 0, 0);
            }
        }

        private void UpdateUnderWaterMode()
        {
            var underWater = false;
            foreach (var water in _waterVolumes)
                underWater |= water != null && water.Contains(CameraPivot.position);
            if (underWater == UnderWaterMode || _player.IsDead)
                return;

            UnderWaterMode = underWater;
            _player.SetUnderwaterMode(underWater);
        }

        private WaterVolumeController GetWaterBelow(Vector3 point)
        {
            foreach (var water in _waterVolumes)
            {
                if (water != null && water.Covers(point))
                    return water;
            }

            return null;
        }
    }
}
