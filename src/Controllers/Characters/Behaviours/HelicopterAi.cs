using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Models;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Utility;

namespace Assets.Scripts.Controllers.Characters.Behaviours
{
    /// <summary>
    /// Awake fetches both components with GetComponent and uses them unchecked, so these attributes
    /// make sure they are present.
    /// </summary>
    [RequireComponent(typeof(HelicopterController))]
    [RequireComponent(typeof(FieldOfView))]
    public class HelicopterAi : MonoBehaviour
    {
        // this is a basic AI for flying the helicopter along a pre-defined route (waypoints).

        [SerializeField] private float m_RollSensitivity = .2f; // How sensitively the AI uses rolling to bank into turns
        [SerializeField] private float m_PitchSensitivity = .5f; // How sensitively the AI uses pitching to gain/lose altitude
        [SerializeField] private float m_LateralWanderDistance = 5; // the distance the AI wanders from the direct centre line
        [SerializeField] private float m_LateralWanderSpeed = 0.11f; // the speed at which the AI wanders from the direct centre line
        [SerializeField] private float m_MaxClimbAngle = 45; // The max pitch angle the AI will attempt
        [SerializeField] private float m_MaxRollAngle = 45; // The max roll angle the AI will attempt
        [SerializeField] private float m_SpeedEffect = 0.01f; // How much the speed of the aeroplane effects the flightcharacteristics.
        //   i.e. the faster it goes, the more out of control it is!
        [SerializeField] private float m_TakeoffHeight = 20f; // the height the AI will fly at after taking off automatically
        [SerializeField] private Transform m_Target; // The helicopter attack target
        
        public List<WaypointCircuit> PathsCircuits;

        private HelicopterController m_HelicopterController; // The helicopter controller that is used to actually fly the helicopter
        private FieldOfView m_FieldOfView;

        private float m_RandomPerlin; // Used for generating random point
        private bool m_TakenOff; // Has the autopilot been taken off yet?
        private WaypointProgressTracker _progressTracker;
        private bool _droneEventStopping;
        
        //time that is required to detect player
        public float agrTime = 3f;
        
        //player was detected
        [SerializeField]
        public bool TargetDetected;

        //attack mode allowed?
        [SerializeField]
        public bool ReadyToAttack;

        [Range(0,100)] 
        public float SuccesAttackChance;

        public GameObject ExplosionPrefab;
        [Range(0,60)]
        public float AttackTime;
        
        
        /// <summary>
        /// Written by DetectTarget and reused by the attack raycast. With several detected targets
        /// it holds the direction to the last one in the list.
        /// </summary>
        private Vector3 _dirToTarget;
        [SerializeField] public PlayerViewController Player;
        private Coroutine _attackCoroutine;
        private float attackTimer;
        private float sightTimer;
        private const float EXPLOSION_MAX_DAMAGE = 3f;
        private const float EXPLOSION_SPHERE_RAD = 10f;
        private const float MAX_EXPLOSION_SQR_DISTANCE = 400f;

        private void Awake()
        {
            m_HelicopterController = GetComponent<HelicopterController>();
            m_FieldOfView = GetComponent<FieldOfView>();
            _progressTracker = GetComponent<WaypointProgressTracker>();
            // Per-instance offset on the second Perlin axis, so several helicopters wander along
            // different curves.
            m_RandomPerlin = UnityEngine.Random.Range(0f, 100f);
        }
        
        private void Update()
        {
            // After StopFlying the helicopter keeps flying until it is at least 400 units from the
            // player. It then deactivates itself and clears the flag, so a later StartFlying
            // begins fresh.
            if (_droneEventStopping && Vector3.Distance(transform.position, Player.CachedTransform.position) >= MAX_EXPLOSION_SQR_DISTANCE)
            {
                gameObject.SetActive(false);
                _droneEventStopping = false;
            }
            
            // Detection runs before the attack so that ReadyToAttack and _dirToTarget reflect this
            // frame.
            DetectTarget();
            
            AttackTarget();
        }

