// Plain stand-in for the ByTheTale state machine library, written for this project from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByTheTale.StateMachine
{
    public interface IMachine
    {
    }

    public abstract class State
    {
        public IMachine machine;

        public virtual void Initialize() { }
        public virtual void Enter() { }
        public virtual void Execute() { }
        public virtual void PostExecute() { }
        public virtual void PhysicsExecute() { }
        public virtual void OnCollisionEnter(Collision collision) { }
        public virtual void Exit() { }
    }

    // Each state is created once; the frame calls go to the current one.
    public class MachineBehaviour : MonoBehaviour, IMachine
    {
        private readonly Dictionary<Type, State> _states = new Dictionary<Type, State>();
        private State _currentState;

        public void ChangeState<T>() where T : State, new()
        {
            if (!_states.TryGetValue(typeof(T), out State next))
            {
                next = new T { machine = this };
                _states[typeof(T)] = next;
                next.Initialize();
            }
            _currentState?.Exit();
            _currentState = next;
            next.Enter();
        }

        public bool IsCurrentState<T>() where T : State
        {
            return _currentState != null && _currentState.GetType() == typeof(T);
        }

        protected virtual void Update() { _currentState?.Execute(); }
        protected virtual void LateUpdate() { _currentState?.PostExecute(); }
        protected virtual void FixedUpdate() { _currentState?.PhysicsExecute(); }
        protected virtual void OnCollisionEnter(Collision collision) { _currentState?.OnCollisionEnter(collision); }
    }
}
