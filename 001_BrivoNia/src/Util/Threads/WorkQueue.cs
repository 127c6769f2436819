/*
 * Runs queued work items one at a time, in the order added, on a worker thread that starts when an
 * item is added and ends once it finds the queue empty. The list and the thread field are changed
 * only under the list's lock.
 */
using System;
using System.Collections;
using System.Threading;

namespace BrivoNia.Util.Threads {
	class WorkQueue {
		private Thread thread;
		private ArrayList queue = new ArrayList();

		private void RunQueue() {
			while (true) {
				// Each item waits three seconds before it is taken, so three queued items start no
				// sooner than nine seconds apart in total.
				Thread.Sleep(3000);
				IWorkItem item = null;
				lock(queue) {
					if (queue.Count > 0) {
						item = (IWorkItem)queue[0];
						queue.RemoveAt(0);
					} else {
						// Cleared under the lock, so an item added from here on starts a new thread.
						thread = null;
						break;
					}
				}
				if(item != null)
					item.Run();
			}
		}

		public int Count { get { return queue.Count; } }

		public void AddWorkItem(Object workItem) {
			lock(queue) {
				queue.Add(workItem);
				if(thread == null || !thread.IsAlive) {
					thread = new Thread(new ThreadStart(this.RunQueue));
					thread.Start();
				}
			}
		}

		public void Clear() {
			lock(queue) {
				queue.Clear();
			}
		}

		/// <summary>
		/// Drops pending items only; a running item finishes, and the worker then exits on the
		/// empty queue.
		/// </summary>
		public void SoftShutdown() {
			this.Clear();
		}

		public void HardShutdown() {
			this.Clear();
			if(thread != null && thread.IsAlive) {
				thread.Abort();
			}
		}
	}
}
