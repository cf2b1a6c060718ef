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
	}
}