        private void FixedUpdate()
        {
            if (m_Target != null)
            {
                // Calculate an offset based upon noise at a constant speed.
                // This means we get small random deviation from our path over time
                Vector3 wanderOffSet = transform.right*
                                       (Mathf.PerlinNoise(Time.time*m_LateralWanderSpeed, m_RandomPerlin)*2f - 1f)*
                                       m_LateralWanderDistance;

                // Perlin output in 0..1 is mapped to -1..1, so the aim point shifts at most
                // m_LateralWanderDistance (5 by default) to either side.
                var targetPos = m_Target.position + wanderOffSet;
                // In local space x is right, y is up and z is forward, so the Atan2 angles below
                // are relative to the current heading. A local target of (10, 0, 10) gives a yaw
                // of pi/4.
                var localTarget = transform.InverseTransformPoint(targetPos);
                // 3. calculate the steering controls required to position the aeroplane towards the target, using the yaw, and pitch angles

                // calculate the yaw angle required to head towards the target
                var desiredYawAngle = Mathf.Atan2(localTarget.x, localTarget.z);
                // calculate the pitch angle require to gain/lose altitude
                var desiredPitchAngle = -Mathf.Atan2(localTarget.y, localTarget.z);
                
                // clamp them to constraints
                desiredPitchAngle = Mathf.Clamp(desiredPitchAngle, -m_MaxClimbAngle*Mathf.Deg2Rad,
                    m_MaxClimbAngle*Mathf.Deg2Rad);
                //needed pitch offset
                var pitchOffset = desiredPitchAngle - m_HelicopterController.PitchAngle;

                //pitch force
                float pitchForce = pitchOffset * m_PitchSensitivity;
                
                //clamp max roll angle
                var desiredRollAngle = Mathf.Clamp(desiredYawAngle, -m_MaxRollAngle*Mathf.Deg2Rad,
                    m_MaxRollAngle*Mathf.Deg2Rad);
                
                //5. Plane control forces stay at zero until takeoff
                float desiredYaw = 0;
                // Before takeoff, yaw and roll stay zero, so only pitch acts while climbing past
                // m_TakeoffHeight.
                float rollForce = 0;

                //if we not flying yet
                if (m_TakenOff == false)
                {
                    //if we exceed min takeoff height, takeoff
                    if (m_HelicopterController.Altitude > m_TakeoffHeight)
                    {
                        // This latches. Reset is the only shown way back to false.
                        m_TakenOff = true;
                    }
                }
                else
                {
                    //in this mode we just turn roll to the side we need
                    desiredYaw = desiredYawAngle;
                    //and then calculate force with old roll angle
                    rollForce = -(m_HelicopterController.RollAngle - desiredRollAngle) * m_RollSensitivity;
                }

                // the amounts applied to the pitch, yaw, and roll depend partially on the speed of the aeroplane too
                var planeForceEffect = 1f + m_HelicopterController.ForwardSpeed*m_SpeedEffect;
                // At ForwardSpeed 50 and m_SpeedEffect 0.01 the factor is 1.5, so all three
                // commands grow by half.
                rollForce *= planeForceEffect;
                pitchForce *= planeForceEffect;
                desiredYaw *= planeForceEffect;

                //6. Now the calculated values are sent to the controller that is needed to move the helicopter

                m_HelicopterController.Move(rollForce, pitchForce, desiredYaw, 0.5f,
                    TargetDetected);
            }
            else
            {
                // Without a target every input is zero and the detected flag passed on is false.
                m_HelicopterController.Move(0, 0, 0, 0f, false);
            }
        }

        /// <summary>
        /// Unity also calls a method with this name in the editor when the component is added or
        /// reset.
        /// </summary>
        public void Reset()
        {
            m_TakenOff = false;
        }
        
        public void SetTarget(Transform target)
        {
            m_Target = target;
        }

        /// <summary>
        /// Player and at least one entry in PathsCircuits must be set before this is called.
        /// </summary>
        public void StartFlying()
        {
            //Select the best path and set the drone at the farthest waypoint of it
            WaypointCircuit circuit = ChooseNearestPath();
            SetDronePosition(circuit);
            
            
            //activate drone go game object
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Spawns at the waypoint farthest from the player, and 300 units higher if even that one
        /// is under 500 units away. With no waypoints, or all of them at the player's position, the
        /// spawn point stays at the world origin.
        /// </summary>
        private void SetDronePosition(WaypointCircuit path)
        {
            Vector3 posToLeave = new Vector3();
            float maxDistance = 0;
            
            foreach (var waypoint in path.Waypoints)
            {
                float distance = Vector3.Distance(Player.CachedTransform.position, waypoint.position);

                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    posToLeave = waypoint.position;
                }
            }

            if (maxDistance < 500)
            {
                posToLeave.y += 300;
            }
            
            transform.position = posToLeave;
        }

        
        /// <summary>
        /// Check all paths circuits, find the one with the waypoint nearest
        /// to the player and assign it to the progress tracker.
        /// </summary>
        private WaypointCircuit ChooseNearestPath()
        {
            // PathsCircuits[0] is the fallback. A path wins through its single nearest waypoint,
            // and only waypoints closer than 100000 units can replace the fallback.
            var result = PathsCircuits[0];
            var nearestDistance = 100000f;
            
            for (int i = 0; i < PathsCircuits.Count; i++)
            {
                WaypointCircuit path = PathsCircuits[i];

                for (int j = 0; j < path.Waypoints.Length; j++)
                {
                    Transform point = path.Waypoints[j];
                    var distanceToWaypoint = Vector3.Distance(Player.CachedTransform.position, point.position);
                    
                    if (distanceToWaypoint < nearestDistance)
                    {
                        result = path;
                        nearestDistance = distanceToWaypoint;
                    }
                }
            }
            
            _progressTracker.SetWaypointCircuit(result);

            return result;
        }

