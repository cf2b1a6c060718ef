extern alias Loader;

namespace ObleMex.Tests.CombinedFirmwareLoader
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using Loader::CombinedFirmwareLoader;
	using Loader::CombinedFirmwareLoader.Entities;
	using Loader::CombinedFirmwareLoader.Properties;
	using Loader::CombinedFirmwareLoader.Services;
	using Loader::ObleMex.Rfid.Ratel.Configuration;
	using Xunit;

	/// <summary>
	/// The rules the send rests on: tasks per action, battery thresholds, progress, signatures as keys.
	/// </summary>
	public class RuleTests : ReaderFixture
	{
		[Fact]
		public void EachActionGivesItsTasksInFileOrder()
		{
			var oem = new LoaderActionOemUpdate { Registers = new[] { new Register { Address = 1479, Value = 1 } } };
			var control = new LoaderActionControlFirmware { Version = new Version(2, 7), Binary = new byte[] { 1, 2, 3 }, Source = "Cynenia", Description = "control" };
			var radio = new LoaderActionRadioFirmware { Version = new Version(2, 5), Binary = new byte[] { 4, 5 }, Source = "Indy", Description = "MAC" };
			var verify = new LoaderActionVerify { Signatures = new[] { ReaderSignature } };
			var tasks = new List<IRadioTask>();

			foreach (LoaderAction action in new LoaderAction[] { oem, control, radio, verify })
			{
				RadioTaskFactory.AppendTasksForAction(tasks, action);
			}

			Assert.Equal(
				new[] { typeof(RadioTaskOemUpdate), typeof(RadioTaskControlFirmwareUpdate), typeof(RadioTaskPrepareRadioForFirmwareUpdate), typeof(RadioTaskRadioFirmwareUpdate), typeof(RadioTaskVerifySignature) },
				tasks.Select(task => task.GetType()));
			Assert.Same(oem.Registers, ((RadioTaskOemUpdate)tasks[0]).Registers);
			var update = (RadioTaskFirmwareUpdate)tasks[3];
			Assert.Equal(new object[] { radio.Version, "Indy", "MAC", 2L }, new object[] { update.Version, update.Source, update.Description, update.Binary.Length });
			Assert.Same(verify.Signatures, ((RadioTaskVerifySignature)tasks[4]).Signatures);
		}

		[Fact]
		public void RadioFirmwareUpdateRefusesAControlWithoutFood()
		{
			var task = new RadioTaskRadioFirmwareUpdate { Binary = new MemoryStream(Image(new Version(2, 5), 8)) };

			var error = Assert.Throws<DownloadException>(() => task.PerformTask(new DownloadContext()));

			Assert.Equal("Radio not prepared for radio firmware update", error.Message);
			Assert.False(Reader.MacInBootloader);
		}

		[Fact]
		public void BatteriesBelowFiftyAreRefusedTerminalFirst()
		{
			var cases = new[]
			{
				new { Terminal = "Medium", Accessory = 49, Error = Resources.ErrorTerminalBatteryTooLow },
				new { Terminal = "High", Accessory = 49, Error = Resources.ErrorAccessoryBatteryTooLow },
				new { Terminal = "High", Accessory = 50, Error = (string)null },
			};
			string file = WriteFile();

			foreach (var battery in cases)
			{
				Environment.SetEnvironmentVariable("POWER_BATTERY_STRENGTH", battery.Terminal);
				Reader.BatteryLevel = battery.Accessory;

				var error = Record.Exception(() => DownloadService.ProcessFileAndPerformTasks(file, new DownloadContext()));

				Assert.Equal(battery.Error, error == null ? null : error.Message);
			}
		}

		[Fact]
		public void ProgressIsThePercentOfTheImageRead()
		{
			var context = new DownloadContext();
			var percents = new List<int>();
			context.PropertyChanged += (sender, e) => percents.Add(context.PercentComplete);

			using (var adapter = new StreamPositionContextAdapter(context, new MemoryStream(new byte[300])))
			{
				var buffer = new byte[216];
				while (adapter.Stream.Read(buffer, 0, buffer.Length) > 0)
				{
				}
			}

			Assert.Equal(new[] { 72, 100 }, percents);
		}

		[Fact]
		public void SignaturesDifferingOnlyInHardwareCaseAreOneKey()
		{
			var signatures = new HashSet<FirmwareSignature> { ReaderSignature, new FirmwareSignature(new Version(2, 4, 3, 0), "ra00107", new Version(3, 1, 0, 0)) };

			Assert.Single(signatures);
		}
	}
}
