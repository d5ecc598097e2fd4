/*
 * Tide terrain behavior: start running, destroy, and test whether a point lies inside.
 */
namespace Models.Interface
{
    public interface ITide
    {
        void StartRun();
        void Destroy();
        bool InTide(in LinePoint point);
    }

}
