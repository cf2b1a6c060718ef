extern alias ChannelSelect;

namespace ObleMex.Tests.ChannelSelect
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using ChannelSelect::ChannelSelect;
	using ChannelSelect::ChannelSelect.Services;
	using ChannelSelect::ChannelSelect.Views;
	using global::ReaderStandIn;
	using log4net.Appender;
	using log4net.Config;
	using Xunit;

	/// <summary>
	/// The jobs on the reader stand-in, linked at COM9: in the current directory and named the way
	/// Program passes the parsed port to the service.
	/// </summary>
	public class ChannelSelectTests : IDisposable
	{
		private readonly Accessory reader = Accessory.Start("COM9:", null);

		public ChannelSelectTests()
		{
			Service.StartUp();
			Service.PortNameProvider.PortName = CommandLineParser.Parse(new[] { "-pCOM9:" }).PortName;
		}

		public void Dispose()
		{
			Service.ShutDown();
			reader.Dispose();
		}

		[Fact]
		public void ReadListsTheChannelsOfAPermittedReaderOnly()
		{
			var channels = ChannelSelectService.Read().ToList();

			Assert.Equal(new[] { "Channel 04 (865.700MHz)", "Channel 07 (866.300MHz)", "Channel 10 (866.900MHz)", "Channel 13 (867.500MHz)" }, channels.Select(x => x.Name));
			Assert.Equal(new[] { true, true, false, true }, channels.Select(x => x.IsEnabled));
			Assert.All(channels, x => Assert.True(x.IsValidForEtsi()));

			reader.Oem[1532] = 0;
			Assert.Equal("Reader is not configured for ETSI.", Assert.Throws<ServiceException>(() => ChannelSelectService.Read()).Message);
			Assert.Equal("Reader is not configured for ETSI.", Assert.Throws<ServiceException>(() => ChannelSelectService.Update(channels)).Message);
			Assert.Equal(0, reader.MacResets);
		}

		[Fact]
		public void WindowListsTheChannelsItReadsOnStart()
		{
			using (var form = new MainForm())
			{
				form.Show();
				var list = (ListView)form.Controls.Find("channelsListView", true)[0];
				for (int i = 0; i < 100 && (list.Items.Count == 0 || form.IsBusy); i++)
				{
					Thread.Sleep(50);
					Application.DoEvents();
				}

				Assert.Equal(new[] { "Channel 04 (865.700MHz)", "Channel 07 (866.300MHz)", "Channel 10 (866.900MHz)", "Channel 13 (867.500MHz)" }, list.Items.Cast<ListViewItem>().Select(x => x.Text));
			}
		}

		[Fact]
		public void UpdateWritesTheToggledChannelsAndRefusesNone()
		{
			var channels = ChannelSelectService.Read().ToList();
			channels[0].IsEnabled = false;
			channels[2].IsEnabled = true;

			ChannelSelectService.Update(channels);

			Assert.Equal(new[] { 1, 3, 3, 3 }, new[] { 188, 191, 194, 197 }.Select(x => reader.Oem[x]));
			Assert.Equal(0x70A0D, reader.Oem[1479]);
			Assert.Equal(1, reader.MacResets);
			Assert.Equal(new[] { false, true, true, true }, ChannelSelectService.Read().Select(x => x.IsEnabled));

			channels.ForEach(x => x.IsEnabled = false);
			Assert.Equal("At least one channel must be enabled.", Assert.Throws<ArgumentException>(() => ChannelSelectService.Update(channels)).Message);
			Assert.Equal(3, reader.Oem[191]);
			Assert.Equal(1, reader.MacResets);
		}

		[Fact]
		public void NoUserInterfaceExitsWithTheCodeOfItsLoggedOutcome()
		{
			var log = new MemoryAppender();
			BasicConfigurator.Configure(log);

			Assert.Equal(1, Program.Main(new[] { "-noUI", "-pCOM9:" }));

			Assert.Contains(log.GetEvents(), x => x.RenderedMessage == "Current version of this tool requires a region to have channels.");
			Assert.Equal(0, reader.MacResets);
		}
	}
}
