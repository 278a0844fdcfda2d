using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Sits on the level scene's GameManager object. Awake creates the managers that need nothing
    /// from the scene; Start, when the UI root and the level objects exist, sets up the display
    /// and loads the level.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public ReferencesManager ReferencesManager { get; private set; }
        public DataManager DataManager { get; private set; }
        public DisplayManager DisplayManager { get; private set; }
        public SoundManager SoundManager { get; private set; }
        public LevelManager LevelManager { get; private set; }

        private void Awake()
        {
            ReferencesManager = new ReferencesManager();
            ReferencesManager.Init();

            // Common parameters read the references, so these must be loaded first.
            DataManager = new DataManager();
            DataManager.Init(this);

            SoundManager = new SoundManager();
            SoundManager.Init(transform);

            DisplayManager = new DisplayManager();
            LevelManager = gameObject.AddComponent<LevelManager>();
        }

        private void Start()
        {
            DisplayManager.Init();
            LevelManager.LoadLevel(this);
        }
    }
}
