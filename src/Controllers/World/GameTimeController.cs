using Assets.Scripts.Models;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// Game clock: the time inside the current day cycle, in seconds, and the day number. A day
    /// lasts CommonGameCycleTime seconds; the clock starts at StartGameCycleTime of StartGameDay.
    /// </summary>
    public class GameTimeController
    {
        private float _cycleLength;
        private float _cycleTime;
        private int _gameDay;

        public void Init(PlayerCommonParameters parameters)
        {
            _cycleLength = parameters.CommonGameCycleTime;
            _cycleTime = parameters.StartGameCycleTime;
            _gameDay = parameters.StartGameDay;
        }

        public void Update(float deltaTime)
        {
            _cycleTime += deltaTime;
            if (_cycleTime >= _cycleLength)
            {
                _cycleTime -= _cycleLength;
                _gameDay++;
            }
        }

        public float GetCurrentCycleTime()
        {
            return _cycleTime;
        }

        public int GetCurrentGameDay()
        {
            return _gameDay;
        }
    }
}
