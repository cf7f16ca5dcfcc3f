// Stand-in for TaskEx of Microsoft.Bcl.Async (not served here): hands on to Task.WhenAny of net48.
using System.Collections.Generic;

namespace System.Threading.Tasks
{
    public static class TaskEx
    {
        /// <summary>A task that completes with the first of the tasks to complete.</summary>
        public static Task<Task> WhenAny(IEnumerable<Task> tasks)
        {
            return Task.WhenAny(tasks);
        }
    }
}
