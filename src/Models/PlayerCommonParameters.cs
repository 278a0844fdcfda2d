/*
 * Loads shared player settings from the "PlayerInitialData" reference text, which Initialize
 * parses as JSON. The settings cover default blueprints, energy recovery rates and game cycle
 * timing.
 */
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
        /// Requires the reference to exist and the common_parameters object to hold the four
        /// numeric keys read with the indexer. The fields keep their default values until this
        /// runs.
        /// </summary>
        public void Initialize(GameManager gameManager)
        {
            string initialDataText = gameManager.ReferencesManager.References["PlayerInitialData"];
            JSONObject initialData = new JSONObject(initialDataText, -2, false, false);
            DefaultBlueprints = MyJsonHelper.GetListStringField(initialData, "default_learned_blueprints");

            JSONObject commonParameters = initialData["common_parameters"];

            EnergyRecoverySpeed = commonParameters["energy_recovery_speed"].n;
            EnergyRecoverySpeedOnBed = commonParameters["energy_recovery_speed_on_bed"].n;
            StartGameCycleTime = commonParameters["start_game_cycle_time"].n;
            // Read through GetIntField, with 118 passed as the fallback value.
            StartGameDay = MyJsonHelper.GetIntField(commonParameters, "StartGameDay", 118);
            CommonGameCycleTime = commonParameters["common_game_cycle_time"].n;
        }

    }
}
