/*
 * Holds the parsed command-line settings: the port name, whether the window is shown, and the
 * channel list passed on. Each scalar setter raises PropertyChanged only when the value really
 * changes.
 */
using System.Collections.Generic;

namespace ChannelSelect.Entities
{
	public class CommandLineOptions : ObservableEntity
	{
		private string portName;
		private bool userInterface;

		public string PortName
		{
			get
			{
				return portName;
			}

			set
			{
				if (portName != value)
				{
					portName = value;
					OnPropertyChanged("PortName");
				}
			}
		}

		public bool IsUserInterfaceEnabled
		{
			get
			{
				return userInterface;
			}

			set
			{
				if (userInterface != value)
				{
					userInterface = value;
					OnPropertyChanged("IsUserInterfaceEnabled");
				}
			}
		}

		public IEnumerable<OemFrequencyConfiguration> Channels { get; set; }
	}
}
