namespace Assets.Scripts.Tools.FiniteStateMachine
{
    /// <summary>
    /// One state of a StateMachine. StateParams is the data the machine's states share.
    /// </summary>
    public abstract class State<T>
    {
        protected StateMachine<T> Fsm { get; private set; }
        protected T StateParams { get; private set; }

        internal void Attach(StateMachine<T> fsm, T stateParams)
        {
            Fsm = fsm;
            StateParams = stateParams;
        }

        public abstract void Enter();

        public virtual void Update()
        {
        }

        protected void GoTo<TState>() where TState : State<T>, new()
        {
            Fsm.GoTo<TState>();
        }
    }
}
