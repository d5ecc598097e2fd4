/*
 * River terrain behavior: start flowing, destroy, test points, and track cells entering or
 * leaving.
 */
namespace Models.Interface
{
    public interface IRiver
    {
        void StartFlow();

        void Destroy();

        bool InRiver(in LinePoint point);

        void EnterRiver(ILineCell cell);

        void LeaveRiver(ILineCell cell);
    }
}
