using System;

namespace Assets.Scripts.Controllers.LockedData
{
    /// <summary>
    /// An int kept XOR-ed with a random key of its own, so the plain value never sits in memory.
    /// </summary>
    public class LockedInt
    {
        private readonly int _key = Random.Shared.Next();
        private int _locked;

        public LockedInt()
        {
            _locked = _key;
        }

        public int Value
        {
            get { return _locked ^ _key; }
            set { _locked = value ^ _key; }
        }
    }
}
