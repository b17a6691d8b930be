// Stand-in for the framework's background loop (GEst.Threading.SafeLoopThread): runs Loop on its own thread,
// sleeping for the interval Loop returns, until stopped; an exception in Loop is traced and the loop goes on.
// Also the section that bypasses the user's access checks (BypassSecuritySection).
using GEst.Common;

namespace GEst.Threading
{
	public abstract class SafeLoopThread
	{
		Thread thread;
		readonly AutoResetEvent wake = new AutoResetEvent(false);
		volatile bool stopping;

		public string ThreadName { get; protected set; }
		/// <summary>The thread runs and no stop is asked: a Loop that drains work checks it to end at a stop.</summary>
		public bool Started { get { return thread != null && thread.IsAlive && !stopping; } }

		protected SafeLoopThread() : this(null) { }
		protected SafeLoopThread(string name) { ThreadName = name ?? GetType().Name; }

		/// <summary>One pass of the loop: false ends the thread; sleep is the pause before the next pass.</summary>
		protected virtual bool Loop(out TimeSpan sleep)
		{
			sleep = TimeSpan.Zero;
			return false;
		}

		public void Start()
		{
			if (thread != null && thread.IsAlive) return;
			stopping = false;
			thread = new Thread(Run) { IsBackground = true, Name = ThreadName };
			thread.Start();
		}

		void Run()
		{
			while (!stopping)
			{
				TimeSpan sleep;
				bool again;
				try { again = Loop(out sleep); }
				catch (Exception ex)
				{
					TraceWrapper.WriteLine(ThreadName + ": " + ex);
					again = true;
					sleep = TimeSpan.FromSeconds(10);
				}
				if (!again) break;
				if (sleep > TimeSpan.Zero) wake.WaitOne(sleep);
			}
		}

		public void WakeUp() { wake.Set(); }

		public bool TryStop(TimeSpan timeout)
		{
			stopping = true;
			wake.Set();
			return thread == null || thread.Join(timeout);
		}

		public void Stop() { TryStop(TimeSpan.FromSeconds(10)); }
	}

	/// <summary>Code in this section runs without the user's access checks.</summary>
	public sealed class BypassSecuritySection : IDisposable
	{
		public void Dispose() { }
	}
}
