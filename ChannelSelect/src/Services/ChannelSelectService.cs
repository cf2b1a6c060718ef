/*
 * Connects to the radio on the shared provider's port and checks that the reader reports a
 * permitted region. Read then returns the channel table, while Update writes a new table and its
 * selection indicator, commits and resets. Each call opens and disposes its own RadioInterface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObleMex.Rfid.Indy;
using ChannelSelect.Entities;
using Res = ChannelSelect.Properties.Resources;

namespace ChannelSelect.Services
{
	public class ChannelSelectService
	{
		public static IEnumerable<OemFrequencyConfiguration> Read()
		{
			using (RadioInterface radioInterface = new RadioInterface
				(
					Service.PortNameProvider.PortName
				))
			{
				try
				{
					radioInterface.DetermineRadioState();
				}
				catch (IOException)
				{
					// An IOException on first contact becomes a ServiceException whose message the
					// UI can show; other exceptions pass through unchanged.
					throw new ServiceException
					(
						Res.ErrorFailedToConnectToRadio
					);
				}

				Guid region = radioInterface.ReadRegionIdentifier();
				if (!Regions.PermittedRegions.Contains(region))
				{
					throw new ServiceException
					(
						Res.ErrorReaderIsNotEtsi
					);
				}

				radioInterface.ReadSelectionIndicator();
				IEnumerable<OemFrequencyConfiguration> channels = radioInterface.ReadChannels();

				// ReadChannels fills a List before returning, so all data is read before the
				// interface is disposed.
				return channels;
			}
		}

		public static void Update(IEnumerable<OemFrequencyConfiguration> channels)
		{
			// Validation runs before connecting, so a null, empty or all-disabled list never
			// reaches the device.
			channels.Validate();

			using (RadioInterface radioInterface = new RadioInterface
				(
					Service.PortNameProvider.PortName
				))
			{
				try
				{
					radioInterface.DetermineRadioState();
				}
				catch (IOException)
				{
					throw new ServiceException
					(
						Res.ErrorFailedToConnectToRadio
					);
				}

				Guid region = radioInterface.ReadRegionIdentifier();
				if (!Regions.PermittedRegions.Contains(region))
				{
					throw new ServiceException
					(
						Res.ErrorReaderIsNotEtsi
					);
				}

				int selectorIndicator = channels.AsSelectionIndicator();

				radioInterface.WriteChannels(channels);
				radioInterface.WriteSelectionIndicator(selectorIndicator);

				radioInterface.MacCommitOemChanges();

				radioInterface.MacReset();
			}
		}
	}
}
