/*
 * Runs the tool once: sets up logging and the shared port provider, parses the arguments, then
 * either shows the form or writes the channels directly. It returns 0 on success, or 1 after
 * logging any exception.
 */
using System;
using ChannelSelect.Entities;
using ChannelSelect.Services;
using ChannelSelect.Views;
using log4net;
using log4net.Config;

namespace ChannelSelect
{
	public static class Program
	{
		[MTAThread]
		public static int Main(string[] args)
		{
			XmlConfigurator.Configure();
			ILog logger = LogManager.GetLogger(typeof(Program));
			logger.Info("-- Application Start --");

			int result;
			try
			{
				Service.StartUp();

				CommandLineOptions options = CommandLineParser.Parse(args);
				// An empty name here leaves the provider to detect the port the first time it is
				// read.
				Service.PortNameProvider.PortName = options.PortName;

				if (options.IsUserInterfaceEnabled)
				{
					// The nested initializer sets Channels on the view model that the form's
					// constructor already created.
					System.Windows.Forms.Application.Run(new MainForm
					{
						ViewModel = { Channels = options.Channels }
					});
				}
				else
				{
					ChannelSelectService.Update(options.Channels);
				}

				result = 0;
			}
			catch (Exception ex)
			{
				logger.Error(ex.Message, ex);
				result = 1;
			}
			finally
			{
				Service.ShutDown();
			}

			logger.Info("-- Application End --");
			LogManager.Shutdown();

			return result;
		}
	}
}
