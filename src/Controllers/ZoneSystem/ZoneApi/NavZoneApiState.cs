/*
 * Zone states; NavZone sets TrackPlayer while the player is inside.
 */
namespace Assets.Scripts.Controllers.ZoneSystem.ZoneApi
{
    public enum NavZoneApiState
    {
        None,
        TrackPlayer
    }
}
