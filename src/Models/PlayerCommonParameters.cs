using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models
{
    public class PlayerCommonParameters
    {
        public List<string> DefaultBlueprints;

        public float EnergyRecoverySpeed;
        public float EnergyRecoverySpeedOnBed;

        public float StartGameCycleTime;
        public int StartGameDay;

        public float CommonGameCycleTime;

        public PlayerCommonParameters()
        {
        }

        /// <summary>
        /// Reads the "PlayerInitialData" reference as JSON. Missing keys among the common
        /// parameters throw, except StartGameDay, which defaults to 118.
        /// </summary>
        public void Initialize(GameManager gameManager)
        {
            string blueprintsString = gameManager.ReferencesManager.References["PlayerInitialData"];
            JSONObject blueprints = new JSONObject(blueprintsString, -2, false, false);
            DefaultBlueprints = MyJsonHelper.GetListStringField(blueprints, "default_learned_blueprints");

            JSONObject m_data = blueprints["common_parameters"];

            EnergyRecoverySpeed = m_data["energy_recovery_speed"].n;
            EnergyRecoverySpeedOnBed = m_data["energy_recovery_speed_on_bed"].n;
            StartGameCycleTime = m_data["start_game_cycle_time"].n;
            StartGameDay = MyJsonHelper.GetIntField(m_data, "StartGameDay", 118);
            CommonGameCycleTime = m_data["common_game_cycle_time"].n;
        }

    }
}
