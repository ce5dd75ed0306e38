/*
 * Tracks how much private memory the process has gained since a baseline and exposes the result as
 * two flags. StartMonitor blocks its thread in a loop that rechecks every Interval milliseconds.
 * The loop ends after Dispose sets the stop flag and pulses the waiting thread awake.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
	[Serializable]
	internal class MemoryMonitor
	{
		private bool _stopped;

		private long _memoryFrom;

		internal bool IsYellow
		{
			get;
			private set;
		}

		internal bool IsGreen
		{
			get;
			private set;
		}

		private long MaxMemory
		{
			get;
			set;
		}

		private int Interval
		{
			get;
			set;
		}

		internal MemoryMonitor(long maxMemory, int interval)
		{
			this.MaxMemory = maxMemory;
			this.Interval = interval;
			this._memoryFrom = MemoryMonitor.CurrentMemeory();
			this.IsGreen = true;
			this.IsYellow = false;
		}

		internal void StartMonitor()
		{
			// The baseline is reset when monitoring starts, so growth is measured from this point
			// and not from construction.
			this._memoryFrom = MemoryMonitor.CurrentMemeory();
			while (!this._stopped)
			{
				// Going over the limit forces a full collection before the flags are set, so
				// IsGreen reflects memory after that collection.
				if (this.OverMemory())
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}
				this.IsGreen = !this.OverMemory();
				// Yellow means growth above 2.5 times MaxMemory. With a 100 MB limit and a 200 MB
				// baseline, a reading of 460 MB is 260 MB of growth, which is over 250, so the
				// warning is logged.
				this.IsYellow = this.HeavyMemoryUsage();
				if (this.IsYellow)
				{
					Logger.Instance.Warn(MessageId.CloudConnector, "Overused Memory: {0} > {1}", new object[]
					{
						this.CalcUsedMemory(),
						this.MaxMemory
					});
				}
				// Waiting on this object lets the PulseAll in Dispose end the wait early instead
				// of sleeping out the interval.
				lock (this)
				{
					Monitor.Wait(this, this.Interval);
				}
			}
		}

		internal void Dispose()
		{
			this._stopped = true;
			GC.Collect();
			lock (this)
			{
				Monitor.PulseAll(this);
			}
		}

		private bool OverMemory()
		{
			return this.CalcUsedMemory() > this.MaxMemory;
		}

		private bool HeavyMemoryUsage()
		{
			return (double)this.CalcUsedMemory() > (double)this.MaxMemory * 2.5;
		}

		private long CalcUsedMemory()
		{
			return MemoryMonitor.CurrentMemeory() - this._memoryFrom;
		}

		private static long CurrentMemeory()
		{
			return Process.GetCurrentProcess().PrivateMemorySize64;
		}
	}
}
