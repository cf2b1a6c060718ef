/*
 * Progress and cancellation state handed to each radio task's PerformTask, plus a log for the
 * tasks.
 */
namespace CombinedFirmwareLoader.Entities
{
    public interface IDownloadContext
    {
        bool IsCancelled { get; set; }
        log4net.ILog Log { get; }
        string Message { get; set; }
        int PercentComplete { get; set; }
        int TaskCount { get; set; }
        int TaskIndex { get; set; }
        string TaskName { get; set; }
    }
}
