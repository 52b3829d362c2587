/*
 * Controls a fingerprint scanner through the native scanner library and publishes what it sees as
 * domain events. StartCapture opens the device, reads the frame size and turns on the fake-finger
 * check. It then starts two tasks that share one handle: a preview loop that keeps raising preview
 * images and a capture loop that waits for one accepted frame. Both loops turn raw 8-bit grayscale
 * buffers into JPEG bytes through GetImageFromRAW. An accepted capture sets _hasFingerCaptured,
 * which silences the preview, and cancels the preview token; StopCapture cancels both tokens, waits
 * for both loops to end and closes the device.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Valid.Fingerprint.Infrastructure.Contracts;

using Valid.Fingerprint.Infrastructure.Enums;
using Valid.Fingerprint.Infrastructure.Models.Events;
using Valid.Futronic.Infrastructure.Models;
using Valid.Imaging.Infrastructure.Contracts;
using Valid.Shared.DomainEvents;
using Valid.USB;

namespace Valid.Futronic
{
    public class FS : IFingerprintReader
    {
        private readonly IConversionService _conversionService;
        
        /// <summary>
        /// Passed to ftrScanSetOptions as both mask and flags, so only this option bit is selected,
        /// and it is switched on.
        /// </summary>
        private static int FTR_OPTIONS_CHECK_FAKE_REPLICA = 0x00000001;
        /// <summary>
        /// Compared with the last Win32 error after a failed ftrScanGetFrame; a match is reported
        /// as a fake-finger result instead of being silently retried.
        /// </summary>
        public static int FTR_ERROR_NO_FRAME = 0x20000002;

        [DllImport("ftrScanAPI.dll")]
        private static extern IntPtr ftrScanOpenDevice();

        [DllImport("ftrScanAPI.dll")]
        private static extern void ftrScanCloseDevice(IntPtr handle);

        [DllImport("ftrScanAPI.dll")]
        private static extern bool ftrScanGetImageSize(IntPtr handle, ref FtrImageSize imageSize);

        [DllImport("ftrScanAPI.dll")]
        private static extern bool ftrScanIsFingerPresent(IntPtr handle, out FtrFrameParameters frameParameters);

        [DllImport("ftrScanAPI.dll")]
        private static extern bool ftrScanGetImage(IntPtr handle, int nDose, byte[] pBuffer);

        [DllImport("ftrScanAPI.dll")]
        private static extern bool ftrScanGetImage2(IntPtr handle, int nDose, byte[] pBuffer);

        [DllImport("ftrScanAPI.dll")]
        private static extern bool ftrScanSetDiodesStatus(IntPtr handle, byte greenDiodeStatus, byte redDiodeStatus);

        /// <summary>
        /// SetLastError = true is what lets CaptureFinger read the failure code with
        /// Marshal.GetLastWin32Error right after this call.
        /// </summary>
        [DllImport("ftrScanAPI.dll", SetLastError = true)]
        private static extern bool ftrScanGetFrame(IntPtr handle, byte[] pBuffer, out FtrFrameParameters pFrameParameters);

        [DllImport("ftrScanAPI.dll")]
        private static extern bool ftrScanSetOptions(IntPtr handle, int dwMask, int dwFlags);

        /// <summary>
        /// Handle from ftrScanOpenDevice, handed to both capture tasks, which share it; it is
        /// IntPtr.Zero when opening fails and once StopCapture has taken it to close it.
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;
        /// <summary>
        /// Frame dimensions read in FillDeviceInfo; every buffer and bitmap size derives from it,
        /// so it must be filled before the tasks start.
        /// </summary>
        private FtrImageSize _imageSize = default(FtrImageSize);
        /// <summary>
        /// 256-entry grayscale palette where entry i is (i, i, i), built in FillDeviceInfo and
        /// assigned to every generated bitmap.
        /// </summary>
        private ColorPalette _palette;
        /// <summary>
        /// Set by the capture loop once a frame is accepted; the preview loop checks it so no
        /// preview image follows a capture.
        /// </summary>
        private bool _hasFingerCaptured;

        private Task _imagePreviewTask;
        private Task _fingerCaptureTask;
        /// <summary>
        /// Each task has its own token so the capture loop can stop the preview alone, while
        /// StopCapture cancels both. Each loop is handed the handle and tokens of its own start.
        /// </summary>
        private System.Threading.CancellationTokenSource _imagePreviewTaskToken;
        private System.Threading.CancellationTokenSource _fingerCaptureTaskToken;

        public FS(DomainEventManager eventManager, IConversionService convService, bool useGrFinger = false)
        {
            EventManager = eventManager;
            _conversionService = convService;
        }
        /// <summary>
        /// Obtém ou define o gerenciador de eventos
        /// </summary>
        public DomainEventManager EventManager
        { get; set; }

        /// <summary>
        /// Atributo vazio pois não existem algoritmos do GrFinger para o FS
        /// </summary>
        public bool UseGrFingerIfAvailable {
            // Always reads false; assignments are discarded.
            get => default;
            set { }
        }

        /// <summary>
        /// Retorna os algoritmos de captura disponíveis no leitor
        /// </summary>
        public CaptureType[] AvailableCaptureModes {
            // Returns a one-element array holding the default CaptureType value.
            get => new CaptureType[1];
        }

        /// <summary>
        /// The On* methods forward to EventManager without a null check, so EventManager must be
        /// set before capture starts or the background loops throw.
        /// </summary>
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
        
        /// <summary>
        /// Método que determina se o dispositivo está conectado ou não
        /// </summary>
        public Task<bool> IsDevicePresent()
        {
            try
            {
                // Looks the device up by a fixed identifier string; any exception from the check
                // is reported as not present.
                bool deviceIsPresent = Device.IsDevicePresent("1491", "", "");
                if (deviceIsPresent) 
                    return Task.FromResult(true);
                else
                    return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Método que inicia a captura de impressão digital
        /// </summary>
        public Task<bool> StartCapture(CaptureType captureType = CaptureType.Rolled)
        {
            // Rolled is the default argument but is rejected here, so callers must pass another
            // CaptureType explicitly.
            if (captureType == CaptureType.Rolled)
                throw new ArgumentException("O Futronic não oferece suporte a captura rolada.", nameof(captureType));
            // A start while an earlier one still holds the device restarts instead, so the earlier
            // loops end and the device is closed before it is opened again.
            if (_handle != IntPtr.Zero)
                return RestartCapture(captureType);
            try
            {
                // The device is opened on every start; without a device nothing is started and
                // the start fails.
                _handle = ftrScanOpenDevice();
                if (_handle == IntPtr.Zero)
                    return Task.FromResult(false);
                FillDeviceInfo();
                // Enables the fake-finger check before either task requests a frame.
                ftrScanSetOptions(_handle, FTR_OPTIONS_CHECK_FAKE_REPLICA, FTR_OPTIONS_CHECK_FAKE_REPLICA);
                // Reset before the tasks start so that preview images flow again after an earlier
                // capture.
                _hasFingerCaptured = false;
                var handle = _handle;
                var previewToken = _imagePreviewTaskToken = new System.Threading.CancellationTokenSource();
                // Task.Run unwraps the returned Task, so _imagePreviewTask completes when the loop
                // ends; the token only prevents a start that is already cancelled, and the loop
                // itself polls the token it was started with.
                _imagePreviewTask = Task.Run(() => { return FingerPreview(handle, previewToken); }, previewToken.Token);
                var captureToken = _fingerCaptureTaskToken = new System.Threading.CancellationTokenSource();
                _fingerCaptureTask = Task.Run(() => { return CaptureFinger(handle, captureToken, previewToken); }, captureToken.Token);
                // Returns true as soon as the tasks are scheduled; the capture result arrives
                // later as an event, not through this Task.
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Método que para a captura de impressão digital
        /// </summary>
        public async Task<bool> StopCapture()
        {
            try
            {
                // Signals cancellation; the loops notice it on their next check, so an event
                // already in progress may still be raised.
                if (_imagePreviewTaskToken != null)
                    _imagePreviewTaskToken.Cancel();
                if (_fingerCaptureTaskToken != null)
                    _fingerCaptureTaskToken.Cancel();
                // The handle is taken at once, so a second stop finds none to close; the device is
                // closed once both loops have ended, however they ended (a loop cancelled before it
                // began ends as cancelled), and the next start opens it again.
                var handle = _handle;
                _handle = IntPtr.Zero;
                await Task.WhenAny(Task.WhenAll(_imagePreviewTask ?? Task.CompletedTask, _fingerCaptureTask ?? Task.CompletedTask));
                if (handle != IntPtr.Zero)
                    ftrScanCloseDevice(handle);
                return true;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// Método que reinicia a captura de impressão digital
        /// </summary>
        public async Task<bool> RestartCapture(CaptureType captureType = CaptureType.Rolled)
        {
            try
            {
                // Ends the running loops and closes the device before StartCapture opens it again
                // and starts new ones; an exception from either step yields false.
                await StopCapture();
                return await StartCapture(captureType);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return false;
            }
        }

        private void FillDeviceInfo()
        {
            try
            {
                FtrImageSize imageSizeLoc = default(FtrImageSize);
                // The native call writes width and height into the local through ref before it is
                // copied to _imageSize.
                ftrScanGetImageSize(_handle, ref imageSizeLoc);
                _imageSize = imageSizeLoc;
                // An 8bpp indexed bitmap is created only to obtain a 256-entry ColorPalette, since
                // ColorPalette has no public constructor; Palette returns a copy, so the bitmap
                // is disposed at once.
                using (var paletteSource = new Bitmap(imageSizeLoc.nWidth, imageSizeLoc.nHeight, PixelFormat.Format8bppIndexed))
                    _palette = paletteSource.Palette;
                for (int i = 0; i <= 255; i++)
                {
                    // Entries returns the palette's own array, so this writes into _palette in
                    // place; for example, entry 128 becomes RGB(128, 128, 128).
                    _palette.Entries[i] = Color.FromArgb(i, i, i);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        private async Task FingerPreview(IntPtr handle, System.Threading.CancellationTokenSource token)
        {
            // Polls about every 10 ms until cancelled; the second check after the delay skips one
            // more device read once the token has been cancelled.
            while (!token.IsCancellationRequested)
            {
                await Task.Delay(10);
                if (token.IsCancellationRequested)
                    break;
                try
                {
                    // One byte per pixel, so a 320 by 480 frame needs 153600 bytes.
                    byte[] imageData = new byte[_imageSize.nHeight * _imageSize.nWidth];
                    // Only a successful read produces an event; failed reads and exceptions simply
                    // wait for the next iteration.
                    if (ftrScanGetImage2(handle, 4, imageData))
                    {
                        // Checked per frame, so the preview falls silent as soon as the capture
                        // loop accepts a frame, even before the cancellation is seen.
                        if (!_hasFingerCaptured)
                        {
                            OnFingerprintPreview(new FingerprintPreviewEvent()
                            {
                                Fingerprint = GetImageFromRAW(imageData)
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
        }

        private Task CaptureFinger(IntPtr handle, System.Threading.CancellationTokenSource token, System.Threading.CancellationTokenSource previewToken)
        {
            try
            {
                // Returns at once if StopCapture ran before this task started.
                if (token.IsCancellationRequested)
                    return Task.FromResult(true);
                // Allocated once and passed to every frame attempt in the loop below.
                byte[] imageData = new byte[(_imageSize.nWidth * _imageSize.nHeight)];
                FtrFrameParameters frameParams = default(FtrFrameParameters);
                while (!token.IsCancellationRequested)
                {
                    // A failure whose last error equals FTR_ERROR_NO_FRAME raises a result with
                    // IsFake set and no image; any other failure is retried silently.
                    if (!ftrScanGetFrame(handle, imageData, out frameParams))
                    {
                        if (Marshal.GetLastWin32Error() == FTR_ERROR_NO_FRAME)
                        {
                            OnFingerprintCaptured(new FingerprintCapturedEvent()
                            {
                                Result = new Fingerprint.Infrastructure.Models.Fingerprint.FingerprintResult()
                                {
                                    IsFake = true
                                }
                            });
                        }
                        // After a failed attempt, polling goes on unless capture was cancelled in
                        // the meantime.
                        if (token.IsCancellationRequested)
                            return Task.FromResult(true);
                        else
                            continue;
                    }
                    else
                    {
                        // Set before the event is raised so the preview loop drops any frame it is
                        // about to publish.
                        _hasFingerCaptured = true;
                        OnFingerprintCaptured(new FingerprintCapturedEvent()
                        {
                            Result = new Fingerprint.Infrastructure.Models.Fingerprint.FingerprintResult()
                            {
                                Fingerprint = GetImageFromRAW(imageData)
                            }
                        });
                        // Ends the preview after the accepted frame, so only one captured image is
                        // raised per start.
                        previewToken.Cancel();
                        break;
                    }
                }
                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // A failed capture is reported as a result without an image, as a failed
                // conversion is.
                OnFingerprintCaptured(new FingerprintCapturedEvent()
                {
                    Result = new Fingerprint.Infrastructure.Models.Fingerprint.FingerprintResult()
                });
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Reads the buffer row by row at index j * width + i and inverts each byte, so high raw
        /// values become dark pixels. For width 320, pixel (5, 2) reads index 645, and a raw 200
        /// becomes gray 55. Returns JPEG bytes, or null when any step throws.
        /// </summary>
        private byte[] GetImageFromRAW(byte[] rawImage)
        {
            try
            {
                using (Bitmap bitmap = new Bitmap(_imageSize.nWidth, _imageSize.nHeight))
                {
                    for (int i = 0; i < _imageSize.nWidth; i++)
                    {
                        for (int j = 0; j < _imageSize.nHeight; j++)
                        {
                            int color = 255 - rawImage[j * _imageSize.nWidth + i];
                            bitmap.SetPixel(i, j, Color.FromArgb(color, color, color));
                        }
                    }
                    bitmap.Palette = _palette;
                    // The stream is disposed only after ToArray has copied the encoded bytes out.
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        bitmap.Save(memoryStream, ImageFormat.Jpeg);
                        return memoryStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return null;
            }
        }
    }
}
