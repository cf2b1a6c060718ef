/*
 * Wraps a stream in a NotifyPositionStream and turns each of its position changes into a
 * whole-number PercentComplete on a download context. Callers read through the Stream property.
 * Disposing only unsubscribes from the wrapper and disposes neither stream, so the caller still
 * owns the stream it passed in.
 */
using System;
using System.IO;
using CombinedFirmwareLoader.Entities;

namespace CombinedFirmwareLoader.Services
{
    public class StreamPositionContextAdapter : IDisposable
    {
        private bool disposed = false;
        private NotifyPositionStream stream;
        private IDownloadContext context;

        public StreamPositionContextAdapter(IDownloadContext context, Stream stream)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            this.context = context;
            this.stream = new NotifyPositionStream(stream);
            this.stream.PositionChanged += Stream_PositionChanged;
        }

        public Stream Stream
        {
            get { return this.stream; }
        }

        #region IDisposable Pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // After this, further reads through Stream no longer change the context.
                    stream.PositionChanged -= Stream_PositionChanged;
                }

                disposed = true;
            }
        }

        #endregion

        private void Stream_PositionChanged(object sender, EventArgs e)
        {
            // Multiplies as a long before dividing, so large positions do not overflow int;
            // integer division truncates, so for example position 1000 of 2048 gives 48.
            var percent = (int)((this.stream.Position * 100L) / this.stream.Length);
            // Skips the write when the whole percent has not changed, so small reads within the
            // same percent cause no update.
            if (context.PercentComplete != percent)
            {
                context.PercentComplete = percent;
            }
        }
    }
}
