/*
 * Holds the serial port name shared by the form and radio tasks.
 */
namespace CombinedFirmwareLoader.Services
{
    public interface IPortNameProvider
    {
        string PortName { get; set; }
    }
}
