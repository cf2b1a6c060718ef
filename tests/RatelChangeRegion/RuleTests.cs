extern alias ChangeRegion;

namespace ObleMex.Tests.RatelChangeRegion
{
	using System;
	using System.Windows.Forms;
	using ChangeRegion::ObleMex.Rfid.Connection;
	using ChangeRegion::ObleMex.Rfid.Ratel.Configuration;
	using ChangeRegion::ObleMex.ViewModel;
	using ChangeRegion::RatelChangeRegion;
	using ChangeRegion::RatelChangeRegion.Entities;
	using ChangeRegion::RatelChangeRegion.Services;
	using Xunit;

	public class RuleTests
	{
		private class ClickableButton : Button
		{
			public void RaiseClick()
			{
				OnClick(EventArgs.Empty);
			}
		}

		private static readonly Guid Etsi = new Guid("a9539133-d894-402f-b8e7-0ff673d18893");

		[Fact]
		public void CustomerSelectionWordLayout()
		{
			var selection = new CustomerSelection { CountryCode = "DE", RegionIdentifier = Etsi, Timestamp = new DateTime(637501878000000000) };
			int[] words = CustomerSelectionReader.CustomerSelectionToArray(selection);

			Assert.Equal(new[] { unchecked((int)0x95D59C00), 0x08D8DC94, 0x00440306, 0x45, unchecked((int)0xA9539133), 0x402FD894, unchecked((int)0xF60FE7B8), unchecked((int)0x9388D173) }, words);
			CustomerSelection back = CustomerSelectionReader.CustomerSelectionFromArray(words);
			Assert.Equal("DE", back.CountryCode);
			Assert.Equal(Etsi, back.RegionIdentifier);
			Assert.Equal(selection.Timestamp, back.Timestamp);

			// Ticks out of range (negative here) read as no timestamp.
			Assert.Equal(DateTime.MinValue, CustomerSelectionReader.CustomerSelectionFromArray(new[] { -1, -1, 0, 0, 0, 0, 0, 0 }).Timestamp);
		}

		[Fact]
		public void CustomerSelectionValidateReportsEveryEmptyPart()
		{
			Assert.Equal(new[] { "CountryCode is invalid", "RegionIdentifier is invalid", "TimeStamp is invalid" }, new CustomerSelection().Validate());
			Assert.True(new CustomerSelection { CountryCode = "DE", RegionIdentifier = Etsi, Timestamp = DateTime.Now }.IsValid());
		}

		[Fact]
		public void RegionCountryCodesAreEqualByIdentifierAndCode()
		{
			var a = new RegionCountryCode { RegionIdentifier = new RegulatoryRegionIdentity("ETSI", Etsi), CountryCode = new CountryCode { AlphaTwoCode = "DE", CountryName = "Germany" } };
			var b = new RegionCountryCode { RegionIdentifier = new RegulatoryRegionIdentity("other", Etsi), CountryCode = new CountryCode { AlphaTwoCode = "DE" } };
			var c = new RegionCountryCode { RegionIdentifier = a.RegionIdentifier, CountryCode = new CountryCode { AlphaTwoCode = "FR" } };

			Assert.True(a == b && a.Equals((object)b) && a.GetHashCode() == b.GetHashCode());
			Assert.True(a != c);
			Assert.False(a.Equals(default(RegionCountryCode)));
			Assert.Equal(default(RegionCountryCode), new RegionCountryCode());
			Assert.False(a.Equals("ETSI"));
		}

		[Fact]
		public void DeviceIndexIsTheTrailingNumber()
		{
			Assert.Equal(12, new CommunicationsPort("COM12", null, CommunicationsPortHint.None).DeviceIndex);
			Assert.Equal(3, new CommunicationsPort("COM3:", null, CommunicationsPortHint.None).DeviceIndex);
			Assert.Equal(7, new CommunicationsPort("7", null, CommunicationsPortHint.None).DeviceIndex);
			Assert.Equal(0, new CommunicationsPort("COM", null, CommunicationsPortHint.None).DeviceIndex);
		}

		[Fact]
		public void CanExecuteChangedOnlyWhenTheAnswerChanges()
		{
			bool can = false;
			int changes = 0;
			var command = new DelegateCommand(parameter => { }, parameter => can);
			command.CanExecuteChanged += (sender, e) => changes++;

			Assert.False(command.CanExecute(null));
			Assert.Equal(0, changes);
			can = true;
			Assert.True(command.CanExecute(null) && command.CanExecute(null));
			Assert.Equal(1, changes);
			can = false;
			command.CanExecute(null);
			Assert.Equal(2, changes);
		}

		[Fact]
		public void ControlBinderEnablesAndClicks()
		{
			bool can = false;
			int runs = 0;
			var command = new DelegateCommand(parameter => runs++, parameter => can);

			using (var form = new Form())
			using (var button = new ClickableButton())
			{
				form.Controls.Add(button);
				form.CreateControl();
				new ControlBinder().Bind(command, button);
				Assert.False(button.Enabled);

				can = true;
				command.CanExecute(null);
				Assert.True(button.Enabled);
				button.RaiseClick();
				Assert.Equal(1, runs);

				can = false;
				command.CanExecute(null);
				Assert.False(button.Enabled);
			}
		}
	}
}
