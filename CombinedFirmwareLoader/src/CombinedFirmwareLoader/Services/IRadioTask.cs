/*
 * One named step of a download run, performed against a shared context.
 */
using CombinedFirmwareLoader.Entities;

namespace CombinedFirmwareLoader.Services
{
    public interface IRadioTask
    {
        string TaskName { get; }
        void PerformTask(IDownloadContext context);
    }
}
