/*
 * Runs a hook on a rope as a state machine over HookState. An attack click while the hook is in
 * hand detaches it and throws it along the camera's centre ray, with its height handled as a
 * simple ballistic arc. ManualUpdate moves the hook each frame and switches to EndPoint once
 * HookFlightController reports it. A second click pulls the hook back horizontally until it is
 * within 3 units of the weapon placer. The hooked items are then picked up and the hook is
 * reattached. Quick slot selection stays locked from the throw until the return.
 */
using Assets.Scripts.Controllers.PlayerActions;
using Assets.Scripts.Models.PlayerItems.HandsControllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;

namespace Assets.Scripts.Models.PlayerItems.ItemControllers
{
    public class RaftHookController : BaseItemController
    {
        private RaftNoHands _raftHands;

        private Vector3 _currentHookPos;
        private Vector3 _currentHookDirection;
        /// <summary>
        /// Controller-side state; HookFlightController keeps its own copy through SetHookState, and
        /// only its switch to EndPoint is read back.
        /// </summary>
        public HookState HookState;
        private HookFlightController _hookFlightController;
        private float _vertPos;
        private float _vertSpeed;

        private LineRenderer _rope;
        /// <summary>
        /// Forward speed in units per second; the return uses 60% of it, 12 units per second.
        /// </summary>
        private float _speed = 20;

        protected override void OnControllerEnable()
        {
            base.OnControllerEnable();

            Player.Interface.MainHud.SwitchHudMode( MainHudMode.Simple );

            _raftHands = HandsController as RaftNoHands;
            // Every enable starts with the hook in hand, whatever state it was left in.
            HookState = HookState.InHand;
            _hookFlightController = _raftHands.Weapon.GetComponentInChildren<HookFlightController>();
            if ( _rope == null )
            {
                PrepareLine();
            }
            _rope.enabled = true;
        }

        protected override void OnItemWasSelected( Controllers.World.Base.ItemHolder itemHolder )
        {
        }

        public override void AttackClicked()
        {
            base.AttackClicked();

            if ( HookState == HookState.InHand )
            {
                Player.Interface.QuickslotsPanel.SetLockSelection( true );

                Ray ray = Player.PlayerCamera.ViewportPointToRay( new Vector3( 0.5f, 0.5f, 0 ) );
                _currentHookDirection = ray.direction;

                // Initial upward speed is 10 times the aim's vertical component: aiming 30 degrees
                // up gives 0.5 × 10 = 5.
                _vertSpeed = _currentHookDirection.normalized.y * 10;
                HookState = HookState.FlyForward;
                _hookFlightController.SetHookState( HookState.FlyForward );
                // Unparenting lets the hook move in world space instead of following the hands.
                _raftHands.Weapon.transform.parent = null;
                _vertPos = _raftHands.Weapon.transform.position.y;
                Vector3 localEul = _raftHands.Weapon.transform.localRotation.eulerAngles;
                // Tilts the hook 70 degrees about its local x axis for the flight; reattaching
                // resets the rotation to identity.
                localEul.x += 70;
                _raftHands.Weapon.transform.localRotation = Quaternion.Euler( localEul );
            }

            // This check follows the InHand one, but a throw has already set FlyForward, so one
            // click cannot both throw and recall.
            if ( HookState == HookState.EndPoint )
            {
                HookState = HookState.GoBackward;
                _hookFlightController.SetHookState( HookState.GoBackward );
            }
        }

