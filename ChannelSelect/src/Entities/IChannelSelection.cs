/*
 * Exposes a collection of channel configurations and whether the selection is valid.
 */
using System.Collections.Generic;

namespace ChannelSelect.Entities
{
    public interface IChannelSelection
    {
        ICollection<OemFrequencyConfiguration> Channels { get; }
        bool IsValid { get; }
    }
}
