extern alias Loader;

namespace ObleMex.Tests.CombinedFirmwareLoader
{
	using System;
	using System.Collections.Generic;
	using Loader::CombinedFirmwareLoader;
	using Loader::CombinedFirmwareLoader.Entities;
	using Loader::CombinedFirmwareLoader.Properties;
	using Loader::CombinedFirmwareLoader.Services;
	using Loader::ObleMex.Rfid.Ratel.Configuration;
	using Xunit;

	/// <summary>
	/// The send jobs through DownloadService.ProcessFileAndPerformTasks on the reader stand-in.
	/// </summary>
	public class DownloadServiceTests : ReaderFixture
	{
		[Fact]
		public void SendLoadsFoodIntoABootloaderControlThenRunsEveryAction()
		{
			Reader.ControlInBootloader = true;
			var context = new DownloadContext();
			var names = new List<string>();
			var percents = new List<int>();
			Version controlAfterCheck = null;
			context.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "TaskName")
				{
					names.Add(context.TaskName);
					if (context.TaskIndex == 1)
					{
						controlAfterCheck = Reader.ControlFirmwareVersion;
					}
				}
				else if (e.PropertyName == "PercentComplete")
				{
					percents.Add(context.PercentComplete);
				}
			};
			string file = WriteFile(
				new LoaderActionVerify { Signatures = new[] { new FirmwareSignature(new Version(1, 0), "0x0000001F", new Version(1, 0)), ReaderSignature } },
				new LoaderActionRadioFirmware { Version = new Version(2, 5, 0, 0), Binary = Image(new Version(2, 5, 0, 0), 600), Source = "Indy", Description = "MAC" },
				new LoaderActionControlFirmware { Version = new Version(2, 7, 0, 0), Binary = Image(new Version(2, 7, 0, 0), 500) },
				new LoaderActionOemUpdate { Registers = new[] { new Register { Address = 1479, Value = 1 }, new Register { Address = 1480, Value = -5 } } });

			DownloadService.ProcessFileAndPerformTasks(file, context);

			Assert.Equal(new Version(240, 13, 0, 0), controlAfterCheck);
			Assert.Equal(
				new[] { Resources.TaskNameCheckRadio, Resources.TaskNameVerifyHardwareCompatible, Resources.TaskNamePrepareRadioForFirmwareUpdate, Resources.TaskNameRadioFirmwareUpdate, Resources.TaskNameControlFirmwareUpdate, Resources.TaskNameUpdateOem, Resources.TaskNameReportSuccess },
				names);
			Assert.Contains(100, percents);
			Assert.Equal("Successfully updated:\r\nControl N/V: 1.4.2.0\r\nControl F/W: 2.7.0.0.\r\nRadio N/V: 1.0.3.0\r\nRadio F/W: 2.5.0.0", context.Message);
			Assert.Equal(new Version(2, 5, 0, 0), Reader.MacFirmwareVersion);
			Assert.Equal(new Version(2, 7, 0, 0), Reader.ControlFirmwareVersion);
			Assert.Equal(1, Reader.Oem[1479]);
			Assert.Equal(-5, Reader.Oem[1480]);
		}

		[Fact]
		public void SignatureTheFileDoesNotAcceptIsRefused()
		{
			string file = WriteFile(new LoaderActionVerify { Signatures = new[] { new FirmwareSignature(new Version(2, 4, 3, 0), "RA00108", new Version(3, 1, 0, 0)) } });

			var error = Assert.Throws<DownloadException>(() => DownloadService.ProcessFileAndPerformTasks(file, new DownloadContext()));

			Assert.Equal(Resources.ErrorFirmwareInvalidForHardware, error.Message);
		}

		[Fact]
		public void CancelStopsBeforeTheNextTask()
		{
			var context = new DownloadContext();
			context.PropertyChanged += (sender, e) => context.IsCancelled |= e.PropertyName == "TaskName" && context.TaskIndex == 1;
			string file = WriteFile(new LoaderActionOemUpdate { Registers = new[] { new Register { Address = 2000, Value = 7 } } });

			var error = Assert.Throws<UserCancelledException>(() => DownloadService.ProcessFileAndPerformTasks(file, context));

			Assert.Equal("User cancelled operation", error.Message);
			Assert.False(Reader.Oem.ContainsKey(2000));
		}
	}
}
