/*
 * Exposes a port name that callers can both read and replace.
 */
namespace ChannelSelect.Services
{
    public interface IPortNameProvider
    {
        string PortName { get; set; }
    }
}
