/*
 * Destinations that NavigationAgent.UpdatePath can choose for a creature's path.
 */
namespace Assets.Scripts.Controllers.ZoneSystem
{
    public enum PathTarget
    {
        Waypoint,
        Player,
        GoBack
    }
}
