/*
 * Sets up a counting gate: a free-slot count taken from the constructor's maximum, which must be
 * at least one, a queue of pending waiter sources, and one shared finished task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FileTransfer
{
    public partial class AsyncGate
    {
        private static readonly Task completedTask;
        private readonly Queue<TaskCompletionSource<bool>> waiters = new Queue<TaskCompletionSource<bool>>();
        private int currentCount;
        public AsyncGate(int max)
        {
            if(max < 1)
            {
                throw new ArgumentOutOfRangeException("max");
            }
            this.currentCount = max;
        }
        static AsyncGate()
        {
            completedTask = Task.FromResult(false);
        }
    }
}
