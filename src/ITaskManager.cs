/*
 * Declares a task manager contract with only Initialize and Stop members.
 */
namespace DalleRex
{
    public interface ITaskManager
    {
        void Initialize();

        void Stop();
    }
}
