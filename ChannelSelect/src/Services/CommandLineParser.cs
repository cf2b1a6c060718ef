using System;
using System.Collections.Generic;
using ChannelSelect.Entities;

namespace ChannelSelect.Services
{
	public static class CommandLineParser
	{
		public static CommandLineOptions Parse(string[] args)
		{
			// <exe> [-noUI] -pCOMn[:]
			//
			// Where:
			// -noUI : Run utility in non-Windowed mode
			// -pCOMn: COM port to use. Must immediately follow the -p.	Example: -pCOM0

			CommandLineOptions options = new CommandLineOptions();
			options.Channels = new List<OemFrequencyConfiguration>();
			options.IsUserInterfaceEnabled = true;
			options.PortName = string.Empty;

			foreach (string arg in args)
			{
				if ("-noui".Equals(arg, StringComparison.OrdinalIgnoreCase))
				{
					options.IsUserInterfaceEnabled = false;
				}
				else
				if (arg.StartsWith("-pcom", StringComparison.OrdinalIgnoreCase) == true)
				{
					// Substring(2) drops only "-p", so "-pCOM3:" gives "COM3:". A later -p wins
					// and unknown arguments are ignored.
					options.PortName = arg.Substring(2);
				}
			}

			return options;
		}
	}
}
