/*
 * Times one interval with the high-resolution performance counter. Start and Stop record counter
 * readings, and the elapsed properties turn their difference into units using the counter
 * frequency read in the constructor, which throws a Win32Exception if the frequency cannot be
 * read. The Average methods divide by count only when it is positive.
 */
using System.Security;
using System.ComponentModel;

namespace App.Interop
{
	public partial class HighResTimer
	{
		long startTicks;
		long stopTicks;
		long frequency;
		static decimal nanosecondsPerSecond = new decimal(1000000000);
		public HighResTimer()
		{
			if (!QueryPerformanceFrequency(out frequency))
			{
				throw new Win32Exception();
			}
		}
		public double Milliseconds
		{
			get
			{
				return this.Nanoseconds / 1000000.0;
			}
		}
		public double AverageMilliseconds(int count)
		{
			double num = this.Milliseconds;
			if (count > 0)
			{
				num /= (double)count;
			}
			return num;
		}
		public void Start()
		{
			QueryPerformanceCounter(out startTicks);
		}
		public double Nanoseconds
		{
			get
			{
				// The value is ticks times 1e9 divided by ticks per second: 5,000 ticks at
				// 10,000,000 per second gives 500,000 ns.
				return (double)(this.stopTicks - this.startTicks) * (double)HighResTimer.nanosecondsPerSecond / this.frequency;
			}
		}
		public double AverageNanoseconds(int count)
		{
			double num = this.Nanoseconds;
			if (count > 0)
			{
				num /= (double)count;
			}
			return num;
		}
		public double Seconds
		{
			get
			{
				return this.Nanoseconds / 1000000000.0;
			}
		}
		public double AverageSeconds(int count)
		{
			double num = this.Seconds;
			if (count > 0)
			{
				num /= (double)count;
			}
			return num;
		}
		public void Stop()
		{
			QueryPerformanceCounter(out stopTicks);
		}
	}
}
