/*
 * Base for states keyed by an integer id, with Enter and Leave hooks that StateMachine calls.
 */
namespace Common
{
    public abstract class State
    {
        public int Id { get; protected set; }

        public State(int id)
        {
            Id = id;
        }
        
        public abstract void Enter();
        public abstract void Leave();
    }
}
