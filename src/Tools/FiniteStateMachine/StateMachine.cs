using System;
using System.Collections.Generic;

namespace Assets.Scripts.Tools.FiniteStateMachine
{
    /// <summary>
    /// Holds the current state. The owner calls CurrentState.Update each frame; a state switches the
    /// machine with GoTo, which enters the new state at once.
    /// </summary>
    public class StateMachine<T>
    {
        private readonly Dictionary<Type, State<T>> _states = new Dictionary<Type, State<T>>();
        private readonly T _stateParams;

        public State<T> CurrentState { get; private set; }

        public StateMachine(T stateParams)
        {
            _stateParams = stateParams;
        }

        /// <summary>
        /// Each state type is created once per machine and entered again on every GoTo.
        /// </summary>
        public void GoTo<TState>() where TState : State<T>, new()
        {
            State<T> state;
            if (!_states.TryGetValue(typeof(TState), out state))
            {
                state = new TState();
                state.Attach(this, _stateParams);
                _states[typeof(TState)] = state;
            }
            CurrentState = state;
            state.Enter();
        }
    }
}
