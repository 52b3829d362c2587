/*
 * Wraps a fingerprint reader behind IFingerprintReader. StartCapture opens the first attached
 * reader when the previous session has ended, then launches a background Capture task. StopCapture
 * cancels the token and the reader's capture, then disposes the reader, and RestartCapture chains
 * the two. The shared state is _reader, the cancellation source and _hasSuccessfullyStopped, which
 * decides whether StartCapture must open a reader again. Capture raises an empty preview, waits
 * briefly, makes one blocking capture and publishes the first view, which CreateBitmap converts
 * into JPEG bytes. Failures are logged and reported as false or null rather than thrown; only a
 * rolled-capture request throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using DPUruNet;
using DPUruNet.Constants;

using Valid.Fingerprint.Infrastructure.Contracts;
using Valid.Fingerprint.Infrastructure.Enums;
using Valid.Fingerprint.Infrastructure.Models.Events;
using Valid.Fingerprint.Infrastructure.Models.Fingerprint;
using Valid.Logging.Infrastructure.Models;
using Valid.Logging.Infrastructure.Services.Contracts;
using Valid.Shared.DomainEvents;
using Valid.USB;

namespace Valid.DigitalPersona
{
    public class DigitalPersona : IFingerprintReader
    {
        #region [Properties]

        public DomainEventManager EventManager { get; set; }

        /// <summary>
        /// The setter ignores its value, so this always reads false.
        /// </summary>
        public bool UseGrFingerIfAvailable { get => false; set { } }

        private readonly ILoggingService _log;
        private Reader _reader;
        private Task _captureTask;
        private CancellationTokenSource _captureTaskToken;
        /// <summary>
        /// True when no reader is open: it is set in the constructor and after a successful cancel
        /// in StopCapture, and cleared once StartCapture succeeds. StartCapture opens a fresh
        /// reader only while it is true.
        /// </summary>
        private bool _hasSuccessfullyStopped;

        /// <summary>
        /// Only Normal is listed. StartCapture and RestartCapture throw for Rolled, which is also
        /// their default argument, so callers pass Normal explicitly.
        /// </summary>
        public CaptureType[] AvailableCaptureModes => new CaptureType[] { CaptureType.Normal };

        #endregion [Properties]

        #region [Constructor]

        public DigitalPersona(
            DomainEventManager eventManager,
            ILoggingService logService)
        {
            EventManager = eventManager;
            _log = logService;

            // Starting as stopped makes the first StartCapture open a reader.
            _hasSuccessfullyStopped = true;
        }

        #endregion [Constructor]

        #region [Event Raisers]

        public void OnFingerprintPreview(FingerprintPreviewEvent @event)
        {
            EventManager.Raise(@event);
        }

        public void OnFingerprintCaptured(FingerprintCapturedEvent @event)
        {
            EventManager.Raise(@event);
        }

        public void OnFingerDown(FingerDownEvent @event)
        {
            EventManager.Raise(@event);
        }

        public void OnFingerUp(FingerUpEvent @event)
        {
            EventManager.Raise(@event);
        }

        #endregion [Event Raisers]

        #region [Methods]

        public Task<bool> IsDevicePresent()
        {
            try
            {
                // Looks up the USB device by fixed identifier strings; any exception from the
                // lookup is logged and treated as absent.
                return Task.FromResult(Device.IsDevicePresent("05BA", "000A", ""));
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
                return Task.FromResult(false);
            }
        }

        public Task<bool> StartCapture(CaptureType captureType = CaptureType.Rolled)
        {
            if (captureType == CaptureType.Rolled)
                throw new ArgumentException("Os Digital Persona não oferecem suporte a captura rolada.", nameof(captureType));

            try
            {
                var readers = ReaderCollection.GetReaders();

                // With no reader attached the method returns false without touching any state.
                if (readers.Count > 0)
                {
                    // A reader left open by an earlier start without a successful stop is reused
                    // rather than opened again.
                    if (_hasSuccessfullyStopped)
                    {
                        _reader = readers.First();

                        // If opening fails the method returns false, and _hasSuccessfullyStopped
                        // stays true, so the next call retries the open.
                        var openResult = _reader.Open(Constants.CapturePriority.DP_PRIORITY_COOPERATIVE);

                        if (!openResult.IsOk())
                            return Task.FromResult(false);
                    }

                    // A new task is launched only when none exists or the previous one was
                    // cancelled, so a second StartCapture without a stop does not start a second
                    // capture on the same reader.
                    if (_captureTaskToken == null || _captureTaskToken.IsCancellationRequested)
                    {
                        var token = _captureTaskToken = new CancellationTokenSource();
#pragma warning disable 4014
                        // The task is not awaited; Capture reports only through events and the
                        // log, and polls the token it was started with.
                        _captureTask = Task.Run(() => Capture(token.Token), token.Token);
#pragma warning restore 4014
                    }

                    _hasSuccessfullyStopped = false;
                    return Task.FromResult(true);
                }
                else
                {
                    return Task.FromResult(false);
                }
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
                return Task.FromResult(false);
            }
        }

        public Task<bool> StopCapture()
        {
            try
            {
                // Cancelling the token first lets Capture, which polls it, return without
                // publishing anything once the blocking reader call is interrupted.
                if (_captureTaskToken != null)
                    _captureTaskToken.Cancel();

                var cancelResult = _reader.CancelCapture();

                // Only a successful cancel marks the session stopped and disposes the reader. On
                // failure the reader stays open, and the next StartCapture reuses it.
                if (cancelResult.IsOk())
                {
                    _hasSuccessfullyStopped = true;
                    _reader.Dispose();

                    return Task.FromResult(true);
                }

                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
                return Task.FromResult(false);
            }
        }

        public async Task<bool> RestartCapture(CaptureType captureType = CaptureType.Rolled)
        {
            if (captureType == CaptureType.Rolled)
                throw new ArgumentException("Os Digital Persona não oferecem suporte a captura rolada.", nameof(captureType));

            try
            {
                // The stop result is ignored; the start proceeds either way and reuses the
                // still-open reader if the stop failed.
                await StopCapture();
                return await StartCapture(captureType);
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
                return false;
            }
        }

        #endregion [Methods]

        private async Task Capture(CancellationToken token)
        {
            try
            {
                OnFingerprintPreview(new FingerprintPreviewEvent
                {
                    Fingerprint = null
                });

                if (token.IsCancellationRequested)
                    return;

                // The delay is checked for cancellation before and after, so a stop issued right
                // after a start ends the task before it reaches the reader.
                await Task.Delay(50);

                if (token.IsCancellationRequested)
                    return;

                _reader.GetStatus();

                // GetStatus refreshes Status, which is read next; calibration runs only when the
                // reader reports it is needed.
                if (_reader.Status.Status == Constants.ReaderStatuses.DP_STATUS_NEED_CALIBRATION)
                    _reader.Calibrate();

                // Blocks for up to 30 * 1000 = 30,000 milliseconds at the first resolution the
                // reader reports. This is the only capture the task makes.
                var captureResult = _reader.Capture(Constants.Formats.Fid.ANSI, Constants.CaptureProcessing.DP_IMG_PROC_DEFAULT, 30 * 1000, _reader.Capabilities.Resolutions.First());

                // This check comes before the result code, so a cancelled capture is dropped
                // silently.
                if (token.IsCancellationRequested)
                    return;

                if (!captureResult.ResultCode.IsOk())
                    return;

                // CreateBitmap treats the Bytes of the first view as one grey byte per pixel.
                var image = captureResult.Data.Views.First();

                OnFingerprintCaptured(new FingerprintCapturedEvent
                {
                    Result = new FingerprintResult { Fingerprint = CreateBitmap(image.Bytes, image.Width, image.Height) }
                });

            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
            }
        }

        public byte[] CreateBitmap(byte[] bytes, int width, int height)
        {
            try
            {
                // Each grey byte fills the blue, green and red slots of a 24-bit pixel, so the
                // input {10, 200} becomes {10,10,10,200,200,200}.
                var converted = new byte[bytes.Length * 3];
                for (int i = 0; i <= bytes.Length - 1; ++i)
                {
                    converted[i * 3] = bytes[i];
                    converted[i * 3 + 1] = bytes[i];
                    converted[i * 3 + 2] = bytes[i];
                }

                using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
                {
                    var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                    for (int i = 0; i <= bitmap.Height - 1; ++i)
                    {
                        // Rows are copied one at a time because the bitmap stride is padded to a
                        // multiple of four bytes while converted is packed. A width of 5 gives 15
                        // bytes per row but a stride of 16.
                        var ptr = new IntPtr(data.Scan0.ToInt64() + data.Stride * i);
                        // A bytes array shorter than width * height makes Marshal.Copy throw; the
                        // exception is logged and the method yields null.
                        Marshal.Copy(converted, i * bitmap.Width * 3, ptr, bitmap.Width * 3);
                    }

                    bitmap.UnlockBits(data);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        bitmap.Save(memoryStream, ImageFormat.Jpeg);
                        return memoryStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
                // When conversion fails, this null becomes the Fingerprint of the captured event.
                return null;
            }
        }
    }

    public static class ConstantsExtensions
    {
        /// <summary>
        /// Only DP_SUCCESS counts as success; every other result code is a failure.
        /// </summary>
        public static bool IsOk(this Constants.ResultCode value)
        {
            return value == Constants.ResultCode.DP_SUCCESS;
        }
    }
}
