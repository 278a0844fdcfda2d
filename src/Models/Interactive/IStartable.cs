namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// An object whose process a panel starts and stops, such as a converter.
    /// </summary>
    public interface IStartable
    {
        void StartAction();

        void StopAction();
    }
}