        public void StopFlying()
        {
            _droneEventStopping = true;
        }

        private void DetectTarget()
        {
            // TargetDetected is true for anything in the field of view. ReadyToAttack additionally
            // needs the ray to reach an object named "Player".
            if (m_FieldOfView.DetectedTargetsList.Count > 0)
            {
                TargetDetected = true;
                
                for (int i = 0; i < m_FieldOfView.DetectedTargetsList.Count; i++)
                {
                    Transform target = m_FieldOfView.DetectedTargetsList[i];
                    _dirToTarget = (target.position - transform.position).normalized;
                
                    RaycastHit hitInfo;
                    if (Physics.Raycast(new Ray(transform.position, _dirToTarget), out hitInfo) && hitInfo.transform.gameObject.name == "Player")
                    {
                        // Unobstructed view time accumulates up to agrTime. With the default of 3,
                        // attacks unlock after about 3 s of sight, and stay unlocked until the
                        // view list empties.
                        if (sightTimer < agrTime)
                        {
                            sightTimer += Time.deltaTime;
                        }
                        else
                        {
                            sightTimer = agrTime;
                            ReadyToAttack = true;
                        }
                    }
                }
            }
            else
            {
                TargetDetected = false;
                ReadyToAttack = false;
                
                // The timer decays at the same rate it grew, so a brief loss of view only partly
                // undoes the progress.
                if (sightTimer > 0)
                {
                    sightTimer -= Time.deltaTime;
                }
                else
                {
                    sightTimer = 0;
                }
            }
        }
        
        /// <summary>
        /// Every AttackTime seconds while ready, one roll against SuccesAttackChance is made. At 25
        /// roughly one window in four fires, and only if the ray hits the player's own GameObject.
        /// An AttackTime of 0 rolls every frame.
        /// </summary>
        private void AttackTarget()
        {
            if (ReadyToAttack)
            { //Do the attack
                attackTimer += Time.deltaTime;
                
                if (attackTimer >= AttackTime)
                {
                    attackTimer = 0;
                    
                    if (UnityEngine.Random.Range(0f, 100f) <= SuccesAttackChance)
                    {
                        RaycastHit hitInfo;
                        if (Physics.Raycast(new Ray(transform.position, _dirToTarget), out hitInfo))
                        {
                            if (hitInfo.transform.gameObject == Player.gameObject)
                            {
                                // Rockets can overlap. The field only keeps the most recent
                                // coroutine.
                                _attackCoroutine = StartCoroutine(AttackCoroutine());
                            }
                        }
                    }
                }
            }
            else
            {
                attackTimer = 0;
            }
        }

        /// <summary>
        /// The sound plays first. The hit is placed 1.5 s later around where the player is at that
        /// moment.
        /// </summary>
        private IEnumerator AttackCoroutine()
        {
            Player.GameManager.SoundManager.PlayGameFx("rocket_blast", 0f, 1f, false);
            yield return new WaitForSeconds(1.5f);
            // The centre is 5 units ahead of the camera's view, plus a random offset of up to 10
            // units, then snapped to 0.5 above the terrain.
            var pos =  Player.CachedTransform.position + Player.PlayerCamera.transform.forward * EXPLOSION_SPHERE_RAD * 0.5f + UnityEngine.Random.insideUnitSphere * EXPLOSION_SPHERE_RAD;
            pos.y = Terrain.activeTerrain.SampleHeight(pos) + 0.5f;
            // Damage falls off linearly with squared distance. At 0 units it is 3; at 10 units it
            // is (400 - 100) * 3 / 400 = 2.25; at 20 units it is 0.
            Player.MakeDamage((MAX_EXPLOSION_SQR_DISTANCE - (Player.CachedTransform.position - pos).sqrMagnitude) * EXPLOSION_MAX_DAMAGE / MAX_EXPLOSION_SQR_DISTANCE);
            Instantiate(ExplosionPrefab, pos, Quaternion.identity);
            _attackCoroutine = null;
        }

        private void OnDestroy()
        {
            // Cancels explosions still waiting out their delay when the helicopter is destroyed.
            StopAllCoroutines();
        }
    }
}
