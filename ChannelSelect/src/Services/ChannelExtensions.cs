/*
 * Provides the channel-table helpers ChannelSelectService chains between connecting and
 * committing. They read the OEM channel table in fixed-size chunks and write it back as one flat
 * dword array. They also read the region identifier and derive and store a selection indicator
 * from the enabled ETSI channels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObleMex.Rfid.Indy;
using ChannelSelect.Entities;
using Res = ChannelSelect.Properties.Resources;

namespace ChannelSelect.Services
{
	/// <summary>
	/// Carries the resource messages for connection and region failures, and the view model shows
	/// its Message.
	/// </summary>
	[Serializable]
	public class ServiceException : ApplicationException
	{
		public ServiceException()
			: base()
		{
		}

		public ServiceException(string message)
			: base(message)
		{
		}

		public ServiceException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	public static class ChannelExtensions
	{
		/// <summary>
		/// Checks run in order: null throws ArgumentNullException, then an empty sequence or one
		/// with no enabled channel throws ArgumentException.
		/// </summary>
		public static void Validate(this IEnumerable<OemFrequencyConfiguration> channels)
		{
			if (channels == null)
			{
				throw new ArgumentNullException("channels");
			}

			if (channels.Count() < 1)
			{
				throw new ArgumentException(Res.ErrorRegionMustHaveChannels);
			}

			if (!channels.Any(x => x.IsEnabled))
			{
				throw new ArgumentException(Res.ErrorAtLeastOneChannelMustBeEnabled);
			}
		}

		public static bool IsValidForEtsi(this OemFrequencyConfiguration channel)
		{
			// True only when ChannelInformation is one of two accepted values and PllDacControl
			// equals one fixed value.
			return (channel.ChannelInformation == 0x03 || channel.ChannelInformation == 0x01) &&
				channel.PllDacControl == 0x14040400;
		}

		public static OemFrequencyConfiguration ByFrequency
			(
				this IEnumerable<OemFrequencyConfiguration> channels
			,	double frequency
			)
		{
			// Compares frequencies by exact double equality and returns the first match. With no
			// match it returns a new all-zero configuration, so callers can read IsEnabled without
			// a null check.
			return channels.Where
			(
				x => x.Frequency == frequency
			)
			.FirstOrDefault() ?? new OemFrequencyConfiguration(0, 0, 0);
		}

		public static IEnumerable<OemFrequencyConfiguration> ReadChannels(this IOemRegisterAccess registerAccess)
		{
			// Each record is three dwords. At most 50 records (150 dwords) are read, with at most
			// 15 dwords (5 records) per device call.
			const int recordSizeInDwords = 3;
			const int maxRecordCount = 10;

			int address =  OemRegisters.ChannelsFirstOemAddress;
			int dwordCountFromOemSegment = 5 * maxRecordCount * recordSizeInDwords;
			int dwordsReadFromOemSegment = 0;

			int maxDwordCountPerRead = 5 * recordSizeInDwords;

			List<OemFrequencyConfiguration> channels = new List<OemFrequencyConfiguration>();
			Queue<int> readQueue = new Queue<int>();

			while (channels.Count < maxRecordCount * 5)
			{
				// The queue is refilled only when it holds less than one record. For example, the
				// first call reads 15 dwords, five records are built from them, and then the next
				// read starts at address + 15.
				if (readQueue.Count < recordSizeInDwords)
				{
					int readCount = Math.Min(maxDwordCountPerRead, dwordCountFromOemSegment - dwordsReadFromOemSegment);
					// Zero means all 150 dwords have already been requested.
					if (readCount == 0)
					{
						break;
					}

					// MacReadOemData(int,int) and MacReadFlash works for OEM region.
					// Please note that none of the other regions in flash can be read.
					// "MacReadFlash can only be used to read the OEM region in flash.
					// If other regions need to be accessed use the build in functions."
					// (from AmcBoot.h)
					int[] readBlock = registerAccess.MacReadOemData(address, readCount);
					address += readCount;

					dwordsReadFromOemSegment += readCount;

					for (int i = 0; i < readBlock.Length; i++)
					{
						readQueue.Enqueue(readBlock[i]);
					}
				}

				OemFrequencyConfiguration channel = new OemFrequencyConfiguration(
						readQueue.Dequeue()
					,	readQueue.Dequeue()
					,	readQueue.Dequeue()
				);

				// The first record is kept even when empty, while any later empty record ends the
				// table and is not added.
				if (channel.IsEmpty && channels.Count > 0)
				{
					// In case first channel is empty, it means all channels are disabled.
					// However indicator will be available after reading the first empty channel.
					break;
				}

				channels.Add(channel);
			}

			return channels;
		}

		public static void WriteChannels(this IOemRegisterAccess registerAccess, IEnumerable<OemFrequencyConfiguration> channels)
		{
			List<int> buffer = new List<int>();

			// Each channel adds three dwords in a fixed order, and all are written in one call at
			// the address ReadChannels starts from.
			foreach (OemFrequencyConfiguration channel in channels)
			{
				buffer.Add(channel.ChannelInformation);
				buffer.Add(channel.PllDividerMultiplier);
				buffer.Add(channel.PllDacControl);
			}

			registerAccess.MacWriteOemData(OemRegisters.ChannelsFirstOemAddress, buffer.ToArray());
		}

		public static int AsSelectionIndicator(this IEnumerable<OemFrequencyConfiguration> channels)
		{
			// Each enabled ETSI channel ORs in its own constant. With channels 4 and 13 enabled
			// this gives 0x0004000000 | 0x0D = 0x0400000D, and with none enabled it gives 0.
			int selector = 0;

			if (channels.ByFrequency(EtsiFrequency.Channel4).IsEnabled)
			{
				selector |= 0x0004000000; // b0100_0000_0000_0000_0000_0000_0000;
			}

			if (channels.ByFrequency(EtsiFrequency.Channel7).IsEnabled)
			{
				selector |= 0x0000070000; // b0111_0000_0000_0000_0000;
			}

			if (channels.ByFrequency(EtsiFrequency.Channel10).IsEnabled)
			{
				selector |= 0x0000000A00; // b0000_0000_0000_1010_0000_0000;
			}

			if (channels.ByFrequency(EtsiFrequency.Channel13).IsEnabled)
			{
				selector |= 0x000000000D; // b0000_1101;
			}

			return selector;
		}

		public static int ReadSelectionIndicator(this IOemRegisterAccess registerAccess)
		{
			return registerAccess.MacReadOemData(OemRegisters.SelectionIndicatorOemAddress, 1)[0];
		}

		public static void WriteSelectionIndicator(this IOemRegisterAccess registerAccess, int value)
		{
			registerAccess.MacWriteOemData(OemRegisters.SelectionIndicatorOemAddress, new int[] { value });
		}

		public static Guid ReadRegionIdentifier(this IOemRegisterAccess registerAccess)
		{
			// Four 32-bit dwords supply the 16 bytes a Guid needs.
			return RatelConvert.ToGuid(registerAccess.MacReadOemData(OemRegisters.RegionInformationAddress, 4));
		}
	}
}
