extern alias ChannelSelect;

namespace ObleMex.Tests.ChannelSelect
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ChannelSelect::ChannelSelect.Entities;
	using ChannelSelect::ChannelSelect.Services;
	using global::ObleMex.Rfid.Indy;
	using Xunit;

	public class ChannelRulesTests
	{
		[Fact]
		public void ReadChannelsPagesFifteenWordsUpToFiftyRecords()
		{
			var oem = new FakeOem(Enumerable.Repeat(Channel(8657, true), 60));

			Assert.Equal(50, oem.ReadChannels().Count());
			Assert.Equal(Enumerable.Range(0, 10).Select(x => 188 + 15 * x), oem.Reads.Select(x => x[0]));
			Assert.All(oem.Reads, x => Assert.Equal(15, x[1]));
		}

		[Fact]
		public void ReadChannelsStopsAtAnEmptyRecordButKeepsAnEmptyFirst()
		{
			var oem = new FakeOem(Enumerable.Repeat(Channel(8657, true), 6));
			Assert.Equal(6, oem.ReadChannels().Count());
			Assert.Equal(2, oem.Reads.Count);

			var empty = new FakeOem(new OemFrequencyConfiguration[0]).ReadChannels();
			Assert.True(empty.Single().IsEmpty);
			Assert.Equal("0.000MHz", empty.Single().Name);
		}

		[Fact]
		public void SelectionIndicatorOrsTheMaskOfEachEnabledEtsiChannel()
		{
			Assert.Equal(0x4000000, new[] { Channel(8657, true), Channel(8663, false) }.AsSelectionIndicator());
			Assert.Equal(0x70000, new[] { Channel(8663, true) }.AsSelectionIndicator());
			Assert.Equal(0xA0D, new[] { Channel(8669, true), Channel(8675, true), Channel(8680, true) }.AsSelectionIndicator());
			Assert.Equal(0, new OemFrequencyConfiguration[0].AsSelectionIndicator());
		}

		[Fact]
		public void ValidateRefusesNoneEmptyAndAllDisabled()
		{
			Assert.Throws<ArgumentNullException>(() => ((IEnumerable<OemFrequencyConfiguration>)null).Validate());
			Assert.Equal("Current version of this tool requires a region to have channels.", Assert.Throws<ArgumentException>(() => new OemFrequencyConfiguration[0].Validate()).Message);
			Assert.Equal("At least one channel must be enabled.", Assert.Throws<ArgumentException>(() => new[] { Channel(8657, false) }.Validate()).Message);
			new[] { Channel(8657, false), Channel(8663, true) }.Validate();
		}

		[Fact]
		public void RegionIdentifierIsReadFromFourWordsAndCheckedAgainstThePermittedOnes()
		{
			var oem = new FakeOem(new OemFrequencyConfiguration[0]);
			Guid etsi = new Guid("a9539133-d894-402f-b8e7-0ff673d18893");
			int[] words = RatelConvert.ToInt32(etsi.ToByteArray());
			for (int i = 0; i < 4; i++)
			{
				oem.Words[1532 + i] = words[i];
			}

			Assert.Equal(etsi, oem.ReadRegionIdentifier());
			Assert.Equal(new[] { 1532, 4 }, oem.Reads.Single());
			Assert.Contains(etsi, Regions.PermittedRegions);
			Assert.DoesNotContain(Guid.Empty, Regions.PermittedRegions);
		}

		[Fact]
		public void ParserReadsNoUserInterfaceAndTheLastPort()
		{
			CommandLineOptions defaults = CommandLineParser.Parse(new string[0]);
			Assert.True(defaults.IsUserInterfaceEnabled);
			Assert.Equal(string.Empty, defaults.PortName);
			Assert.Empty(defaults.Channels);

			CommandLineOptions options = CommandLineParser.Parse(new[] { "-pCOM3:", "-NOUI", "-x", "-pX", "-pcom4" });
			Assert.False(options.IsUserInterfaceEnabled);
			Assert.Equal("com4", options.PortName);
		}

		private static OemFrequencyConfiguration Channel(int multiplier, bool enabled)
		{
			return new OemFrequencyConfiguration(enabled ? 3 : 1, (60 << 16) | multiplier, 0x14040400);
		}

		/// <summary>
		/// OEM words from 188 holding the given channels; every other word is 0.
		/// </summary>
		private class FakeOem : IOemRegisterAccess
		{
			public readonly Dictionary<int, int> Words = new Dictionary<int, int>();

			public readonly List<int[]> Reads = new List<int[]>();

			public FakeOem(IEnumerable<OemFrequencyConfiguration> channels)
			{
				int address = 188;
				foreach (OemFrequencyConfiguration channel in channels)
				{
					Words[address++] = channel.ChannelInformation;
					Words[address++] = channel.PllDividerMultiplier;
					Words[address++] = channel.PllDacControl;
				}
			}

			public int[] MacReadOemData(int address, int count)
			{
				Reads.Add(new[] { address, count });
				return Enumerable.Range(address, count).Select(x => Words.ContainsKey(x) ? Words[x] : 0).ToArray();
			}

			public void MacWriteOemData(int address, int[] data)
			{
				throw new NotSupportedException();
			}

			public void MacCommitOemChanges()
			{
				throw new NotSupportedException();
			}
		}
	}
}
