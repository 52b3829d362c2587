/*
 * Drives the scanner through the SDK's native calls and turns its callbacks into host events.
 * StartCapture initialises the SDK and the device with retries, sets the roll option and registers
 * the preview and capture callbacks. It then hands off to StartFingerCapture, which polls
 * RS_StartCapture to detect finger-down and finger-up. The SDK then calls back on its own: preview
 * frames are copied, trimmed and encoded as grayscale BMPs, and captured frames are encoded the
 * same way or reported as null on error. The device handle, the registered delegates and the
 * _hasStopped flag are shared by all these paths.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using Valid.Fingerprint.Infrastructure;
using Valid.Fingerprint.Infrastructure.Contracts;
using Valid.Fingerprint.Infrastructure.Enums;
using Valid.Fingerprint.Infrastructure.Models.Events;
using Valid.Fingerprint.Infrastructure.Models.Fingerprint;
using Valid.Logging.Infrastructure.Models;
using Valid.Logging.Infrastructure.Services.Contracts;
using Valid.RealScanSDK;
using Valid.USB;

namespace Valid.RealScanD
{
    public class RealScanD : IFingerprintReader
    {
        #region Variables

        private readonly ILoggingService _log;

        /// <summary>
        /// Device handle filled by RS_InitDevice; zero means no device was opened, which
        /// AbortCapture checks before aborting.
        /// </summary>
        private int _handle;

        /// <summary>
        /// The delegates are kept in fields so they stay referenced while native code holds them as
        /// function pointers; a delegate kept only in a local could be garbage-collected while the
        /// SDK still calls it.
        /// </summary>
        private SDKFunctions.CaptureDataCallback _captureCallback;

        private SDKFunctions.PreviewDataCallback _previewCallback;

        private SDKFunctions.RawPreviewCallback _rawPreviewCallback;

        /// <summary>
        /// Set by StopCapture and cleared by StartFingerCapture; both callbacks check it so that
        /// frames arriving during or after teardown raise no events.
        /// </summary>
        private bool _hasStopped = false;

        /// <summary>
        /// Read by StartFingerCapture on every attempt: FlatRight selects capture mode 2, and any
        /// other value selects mode 1.
        /// </summary>
        private CaptureType _captureType = CaptureType.SingleRight;

        #endregion

        #region Constructor

        public RealScanD(Shared.DomainEvents.DomainEventManager eventManager, ILoggingService logService)
        {
            this.EventManager = eventManager;
            this._log = logService;
        }

        #endregion

        #region Properties

        public Shared.DomainEvents.DomainEventManager EventManager { get; set; }

        public bool UseGrFingerIfAvailable { get; set; }

        public CaptureType[] AvailableCaptureModes => new[] { CaptureType.SingleRight, CaptureType.FlatRight };

        #endregion

        #region Event Trigger Functions

        public void OnFingerprintPreview(FingerprintPreviewEvent @event) => this.EventManager.Raise(@event);

        public void OnFingerprintCaptured(FingerprintCapturedEvent @event) => this.EventManager.Raise(@event);

        public void OnFingerDown(FingerDownEvent @event) => this.EventManager.Raise(@event);

        public void OnFingerUp(FingerUpEvent @event) => this.EventManager.Raise(@event);

        #endregion

        #region Public Functions

        public Task<bool> IsDevicePresent()
        {
            try
            {
                // Presence is judged only by the USB identifiers, without opening the device; any
                // exception is logged and reported as absent.
                return Task.FromResult(Device.IsDevicePresent("16D1", "1014", ""));
            }
            catch (Exception ex)
            {
                this._log.Log(LogLevel.Error, ex);
                return Task.FromResult(false);
            }
        }

        public async Task<bool> StartCapture(CaptureType captureType = CaptureType.SingleRight)
        {
            try
            {
                // Stored before initialisation so that a nested call back into StartCapture from
                // StartFingerCapture keeps the same mode.
                this._captureType = captureType;

                var result = 0;

                result = SDKFunctions.RS_InitSDK(null, 0, ref result);

                // reinitialise if already initialised
                if (result == -11)
                {
                    // All open devices are closed before the second RS_InitSDK call; if that close
                    // fails, the method gives up rather than initialise over open devices.
                    result = SDKFunctions.RS_ExitAllDevices();
                    
                    if (result != 0) return false;

                    result = SDKFunctions.RS_InitSDK(null, 0, ref result);
                }
               
                if (result != 0) return false;

                var retryCount = 0;

                // try to establish connection ourselves
                do
                {
                    // Up to five attempts in total; on -106 every device is closed first so that
                    // the next attempt starts clean, and other errors are simply retried.
                    result = SDKFunctions.RS_InitDevice(0, ref this._handle);

                    if (result == -106)
                    {
                        SDKFunctions.RS_ExitAllDevices();
                    }
                    retryCount++;

                } while (retryCount < 5 && result != 0);

                if (result != 0) return false;

                var timeOut = 1000;

                /*
                    * Function:	Sets how the rolled fingerprint data  is combined. The following options are available:
                    * NO_MERGE       default, no data merging
                    * RESTRICTED_MERGE Simple, rectangle-based merge algorithm
                    * ADVANCED_MERGE Advanced merge algorithm
                    * Parameters:	merge - NO_MERGE or RESTRICTED_MERGE or ADVANCED_MERGE
                    *              timeout - specify the max waiting time of the unrolled data when the application quits
                    *              option -	RS_ADVANCED_MAX_ROLLED_CAPTURE - the max rolling number of each finger
                    *                        -	RS_ADVANCED_MIN_ROLLED_CAPTURE -the min rolling number of each finger
                    *                        -	RS_ADVANCED_MAX_UNROLLED_CAPTURE - the max unrolled number of each finger
                    */
                result = SDKFunctions.RS_SetRollFingerOption(this._handle, 2, timeOut, 2);

                // From here on a failed step closes the opened device before returning false.
                if (result != 0) { SDKFunctions.RS_ExitDevice(this._handle); return false; }

                // Preview frames are registered before capture data, and both must succeed before
                // polling starts; any non-zero result stops the start with false.
                this._previewCallback = new SDKFunctions.PreviewDataCallback(this.PreviewDataCallback);

                result = SDKFunctions.RS_RegisterPreviewCallback(this._handle, this._previewCallback);
                if (result != 0) { SDKFunctions.RS_ExitDevice(this._handle); return false; }

                this._captureCallback = new SDKFunctions.CaptureDataCallback(this.SaveImageCallback);

                result = SDKFunctions.RS_RegisterCaptureDataCallback(this._handle, this._captureCallback);
                if (result != 0) { SDKFunctions.RS_ExitDevice(this._handle); return false; }

                // The final result comes from the polling loop, so the method returns true only
                // once RS_StartCapture has reported 0.
                return await this.StartFingerCapture();

            }
            catch (Exception ex)
            {
                this._log.Log(LogLevel.Error, ex);
                return false;
            }
        }

        public Task<bool> StopCapture()
        {
            this._hasStopped = true;
            // Teardown runs only when a capture callback is registered, that is when StartCapture
            // got past registration. The order is abort, unregister, then close the handle.
            if (this._captureCallback != null)
            {
                this.AbortCapture();
                this.UnregisterCallback();
                SDKFunctions.RS_ExitDevice(this._handle);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Reuses the handle and callbacks opened by an earlier StartCapture; it only changes the
        /// mode and polls again, which also clears _hasStopped.
        /// </summary>
        public async Task<bool> RestartCapture(CaptureType captureType = CaptureType.SingleRight)
        {
            this._captureType = captureType;
            return await this.StartFingerCapture();
        }

        private void SaveImageCallback(int deviceHandle, int errorCode, IntPtr imageData, int imageWidth, int imageHeight)
        {
            try
            {
                Console.WriteLine(errorCode);

                if (errorCode == 0) // if successful
                {
                    // convert raw image data to bytes
                    byte[] imageBytes;
                    {
                        using (var ms = new MemoryStream())
                        {
                            // The rows are read at a stride rounded up to a multiple of four
                            // bytes, so a width of 301 gives (301 + 3) / 4 * 4 = 304 and a width
                            // of 300 stays 300. The bitmap reads straight from the SDK's buffer,
                            // so it is saved inside the callback while that buffer is still valid.
                            using (var image = new Bitmap(imageWidth, imageHeight, (imageWidth + 3) / 4 * 4, PixelFormat.Format8bppIndexed, imageData))
                            {
                                // grayscale
                                var pal = image.Palette;

                                var entries = pal.Entries;

                                // The default 8-bit palette is not a gray ramp; mapping index i to
                                // gray level i makes each pixel value its brightness in the saved BMP.
                                for (var i = 0; i < 256; i++)
                                {
                                    entries[i] = Color.FromArgb(i, i, i);
                                }

                                image.Palette = pal;
                                image.Save(ms, ImageFormat.Bmp);
                                imageBytes = ms.ToArray();
                            }
                        }
                    }

                    if (imageBytes != null && !_hasStopped)
                    {
                        this.OnFingerprintCaptured(new FingerprintCapturedEvent() { Result = new FingerprintResult() { Fingerprint = imageBytes } });
                    }
                }
                else // cannot get data
                {
                    // A failed capture still raises the event, with a null fingerprint, so the
                    // host learns the attempt ended.
                    if(!_hasStopped)
                        this.OnFingerprintCaptured(new FingerprintCapturedEvent() { Result = new FingerprintResult() { Fingerprint = null } });
                }
            }
            catch (Exception e)
            {
                this._log.Log(LogLevel.Error, e);
            }
        }

        private void PreviewDataCallback(int deviceHandle, int errorCode, IntPtr imageData, int imageWidth, int imageHeight)
        {
            try
            {
                if (errorCode == 0) // if successful
                {
                    // convert unmanaged pointer into useful byte array
                    var imageBytes = new byte[imageWidth * imageHeight];
                    // The copy assumes tightly packed rows of exactly imageWidth bytes and leaves
                    // the frame in managed memory that outlives the callback.
                    Marshal.Copy(imageData, imageBytes, 0, (imageWidth * imageHeight));

                    this._rawPreviewCallback = this.RawPreviewCallback;
                    this.RawPreviewCallback(errorCode, imageBytes, imageWidth, imageHeight);
                }
            }
            catch (Exception e)
            {
                this._log.Log(LogLevel.Error, e);
            }
        }

        private void UnregisterCallback()
        {
            try
            {
                if (this._captureCallback != null)
                {
                    // Passing null clears the native registration before the field is dropped, so
                    // the SDK is not left holding a delegate that may be collected.
                    SDKFunctions.RS_RegisterCaptureDataCallback(this._handle, null);
                    this._captureCallback = null;
                }

                if (this._previewCallback != null)
                {
                    SDKFunctions.RS_RegisterPreviewCallback(this._handle, null);
                    this._previewCallback = null;
                }
            }
            catch (Exception e)
            {
                this._log.Log(LogLevel.Error, e);
            }
        }

        #endregion

        #region Private Functions

        private async Task<bool> StartFingerCapture()
        {
            try
            {
                this._hasStopped = false;

                var result = 0;

                var retryCount = 10;

                var hasFingerDown = false;

                do
                {
                    // Each attempt waits half a second first, so ten failing attempts take at
                    // least five seconds.
                    await Task.Delay(500);

                    // Calibration is switched off only once the mode is set, so a failed mode
                    // keeps its code for the checks below.
                    result = SDKFunctions.RS_SetCaptureMode(this._handle, this._captureType == CaptureType.FlatRight ? 2 : 1, 0, true);
                    if (result == 0)
                        result = SDKFunctions.RS_SetAutomaticCalibrate(this._handle, false);

                    // On this code the whole start sequence runs again, and that sequence ends in
                    // its own call to StartFingerCapture, so a full polling loop is nested here;
                    // once it has started the capture there is nothing left to start.
                    if (result == -10)
                    {
                        var restartCapture = await this.StartCapture(this._captureType);
                        if (restartCapture)
                        {
                            return true;
                        }
                    }

                    // A capture starts only in a mode that was set; otherwise the attempt counts
                    // as a failed one.
                    if (result == 0)
                        result = SDKFunctions.RS_StartCapture(this._handle, true, 0);

                    Console.WriteLine(result);

                    if (result == -116) // error code: -116, indicating that something touched the finger print reader, found FINGER
                    {
                        this.OnFingerDown(new FingerDownEvent());
                        hasFingerDown = true;
                    }

                    // Finger-up is raised only when an earlier attempt in this loop saw -116, so a
                    // capture that succeeds straight away raises neither finger event.
                    if (hasFingerDown && result == 0)
                    {
                        this.OnFingerUp(new FingerUpEvent());
                    }

                    // Only real errors use up retries; -116 repeats without limit while the finger
                    // stays down, until the result becomes 0 or -212.
                    if (result != 0 && result != -116)
                    {
                        retryCount--;
                    }
                }
                while (result != 0 && result != -212 && retryCount > 0); // until error code: -212, indicating nothing touched the finger print reader and it times out

                return result == 0;
            }
            catch (Exception e)
            {
                this._log.Log(LogLevel.Error, e);
                return false;
            }
        }

        private void AbortCapture()
        {
            try
            {
                // Aborting is skipped when no device handle was ever obtained.
                if (this._handle != 0)
                {
                    SDKFunctions.RS_AbortCapture(this._handle);
                }
            }
            catch (Exception e)
            {
                this._log.Log(LogLevel.Error, e);
            }
        }

        private void RawPreviewCallback(int errorCode, byte[] imageData, int imageWidth, int imageHeight)
        {
            try
            {
                var pitch = imageWidth;

                var height = imageHeight;

                // The width is cut down to a multiple of four so that the bitmap's stride equals
                // pitch and one flat copy into Scan0 lines the rows up. For example, a width of
                // 301 gives pitch 300, and the rightmost column of each row is dropped.
                if (pitch % 4 != 0)
                {
                    pitch -= pitch % 4;
                }

                var imageBuffer = new byte[pitch * height];

                // trim each row to the pitch
                for (var y = 0; y < height; y++)
                {
                    for (var x = 0; x < pitch; x++)
                    {
                        // Source rows advance by the full imageWidth while destination rows
                        // advance by pitch, so only the leading pitch bytes of each row are kept.
                        imageBuffer[(y * pitch) + x] = imageData[(y * imageWidth) + x];
                    }
                }

                using (var image = new Bitmap(pitch, height, PixelFormat.Format8bppIndexed))
                {
                    // copy the data into the bitmap
                    var pixelData = image.LockBits(new Rectangle(0, 0, pitch, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

                    Marshal.Copy(imageBuffer, 0, pixelData.Scan0, imageBuffer.Length);

                    image.UnlockBits(pixelData);

                    // convert to a true grayscale bitmap
                    var pal = image.Palette;

                    for (var i = 0; i < 256; i++)
                    {
                        pal.Entries[i] = Color.FromArgb(i, i, i);
                    }

                    image.Palette = pal;

                    byte[] imageBytes = null;

                    using (var ms = new MemoryStream())
                    {
                        image.Save(ms, ImageFormat.Bmp);
                        imageBytes = ms.ToArray();
                    }

                    // As with captured prints, a frame arriving during or after teardown raises
                    // nothing.
                    if (!_hasStopped)
                        this.OnFingerprintPreview(new FingerprintPreviewEvent() { Fingerprint = imageBytes });
                }
            }
            catch (Exception e)
            {
                this._log.Log(LogLevel.Error, e);
            }
        }

        #endregion
    }
}
