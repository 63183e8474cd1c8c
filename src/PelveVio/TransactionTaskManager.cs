/*
 * Tracks open transaction tasks by id. Add numbers tasks from 1 upward and records each start
 * tick, GetTask finds the task for a reply, and Process fails the tasks that have timed out.
 */
using System;
using System.Collections.Generic;

namespace PelveVio
{
    // The open TransactionTasks by Id. Process(tick) is called every frame with Environment.TickCount.
    public class TransactionTaskManager : Singleton<TransactionTaskManager>
    {
        private Dictionary<uint, TransactionTask> m_tasks = new Dictionary<uint, TransactionTask>();
        private uint m_lastId = 0;

        internal void Add(TransactionTask task)
        {
            task.Id = ++m_lastId;
            task.m_startTick = Environment.TickCount;
            m_tasks[task.Id] = task;
        }

        internal void Remove(TransactionTask task)
        {
            m_tasks.Remove(task.Id);
        }

        public TransactionTask GetTask(int id)
        {
            TransactionTask task;
            // An id that is not found leaves task null, and null is returned.
            m_tasks.TryGetValue((uint)id, out task);
            return task;
        }

        public int GetTransactionTaskCount()
        {
            return m_tasks.Count;
        }

        public void AllClear()
        {
            m_tasks.Clear();
        }

        public void Process(ulong tick)
        {
            // Expired tasks are gathered first because Close removes them from m_tasks, which must
            // not change while it is being enumerated.
            List<TransactionTask> expired = new List<TransactionTask>();
            foreach (TransactionTask task in m_tasks.Values)
            {
                // 32-bit wrap-around difference: right across Environment.TickCount's sign change too.
                uint elapsed = unchecked((uint)tick - (uint)task.m_startTick);
                // Example: start is 2147483640, and a TickCount of -2147483640 is 2147483656 as a
                // uint, so elapsed is 16 ms.
                if (elapsed >= task.m_timeout)
                    expired.Add(task);
            }

            foreach (TransactionTask task in expired)
            {
                // Close runs before Error, so the task is already unregistered when Error runs.
                task.Close();
                task.Error();
            }
        }
    }
}
