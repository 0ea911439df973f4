/*
 * Returns an already completed task, since Task.WhenAll over no tasks completes at once.
 */
using System.Threading.Tasks;

namespace Ultima.Toolbox
{
    public static class TaskFactoryExtensions
    {
        public static Task GetCompletedTask(this TaskFactory factory)
        {
            return Task.WhenAll();
        }
    }
}
