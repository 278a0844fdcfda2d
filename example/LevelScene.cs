/*
 * Builds the objects the level scene holds: a UI root, a sea trigger box with its water volume
 * controller, a terrain, a no-construction trigger zone and a respawn point. The GameManager is
 * added last, Host.Frame is called, and the manager is returned.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part of the level scene: the objects the scene holds. Loading the level is the
    /// game's own work, done by its GameManager.
    /// </summary>
    public static class LevelScene
    {
        public static GameManager Load()
        {
            Host.Reset();

            // DisplayManager.Init, run from the GameManager's Start, takes UIRoot.list[0], so this
            // root must exist first.
            new GameObject("UI Root").AddComponent<UIRoot>();

            var water = new GameObject("Sea");
            water.transform.position = new Vector3(0, -50, 0);
            // Centred at y -50 with height 100, the box spans y -100 to 0.
            water.AddComponent<BoxCollider>().size = new Vector3(2000, 100, 2000);
            water.GetComponent<BoxCollider>().isTrigger = true;
            water.AddComponent<WaterVolumeController>();

            var terrain = new GameObject("Terrain");
            terrain.transform.position = new Vector3(0, -30, 0);
            terrain.AddComponent<Terrain>();
            terrain.AddComponent<TerrainCollider>();

            var noBuildZone = new GameObject("NoConstructionZone");
            noBuildZone.transform.position = new Vector3(60, 0, 0);
            noBuildZone.AddComponent<BoxCollider>().size = new Vector3(20, 40, 20);
            noBuildZone.GetComponent<BoxCollider>().isTrigger = true;
            noBuildZone.AddComponent<NoConstructionZoneController>();

            var respawn = new GameObject("RespawnPosition");
            respawn.transform.position = new Vector3(1.5f, 1f, 1.5f);

            // Awake runs on AddComponent; the scene objects above already exist.
            var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
            Host.Frame();
            return gameManager;
        }
    }
}