        public override void ManualUpdate(float deltaTime)
        {
            base.ManualUpdate(deltaTime);

            if ( HookState == HookState.InHand )
            {
                if ( _rope.enabled )
                {
                    _rope.enabled = false;
                }
            }

            if ( HookState == HookState.FlyForward )
            {
                if ( !_rope.enabled )
                {
                    _rope.enabled = true;
                }
                // Gravity scaled by 0.3 gives 2.94 units/s² downward; with a start speed of 5, the
                // hook rises for about 1.7 seconds.
                _vertSpeed -= deltaTime * 9.8f * 0.3f;
                _vertPos += _vertSpeed * deltaTime;
                _currentHookPos = _raftHands.Weapon.transform.position;
                _currentHookPos += _currentHookDirection * _speed * deltaTime;
                // The forward step's y part is discarded; height comes only from _vertPos.
                _currentHookPos.y = _vertPos;
                _raftHands.Weapon.transform.position = _currentHookPos;
                Vector3 weaponPlacerPos = _raftHands.WeaponPlacer.transform.position;
                float distance = (_currentHookPos - weaponPlacerPos).magnitude;
                _rope.SetPosition( 0, weaponPlacerPos );
                _rope.SetPosition( 1, _raftHands.WeaponEndPoint.transform.position );
                // The texture repeats twice per unit of rope.
                _rope.material.SetTextureScale( "_MainTex", new Vector2( distance * 2, 1 ) );

                // The state blocks are separate ifs, so reaching EndPoint here also runs the
                // EndPoint block in the same frame.
                if ( _hookFlightController.HookState == HookState.EndPoint )
                {
                    HookState = HookState.EndPoint;
                }
            }

            if ( HookState == HookState.EndPoint )
            {
                if ( !_rope.enabled )
                {
                    _rope.enabled = true;
                }
                _rope.SetPosition( 0, _raftHands.WeaponPlacer.transform.position );
                _rope.SetPosition( 1, _raftHands.WeaponEndPoint.transform.position );
            }

            if ( HookState == HookState.GoBackward )
            {
                if ( !_rope.enabled )
                {
                    _rope.enabled = true;
                }

                _currentHookPos = _raftHands.Weapon.transform.position;
                Vector3 weaponPlacerPos = _raftHands.WeaponPlacer.transform.position;
                Vector3 toPlacer = weaponPlacerPos - _currentHookPos;
                // Flattening the direction makes the return horizontal, so the hook keeps its
                // height while coming back.
                toPlacer.y = 0;
                _currentHookPos += toPlacer.normalized * _speed * 0.6f * deltaTime;
                _raftHands.Weapon.transform.position = _currentHookPos;

                _rope.SetPosition( 0, _raftHands.WeaponPlacer.transform.position );
                _rope.SetPosition( 1, _raftHands.WeaponEndPoint.transform.position );

                // The return ends on the sum of the x and z distances: dx 2 and dz 0.5 give 2.5,
                // which is under the limit of 3.
                if ( Mathf.Abs( weaponPlacerPos.x - _currentHookPos.x ) + Mathf.Abs( weaponPlacerPos.z - _currentHookPos.z ) < 3f )
                {
                    HookState = HookState.InHand;
                    _hookFlightController.SetHookState( HookState.InHand );
                    foreach ( var item in _hookFlightController.HookedItems )
                    {
                        Player.TouchItemPicker.PickItem( item );
                    }
                    // Clearing after picking keeps these items from being picked again after the
                    // next throw.
                    _hookFlightController.HookedItems.Clear();
                    Player.Interface.QuickslotsPanel.SetLockSelection( false );
                    _raftHands.Weapon.transform.parent = _raftHands.WeaponPlacer.transform;
                    _raftHands.Weapon.transform.localPosition = Vector3.zero;
                    _raftHands.Weapon.transform.localRotation = Quaternion.identity;
                }
            }
        }

        protected override void OnControllerDisable()
        {
            base.OnControllerDisable();
            _rope.enabled = false;
        }

        private void OnDestroy()
        {
            if ( _rope != null )
            {
                Destroy( _rope.gameObject );
            }
        }

        private void PrepareLine()
        {
            GameObject ropeGameObject = new GameObject();
            ropeGameObject.transform.position = Vector3.zero;
            ropeGameObject.AddComponent<LineRenderer>();
            _rope = ropeGameObject.GetComponent<LineRenderer>();
            // Copying the material lets SetTextureScale change this rope alone rather than the
            // shared material.
            _rope.material = new Material( _raftHands.CustomMaterial );
            _rope.SetWidth( 0.05f, 0.05f );
        }
    }
}
