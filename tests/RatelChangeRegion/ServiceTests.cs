extern alias ChangeRegion;

namespace ObleMex.Tests.RatelChangeRegion
{
	using System;
	using System.Linq;
	using global::ObleMex.Rfid.Indy;
	using ChangeRegion::RatelChangeRegion;
	using ChangeRegion::RatelChangeRegion.Entities;
	using ChangeRegion::RatelChangeRegion.Services;
	using global::ReaderStandIn;
	using Xunit;

	/// <summary>
	/// The program's jobs through its Service, as the view models call it, on a reader stand-in
	/// linked at COM6: (the program opens the port it stores as COM{index}:).
	/// </summary>
	public class ServiceTests : IDisposable
	{
		private static readonly Guid Etsi = new Guid("a9539133-d894-402f-b8e7-0ff673d18893");
		private readonly Accessory reader = Accessory.Start("COM6:", null);

		public ServiceTests()
		{
			Service.Connection.DeviceName = "COM6:";
		}

		public void Dispose()
		{
			Service.Connection.Disconnect(false);
			// Leaves the program's own default port stored.
			Service.Connection.DeviceName = "COM1:";
			reader.Dispose();
		}

		[Fact]
		public void ConnectListsRegionsForTheSignatureAndReads()
		{
			Assert.Equal(new[] { "COM1:" }, Service.Connection.Enumerate());
			Service.Connection.Connect();

			Assert.True(Service.Connection.IsConnected);
			Assert.Equal("MAC: v2.4.3.0 PCB: RA00107 Image: v3.1.0.0", Service.Regions.FirmwareSignature.ToString());
			var regions = Service.Regions.EnumerateRegions().Select(region => region.ToString()).ToList();
			Assert.Equal(18, regions.Count);
			Assert.Contains("Germany (ETSI)", regions);
			Assert.Contains("Austria (ETSI v1.6)", regions);
			Assert.Contains("Russia (Russia v1.6)", regions);
			Assert.DoesNotContain("Russia (Russia v1.5)", regions);

			RegionInformation information = Service.Regions.ReadRegion();
			Assert.True(information.Selection.IsValid());
			Assert.Equal("Germany (ETSI)", Service.ConvertService.ToRegionCountryCode(information.Selection).ToString());
			Assert.Equal(new DateTime(2021, 3, 1, 9, 30, 0), information.Selection.Timestamp);

			Service.Connection.Disconnect(false);
			Assert.False(Service.Connection.IsConnected);
			Assert.Empty(Service.Regions.EnumerateRegions());
		}

		[Fact]
		public void ConnectKeepsNoReaderWhoseSignatureCannotBeRead()
		{
			// A hardware string descriptor longer than the 16 bytes the signature holds.
			reader.Oem[4] = 0x00520312;
			Assert.Throws<ArgumentOutOfRangeException>(() => Service.Connection.Connect());
			Assert.False(Service.Connection.IsConnected);

			reader.Oem[4] = 0x00520310;
			Service.Connection.Connect();
			Assert.True(Service.Connection.IsConnected);
		}

		[Fact]
		public void ReadFallsBackToTheBackingStoreAndThenToTheRegion()
		{
			Array.Clear(reader.MacCustomerSelection, 0, 8);
			RegionInformation information = Service.Regions.ReadRegion();

			Assert.False(information.Selection.IsValid());
			Assert.True(information.BackingStore.IsValid());
			Assert.Equal("DE", information.BackingStore.CountryCode);

			for (int address = 1480; address < 1488; address++)
			{
				reader.Oem[address] = 0;
			}
			information = Service.Regions.ReadRegion();

			Assert.False(information.BackingStore.IsValid());
			Assert.Equal("ETSI", information.RegionName);
			Assert.Equal(Etsi, information.RegionIdentifier);
		}

		[Fact]
		public void WriteResetsToTheRegionAndVerifies()
		{
			Service.Connection.Connect();
			RegionCountryCode india = Service.Regions.EnumerateRegions().Single(region => region.CountryCode.AlphaTwoCode == "IN");
			int resets = reader.MacResets;

			Service.Regions.WriteRegion(india);
			Service.Connection.Disconnect(true);
			Service.Connection.Connect();

			Assert.Equal(resets + 1, reader.MacResets);
			Assert.Equal(2, reader.OemCommits);
			Assert.Equal(india.RegionIdentifier.Identifier, RatelConvert.ToGuid(Enumerable.Range(1532, 4).Select(address => reader.Oem[address]).ToArray()));
			Assert.Equal(0x003C21DD, reader.Oem[195]);
			Assert.Equal(0, reader.Oem[198]);
			CustomerSelection selection = Service.Regions.ReadRegion().Selection;
			Assert.Equal(india, Service.ConvertService.ToRegionCountryCode(selection));
			Assert.True(Service.Regions.VerifyRegion(india));

			reader.Oem[190] = 0;
			Assert.False(Service.Regions.VerifyRegion(india));
		}
	}
}
