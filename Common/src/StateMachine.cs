/*
 * Keeps registered states by id and switches the current one by calling Leave on the old state,
 * Enter on the new one, then OnStateChanged. Every switch goes through the CurState setter, so
 * ChangeState, ChangeStateToNull and both unregister methods share this order. Exceptions from
 * Leave, Enter and the callback are logged, not thrown, so the switch always completes.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class StateMachine
    {
        private readonly Dictionary<int, State> _states = new Dictionary<int, State>();

        public State CurState
        {
            get { return _curState; }
            // No equality check: assigning the current state again leaves it, re-enters it and
            // notifies.
            private set
            {
                var oldState = _curState;
                if (_curState != null)
                {
                    try
                    {
                        // Leave runs while CurState still returns the leaving state.
                        _curState.Leave();
                    }
                    catch (Exception e)
                    {
                        Singleton<Logger>.Instance.LogException(e);
                    }
                    finally
                    {
                        _curState = null;
                    }
                }

                _curState = value;
                if (_curState != null)
                {
                    try
                    {
                        // The new state is already current during Enter, so a ChangeState call
                        // made inside Enter leaves it again straight away.
                        _curState.Enter();
                    }
                    catch (Exception e)
                    {
                        Singleton<Logger>.Instance.LogException(e);
                    }
                }

                // Null on either side means "no state".
                DoStateChanged(oldState, _curState);
            }
        }

        private State _curState;

        /// <summary>
        /// -1 when no state is current.
        /// </summary>
        public int CurStateId => _curState?.Id ?? -1;
        public Action<StateMachine, State, State> OnStateChanged { get; set; }

        /// <summary>
        /// An unknown id leaves the current state untouched and returns it unchanged; check its Id
        /// to tell this apart from a successful switch.
        /// </summary>
        public State ChangeState(int id)
        {
            if (_states.TryGetValue(id, out State state))
            {
                CurState = state;
            }

            return CurState;
        }

        public void ChangeStateToNull()
        {
            CurState = null;
        }

        /// <summary>
        /// Null is ignored; a duplicate id throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void RegisterState(State state)
        {
            if (state != null)
            {
                _states.Add(state.Id, state);
            }
        }

        /// <summary>
        /// Unregistering the current state's id also leaves that state, with OnStateChanged getting
        /// null as the new state.
        /// </summary>
        public void UnregisterState(int id)
        {
            if (_states.TryGetValue(id, out State state))
            {
                _states.Remove(id);
                if (state == CurState)
                {
                    CurState = null;
                }
            }
        }

        public void UnregisterAllStates()
        {
            // Leave runs before the table is cleared, while the state is still registered.
            CurState = null;
            _states.Clear();
        }

        /// <summary>
        /// Stops at the first callback that returns false and reports false; true means every state
        /// was visited, in Dictionary order.
        /// </summary>
        public bool Foreach(Func<State, bool> callback)
        {
            foreach (var kv in _states)
            {
                if (!callback(kv.Value))
                {
                    return false;
                }
            }

            return true;
        }

        private void DoStateChanged(State oldState, State newState)
        {
            try
            {
                OnStateChanged?.Invoke(this, oldState, newState);
            }
            catch (Exception e)
            {
                Singleton<Logger>.Instance.LogException(e);
            }
        }
    }
}
