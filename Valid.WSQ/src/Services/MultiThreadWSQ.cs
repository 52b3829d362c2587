/*
 * Runs conversions one at a time in arrival order through a shared ConcurrentQueue. Each public
 * method wraps the matching WSQExtractor conversion in an unstarted task, attaches a continuation,
 * enqueues the task and awaits it. EnqueueNextExtraction starts the queue head if it is still
 * waiting. When a task finishes, its continuation calls StartNextExtraction, which removes the
 * task and starts the new head. Conversions log errors and return null, so a failure still
 * completes and passes the turn on.
 */
using Valid.WSQ.Services.Contracts;
using Valid.WSQ.Infrastructure.Services.Base;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System;
using Valid.Logging.Infrastructure.Models;
using Valid.Logging.Infrastructure.Services.Contracts;

namespace Valid.WSQ.Services
{
    public class MultiThreadWSQ : WSQExtractor, IWSQ
    {
        /// <summary>
        /// Tasks are only ever started from the head of this queue.
        /// </summary>
        ConcurrentQueue<Task> _filaWSQ;

        public MultiThreadWSQ(ILoggingService logSvc) : base(logSvc)
        {
            _filaWSQ = new ConcurrentQueue<Task>();
        }

        public async Task<byte[]> ExtractWSQToImageByteArray(byte[] wsq, ImageFormat format)
        {
            var cts = GenerateCancellationToken();
            // The task is created unstarted and waits in the queue until it reaches the head.
            var extractionTask = new Task<byte[]>((c) => WSQToImageByteArray(wsq, format), cts);
            // Attached before enqueueing, so the hand-off is in place whichever thread starts the
            // task.
            extractionTask.ContinueWith((x) =>
            {
                StartNextExtraction();
                return x.Result;
            });
            EnqueueNextExtraction(extractionTask);
            // Resumes the caller without the captured synchronization context.
            return await extractionTask.ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<Image> ExtractWSQToImage(byte[] wsq, ImageFormat format)
        {
            var cts = GenerateCancellationToken();
            var extractionTask = new Task<Image>((c) => WSQToImage(wsq, format), cts);
            extractionTask.ContinueWith((x) =>
            {
                StartNextExtraction();
                return x.Result;
            });
            EnqueueNextExtraction(extractionTask);
            return await extractionTask.ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<byte[]> GenerateWSQFromImage(Image image)
        {
            var cts = GenerateCancellationToken();
            var extractionTask = new Task<byte[]>((c) => ImageToWSQ(image), cts);
            extractionTask.ContinueWith((x) =>
            {
                StartNextExtraction();
                return x.Result;
            });
            EnqueueNextExtraction(extractionTask);
            return await extractionTask.ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task<byte[]> GenerateWSQFromImage(byte[] image)
        {
            var cts = GenerateCancellationToken();
            var extractionTask = new Task<byte[]>((c) => ImageToWSQ(image), cts);
            extractionTask.ContinueWith((x) =>
            {
                StartNextExtraction();
                return x.Result;
            });
            EnqueueNextExtraction(extractionTask);
            return await extractionTask.ConfigureAwait(continueOnCapturedContext: false);
        }

        private void StartNextExtraction()
        {
            Task nextExtraction = null;
            try
            {                
                // Because only the head is started, the task removed here is normally the one
                // whose continuation is running.
                if (_filaWSQ.TryDequeue(out nextExtraction))
                {
                    if(nextExtraction.Status != TaskStatus.Created)
                        if (_filaWSQ.TryPeek(out nextExtraction))
                            if (nextExtraction.Status == TaskStatus.Created)
                                nextExtraction.Start();
                }
            }
            catch (Exception)
            {
                _log.Log(LogLevel.Warning, string.Format("SNE ON EXCEPTION ID: {0}, Status: {1}", nextExtraction.Id, nextExtraction.Status));
            }
        }

        private void EnqueueNextExtraction(Task extractionTask)
        {
            Task nextExtraction = null;
            try
            {
                // With an empty queue, the new task becomes the head and starts at once; behind a
                // running task it waits for that task's continuation.
                _filaWSQ.Enqueue(extractionTask);
                if (_filaWSQ.Count > 0)
                {
                    _filaWSQ.TryPeek(out nextExtraction);
                    // Two threads can both see the head as Created; the second Start throws, which
                    // the catch logs as a warning.
                    if (nextExtraction.Status == TaskStatus.Created)
                        nextExtraction.Start();
                }

            }
            catch (Exception)
            {
                _log.Log(LogLevel.Warning, string.Format("ENE ON EXCEPTION ID: {0}, Status: {1}", nextExtraction.Id, nextExtraction.Status));
            }
        }

        private CancellationTokenSource GenerateCancellationToken()
        {
            return new CancellationTokenSource(TimeSpan.FromSeconds(60));
        }
    }
}
