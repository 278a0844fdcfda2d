namespace Assets.Scripts.Models.Base
{
    /// <summary>
    /// Inclusive bounds of an amount, e.g. how many resources a producer gives.
    /// </summary>
    public class Range
    {
        public int Min;
        public int Max;

        public Range(int min, int max)
        {
            Min = min;
            Max = max;
        }
    }
}
