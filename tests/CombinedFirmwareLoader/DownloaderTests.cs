extern alias Loader;

namespace ObleMex.Tests.CombinedFirmwareLoader
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Loader::CombinedFirmwareLoader;
	using Loader::CombinedFirmwareLoader.Properties;
	using Loader::CombinedFirmwareLoader.Services;
	using Loader::CombinedFirmwareLoader.ViewModels;
	using Loader::CombinedFirmwareLoader.Views;
	using Xunit;

	/// <summary>
	/// The window and its view model: start, the refusals SendFile makes itself, task titles.
	/// </summary>
	public class DownloaderTests : ReaderFixture
	{
		[Fact]
		public void StartShowsNameVersionPortAndFirstFileLockedFor1138()
		{
			string folder = Path.GetDirectoryName(new Uri(typeof(DownloaderForm).Assembly.CodeBase).LocalPath);
			Service.Get<IPortNameProvider>().PortName = null;

			foreach (string name in new[] { "1138RL-2.cff", "Update.cff" })
			{
				string file = Path.Combine(folder, name);
				File.WriteAllText(file, string.Empty);
				try
				{
					using (var form = new DownloaderForm())
					{
						form.Show();

						Assert.Equal("CombinedFirmwareLoader", form.Controls["titleLabel"].Text);
						Assert.Equal("CombinedFirmwareLoader v" + typeof(DownloaderForm).Assembly.GetName().Version, form.Controls["messageLabel"].Text);
						Assert.Equal("COM1:", form.Controls["portNameLabel"].Text);
						Assert.Equal(name, form.Controls["fileTitleLabel"].Text);
						Assert.Equal(name == "Update.cff", form.IsChangeFileEnabled);
					}
				}
				finally
				{
					File.Delete(file);
				}
			}
		}

		[Fact]
		public void MissingOrOtherFileAndNoPortAreRefused()
		{
			string text = WriteFile();
			File.Move(text, text = Path.ChangeExtension(text, ".txt"));
			var cases = new[]
			{
				new { File = text + ".cff", Port = "COM7:", Error = "Update failed: " },
				new { File = text, Port = "COM7:", Error = "Update failed: " },
				new { File = WriteFile(), Port = string.Empty, Error = "Update failed: " + Resources.ErrorNoPortNameSelected },
			};

			foreach (var refused in cases)
			{
				var viewModel = new DownloaderViewModel(null) { FileName = refused.File, PortName = refused.Port };
				viewModel.SendFile();

				Assert.Equal(refused.Error, viewModel.ErrorMessage);
				Assert.False(viewModel.IsBusy);
			}
		}

		[Fact]
		public void TitleNamesTheTaskAndItsNumberAndAChargingTerminalPassesAnyBattery()
		{
			Environment.SetEnvironmentVariable("POWER_BATTERY_STATE", "Charging");
			Environment.SetEnvironmentVariable("POWER_BATTERY_STRENGTH", "VeryLow");
			Reader.BatteryLevel = 0;
			var viewModel = new DownloaderViewModel(null) { FileName = WriteFile(), PortName = Service.Get<IPortNameProvider>().PortName };
			var titles = new List<string>();
			viewModel.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "Title")
				{
					titles.Add(viewModel.Title);
				}
			};

			viewModel.SendFile();

			Assert.Equal(string.Empty, viewModel.ErrorMessage);
			Assert.Equal(new[] { "Check if radio is FOOD compatible 1/2", "Validate Success 2/2" }, titles);
			Assert.StartsWith("Successfully updated:\r\nControl N/V: 1.4.2.0\r\nControl F/W: 2.6.0.0.", viewModel.Message);
		}
	}
}
