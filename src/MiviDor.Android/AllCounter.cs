/*
 * Process-wide counter that Inc and Dec change by one, logging each new value.
 */
using System;

namespace job.Droid
{
	class AllCounter
	{
		static int count = 0;

		public static void Inc()
		{
			count++;
			Console.WriteLine("====AC==== Increased to " + count);
		}

		public static void Dec()
		{
			count--;
			Console.WriteLine("====AC==== Decreased to " + count);
		}
	}
}
