namespace ObleMex.Tests.Rfid
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using global::ObleMex.Rfid.Indy;
	using global::ReaderStandIn;
	using Xunit;

	/// <summary>
	/// The radio jobs through RadioInterface(portName) on the reader stand-in, one stand-in a test.
	/// </summary>
	public class RadioInterfaceTests : IDisposable
	{
		private readonly string port = Path.Combine(Path.GetTempPath(), "reader-" + Guid.NewGuid().ToString("N"));
		private readonly Accessory reader;

		public RadioInterfaceTests()
		{
			reader = Accessory.Start(port, null);
		}

		public void Dispose()
		{
			reader.Dispose();
		}

		[Fact]
		public void DetermineRadioStateWithBothInFirmware()
		{
			using (var radio = new RadioInterface(port))
			{
				radio.DetermineRadioState();

				Assert.Equal(FirwareState.Firmware, radio.RadioState);
				Assert.Equal(FirwareState.Firmware, radio.ControlState);
				Assert.Equal("31200042", radio.RadioSerialNumber);
				Assert.Equal("CY0042417", radio.ControlSerialNumber);
				Assert.Equal(new Version(2, 4, 3, 0), radio.RadioFirmwareVersion);
				Assert.Equal(new Version(1, 0, 3, 0), radio.RadioBootloaderVersion);
				Assert.Equal(new Version(2, 6, 0, 0), radio.ControlFirmwareVersion);
				Assert.Equal(new Version(1, 4, 2, 0), radio.ControlBootloaderVersion);
			}
		}

		[Fact]
		public void DetermineRadioStateWithControlInBootloader()
		{
			reader.ControlInBootloader = true;

			using (var radio = new RadioInterface(port))
			{
				radio.DetermineRadioState();

				Assert.Equal(FirwareState.Unknown, radio.RadioState);
				Assert.Equal(FirwareState.Bootloader, radio.ControlState);
				Assert.Equal(new Version(1, 4, 2), radio.ControlBootloaderVersion);
				Assert.Null(radio.ControlFirmwareVersion);
			}
		}

		[Fact]
		public void DetermineRadioStateWithMacInBootloader()
		{
			reader.MacInBootloader = true;

			using (var radio = new RadioInterface(port))
			{
				radio.DetermineRadioState();

				Assert.Equal(FirwareState.Bootloader, radio.RadioState);
				Assert.Equal("BL31200042", radio.RadioSerialNumber);
				Assert.Equal(FirwareState.Firmware, radio.ControlState);
			}
		}

		[Fact]
		public void OemWordsAreWrittenReadAndCommitted()
		{
			using (var radio = new RadioInterface(port))
			{
				radio.MacWriteOemData(300, new[] { 7, 8 });
				radio.MacCommitOemChanges();
				radio.MacUpdateOem(new[] { new KeyValuePair<int, int>(310, -1) });

				Assert.Equal(new[] { 7, 8 }, radio.MacReadOemData(300, 2));
				Assert.Equal(-1, reader.Oem[310]);
			}
		}

		[Fact]
		public void ControlFirmwareIsDownloadedInItsBootloader()
		{
			using (var radio = new RadioInterface(port))
			{
				radio.DetermineRadioState();
				radio.ControlResetToBootloader();
				Assert.True(reader.ControlInBootloader);

				radio.ControlDownloadFirmware(Image(new Version(3, 0, 1, 0), 500));
				radio.DetermineRadioState();

				Assert.Equal(FirwareState.Firmware, radio.ControlState);
				Assert.Equal(new Version(3, 0, 1, 0), radio.ControlFirmwareVersion);
			}
		}

		[Fact]
		public void ControlFirmwareDownloadNeedsTheBootloader()
		{
			using (var radio = new RadioInterface(port))
			{
				radio.Open();

				Assert.Throws<InvalidOperationException>(() => radio.ControlDownloadFirmware(Image(new Version(3, 0), 8)));
			}
		}

		[Fact]
		public void MacFirmwareIsUpdatedWithARetryAndRuns()
		{
			// One refused block is sent again.
			reader.RangeFaults.Enqueue(NonVolatileMemoryStatus.CrcError);

			using (var radio = new RadioInterface(port))
			{
				radio.Open();
				radio.RadioResetToBootloader();
				radio.DetermineRadioState();
				Assert.Equal(FirwareState.Bootloader, radio.RadioState);

				radio.MacUpdateNonVolatileMemory(Image(new Version(2, 5, 0, 0), 600));
				radio.DetermineRadioState();

				Assert.Equal(FirwareState.Firmware, radio.RadioState);
				Assert.Equal(new Version(2, 5, 0, 0), radio.RadioFirmwareVersion);
			}
		}

		[Fact]
		public void MacUpdateGivesUpOnABlockRefusedTwiceButCompletes()
		{
			reader.RangeFaults.Enqueue(NonVolatileMemoryStatus.CrcError);
			reader.RangeFaults.Enqueue(NonVolatileMemoryStatus.CrcError);

			using (var radio = new RadioInterface(port))
			{
				var error = Assert.Throws<RfidErrorException>(() => radio.MacUpdateNonVolatileMemory(Image(new Version(2, 5), 600)));

				Assert.Equal(RfidStatus.ErrorNonVolatileCrcFailed, error.Error);
				Assert.Equal(1, reader.UpdateCompletes);
			}
		}

		[Fact]
		public void MacUpdateEndsAtACriticalStatusWithoutCompleting()
		{
			reader.RangeFaults.Enqueue(NonVolatileMemoryStatus.WriteFailed);

			using (var radio = new RadioInterface(port))
			{
				var error = Assert.Throws<RfidErrorException>(() => radio.MacUpdateNonVolatileMemory(Image(new Version(2, 5), 600)));

				Assert.Equal(RfidStatus.ErrorNonVolatileWriteFailed, error.Error);
				Assert.Equal(0, reader.UpdateCompletes);
			}
		}

		[Fact]
		public void FirmwareSignatureJoinsMacRegisterAndOemWords()
		{
			var expected = new byte[24];
			Buffer.BlockCopy(new byte[] { 0, 3, 4, 2, 0, 0, 1, 3 }, 0, expected, 0, 8);
			Buffer.BlockCopy(RatelConvert.GetBytes("RA00107"), 0, expected, 8, 16);

			using (var radio = new RadioInterface(port))
			{
				Assert.Equal(Convert.ToBase64String(expected), radio.ReadFirmwareSignatureAsBase64());
			}
		}

		[Fact]
		public void BatteryPercentIsTheAccessorys()
		{
			reader.BatteryLevel = 42;

			using (var radio = new RadioInterface(port))
			{
				Assert.Equal(42, radio.ReadBatteryPercent());
			}
		}

		[Fact]
		public void MacResetResetsAndClosesThePort()
		{
			using (var radio = new RadioInterface(port))
			{
				radio.Open();
				radio.MacReset();

				Assert.False(radio.IsOpen);
				Assert.Equal(1, reader.MacResets);
			}
		}

		[Fact]
		public void AbortAndCancelLeaveTheRadioAnswering()
		{
			using (var transport = new SerialTransport(port))
			{
				transport.Open();
				transport.AbortRadio();
				transport.CancelRadio();

				Assert.Equal("31200042", transport.GetSerialNumber());
			}
		}

		private static Stream Image(Version version, int length)
		{
			var image = new byte[length];
			new Random(length).NextBytes(image);
			Buffer.BlockCopy(RatelConvert.GetBytes(version), 0, image, 0, 4);
			return new MemoryStream(image);
		}
	}
}
