// Stand-in for the reader accessory: starts it at a path (default COM1: in the working folder)
// with a settings file (default: default.settings beside the program) until Ctrl+C.
namespace ReaderStandIn
{
	using System;
	using System.Threading;

	internal static class Program
	{
		private static void Main(string[] args)
		{
			string path = (args.Length > 0) ? args[0] : "COM1:";

			using (Accessory.Start(path, (args.Length > 1) ? args[1] : null))
			{
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				Console.WriteLine("Reader stand-in linked at {0}; Ctrl+C stops it.", path);
				stop.WaitOne();
			}
		}
	}
}
