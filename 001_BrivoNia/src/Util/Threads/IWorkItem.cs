using System;

namespace BrivoNia.Util.Threads {
	/// <summary>
	/// A unit of work that WorkQueue runs on its background thread.
	/// </summary>
	interface IWorkItem {
		void Run();
	}
}
