/*
 * Drives the scanner through VCOMWrapper: StartCapture opens the first USB device, reads its
 * configuration, sets the command timeout, arms live mode and starts InitializeCapture on a
 * background task. That loop polls acquisition status every 10 ms and turns each raw native frame
 * into a JPEG preview through FlipAndRotate, CreateColorImage and CreateGreyScaleImage. On a good
 * image it fetches the composite print with its spoof score. Results leave only as events raised
 * through EventManager. The device fields, _spoof, _isCapturing and _captureTaskToken are shared
 * between the caller and the loop, and StopCapture cancels the device operation and the token, waits
 * for the loop to clear _isCapturing, then closes the device.
 */
using Valid.Fingerprint.Infrastructure.Contracts;
using Valid.Fingerprint.Infrastructure.Enums;
using Valid.Fingerprint.Infrastructure.Models.Events;
using Valid.Fingerprint.Infrastructure.Models.Fingerprint;
using Valid.Imaging.Infrastructure.Contracts;
using Valid.Logging.Infrastructure.Services.Contracts;
using Valid.LumidigmSDK;
using Valid.LumidigmSDK.Infrastructure;
using Valid.LumidigmSDK.Infrastructure.Models.Enums;
using Valid.LumidigmSDK.Infrastructure.Models.Structs;
using Valid.Shared.DomainEvents;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Valid.USB;

namespace Valid.Lumidigm_VSeries
{
    public class LumidigmVCOM : IFingerprintReader
    {
        
        private readonly ILoggingService _log;
        private readonly IConversionService _conversionService;
        /// <summary>
        /// Filled by V100_Open in StartCapture and passed by ref to every later VCOMWrapper call,
        /// so it identifies the open device for the whole session.
        /// </summary>
        V100_DEVICE_TRANSPORT_INFO _deviceInfo;
        /// <summary>
        /// Read by V100_Get_Config before the loop starts; the loop sizes its native and composite
        /// buffers from it, so it must be filled first. StopCapture resets it to default.
        /// </summary>
        V100_INTERFACE_CONFIGURATION_TYPE _deviceConfiguration;
        /// <summary>
        /// Spoof score written by V100_Get_Composite_Image and read by IsFakeFinger; it keeps the
        /// last capture's value until the next good image, starting at 0.
        /// </summary>
        int _spoof = 0;

        /// <summary>
        /// Set just before the loop is started and cleared only in the loop's finally block;
        /// StopCapture spins on it before closing the device.
        /// </summary>
        private bool _isCapturing = false;
        private Task _captureTask;
        CancellationTokenSource _captureTaskToken;


        public LumidigmVCOM(DomainEventManager eventManager, ILoggingService logService, IConversionService convSvc)
        {
            EventManager = eventManager;
            _log = logService;
            _conversionService = convSvc;
        }

        public bool IsFakeFinger
        {
            get
            {
                // -1 and anything above 30 count as fake, while 0 to 30 and values below -1 do
                // not. For example, 25 gives false, 31 gives true and the initial 0 gives false.
                if (_spoof == -1) return true;
                if (_spoof <= 30) return false;
                return true;
            }            
        }

        public DomainEventManager EventManager { get; set; }
        /// <summary>
        /// Always reports false and ignores any value assigned.
        /// </summary>
        public bool UseGrFingerIfAvailable { get { return false; } set { } }
        /// <summary>
        /// Only single-finger capture is offered; a new array is built on every read.
        /// </summary>
        public CaptureType[] AvailableCaptureModes => new[] {CaptureType.SingleFinger};

        public void OnFingerprintPreview(FingerprintPreviewEvent @event)
        {
            // Called from the capture loop, which runs on a thread-pool task, so subscribers
            // receive these events off the caller's thread.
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

        public Task<bool> IsDevicePresent()
        {
            try
            {
                // Either of the two identifier pairs counts as present; the check runs
                // synchronously and is wrapped in an already-completed task.
                return Task.FromResult(Device.IsDevicePresent("0525", "3424") || Device.IsDevicePresent("1FAE", "0021"));
            }
            catch(Exception ex)
            {
                _log.Log(Logging.Infrastructure.Models.LogLevel.Error, ex);

                // Any exception is logged and reported as absent rather than thrown.
                return Task.FromResult(false);
            }
        }

        public Task<bool> StartCapture(CaptureType captureType = CaptureType.RollFinger)
        {
            // Roll capture is rejected before the device is touched, so nothing is opened for an
            // invalid mode.
            if (captureType == CaptureType.RollFinger)
                throw new ArgumentException("Os Lumidigms não oferecem suporte a captura rolada.", nameof(captureType));

            // A start while an earlier capture loop still runs restarts instead, so that loop ends
            // and the device is closed before it is opened again.
            if (_isCapturing)
                return RestartCapture(captureType);

            try
            {
                uint numUsbDevices = 0;

                var ret = VCOMWrapper.V100_Get_Num_USB_Devices(ref numUsbDevices);
                if (ret.IsOk() && numUsbDevices > 0)
                {
                    // Always opens device index 0, even when the count shows several devices.
                    _deviceInfo = new V100_DEVICE_TRANSPORT_INFO { DeviceNumber = 0 };

                    ret = VCOMWrapper.V100_Open(ref _deviceInfo);
                    if (!ret.IsOk()) return Task.FromResult(false);

                    // From here on a failed step closes the opened device before returning.
                    ret = VCOMWrapper.V100_Get_Config(ref _deviceInfo, ref _deviceConfiguration);
                    if (!ret.IsOk()) { VCOMWrapper.V100_Close(ref _deviceInfo); return Task.FromResult(false); }

                    var deviceCmd = new V100_INTERFACE_COMMAND_TYPE();
                    ret = VCOMWrapper.V100_Get_Cmd(ref _deviceInfo, ref deviceCmd);
                    if (!ret.IsOk()) { VCOMWrapper.V100_Close(ref _deviceInfo); return Task.FromResult(false); }

                    // The command structure is read, changed and written back, so the other
                    // command settings keep the values the device reported.
                    deviceCmd.TimeOut = 30;

                    ret = VCOMWrapper.V100_Set_Cmd(ref _deviceInfo, ref deviceCmd);

                    if (!ret.IsOk()) { VCOMWrapper.V100_Close(ref _deviceInfo); return Task.FromResult(false); }

                    // Live mode keeps the device streaming frames that the loop reads as previews
                    // until it reports a final status.
                    ret = VCOMWrapper.V100_Arm_Trigger(ref _deviceInfo, V100_TRIGGER_MODE.Live_Mode);
                    if (!ret.IsOk()) { VCOMWrapper.V100_Close(ref _deviceInfo); return Task.FromResult(false); }

                    // The flag is set before the task starts, so a StopCapture issued right away
                    // still waits for the loop to finish.
                    _isCapturing = true;
                    _captureTaskToken = new CancellationTokenSource();
                    // The task always runs, so its finally clears the flag even when a stop
                    // cancels the token before it starts; InitializeCapture checks the token
                    // itself between steps.
                    _captureTask = Task.Run(() => InitializeCapture());

                    return Task.FromResult(true);
                }
                // Reached when the device count fails or is zero; nothing has been opened in that
                // case.
                return Task.FromResult(false);
            }
            catch (Exception ex)
            {
                _log.Log(Logging.Infrastructure.Models.LogLevel.Error, ex);

                return Task.FromResult(false);
            }
        }

        public async Task<bool> StopCapture()
        {
            try
            {
                if (_isCapturing)
                {
                    // The cancel is retried every 50 ms until the device accepts it, so this can
                    // wait indefinitely.
                    var ret = VCOMWrapper.V100_Cancel_Operation(ref _deviceInfo);

                    while (!ret.IsOk())
                    {
                        await Task.Delay(50);
                        ret = VCOMWrapper.V100_Cancel_Operation(ref _deviceInfo);
                    }
                    // The loop leaves at its next token check, whatever status the cancelled
                    // device reports.
                    _captureTaskToken.Cancel();
                }

                // Waits for the capture loop's finally block. When no capture was running this
                // falls straight through to closing.
                while(_isCapturing) 
                    await Task.Delay(50);

                if (!VCOMWrapper.V100_Close(ref _deviceInfo).IsOk())
                    return false;

                _deviceConfiguration = new V100_INTERFACE_CONFIGURATION_TYPE();
                return true;
            }
            catch (Exception ex)
            {
                _log.Log(Logging.Infrastructure.Models.LogLevel.Error, ex);

                return false;
            }
        }

        public async Task<bool> RestartCapture(CaptureType captureType = CaptureType.RollFinger)
        {
            if (captureType == CaptureType.RollFinger)
                throw new ArgumentException("Os Lumidigms não oferecem suporte a captura rolada.", nameof(captureType));

            try
            {
                // The result of StopCapture is ignored; a start is tried even if the close failed.
                await StopCapture();
                return await StartCapture(captureType);
            }
            catch (Exception ex)
            {
                _log.Log(Logging.Infrastructure.Models.LogLevel.Error, ex);

                return false;
            }
        }

        public async Task InitializeCapture()
        {
            try
            {
                while (true)
                {
                    // The token is checked before each slow step so the loop exits after its own
                    // cancel on a good image.
                    if (_captureTaskToken.IsCancellationRequested) return;

                    await Task.Delay(10);

                    // Preset to a status that means keep polling; the return code of the status
                    // call is not checked, so this value stays if the call leaves it unchanged.
                    var acqStatus = V100_ACQ_STATUS_TYPE.ALGORITHM_PROCESSING;
                    VCOMWrapper.V100_Get_Acq_Status(ref _deviceInfo, ref acqStatus);

                    // The native frame is one byte per pixel, so its size is X times Y from the
                    // configuration read at start.
                    var buffer = new byte[_deviceConfiguration.Native_Image_Size_X * _deviceConfiguration.Native_Image_Size_Y];
                    uint retSize = 0;

                    VCOMWrapper.V100_Get_Image(ref _deviceInfo, V100_IMAGE_TYPE.NAT_RAW, buffer, ref retSize);

                    if (_captureTaskToken.IsCancellationRequested) return;
                    // Every pass raises a preview, including the pass that then finds a good
                    // image.
                    OnFingerprintPreview(new FingerprintPreviewEvent { Fingerprint = ToImage(buffer, _deviceConfiguration.Native_Image_Size_X, _deviceConfiguration.Native_Image_Size_Y) });

                    if (_captureTaskToken.IsCancellationRequested) return;
                    // In-progress and positioning statuses loop again; a good image ends the loop
                    // after raising the captured event; AQ_WRONG_FINGER arms the device again and
                    // loops on; AQ_REDO leaves the switch and reaches the return below, ending the
                    // loop without a result.
                    switch (acqStatus)
                    {
                        case V100_ACQ_STATUS_TYPE.AQ_FINGER_PLACED:
                        case V100_ACQ_STATUS_TYPE.AQ_HOLD_FINGER_STILL:
                        case V100_ACQ_STATUS_TYPE.AQ_REMOVE_FINGER:
                        case V100_ACQ_STATUS_TYPE.PARTIAL_FINGERPRINT:
                        case V100_ACQ_STATUS_TYPE.FINGER_TOO_THIN:
                        case V100_ACQ_STATUS_TYPE.FINGER_TOO_HIGH:
                        case V100_ACQ_STATUS_TYPE.FLATTENING_FINGERPRINT:
                        case V100_ACQ_STATUS_TYPE.FINGER_TOO_LEFT:
                        case V100_ACQ_STATUS_TYPE.FINGER_TOO_RIGHT:
                        case V100_ACQ_STATUS_TYPE.FINGER_TOO_STRONG:
                        case V100_ACQ_STATUS_TYPE.ALGORITHM_PROCESSING:
                            continue;
                        case V100_ACQ_STATUS_TYPE.AQ_GOOD_IMAGE:
                            #region Captura finalizada
                            if (_captureTaskToken.IsCancellationRequested) return;

                            uint imageSize = 0;
                            var compositeImage = new byte[_deviceConfiguration.Composite_Image_Size_X * _deviceConfiguration.Composite_Image_Size_Y];
                            // Also writes the spoof score into _spoof, so IsFakeFinger read just
                            // below reflects this capture.
                            var ret = VCOMWrapper.V100_Get_Composite_Image(ref _deviceInfo, compositeImage, ref _spoof, ref imageSize);
                            // A failed composite fetch ends the loop silently; finally still
                            // clears _isCapturing.
                            if (!ret.IsOk()) return;

                            if (_captureTaskToken.IsCancellationRequested) return;
                            OnFingerprintCaptured(new FingerprintCapturedEvent
                            {
                                Result = new FingerprintResult
                                {
                                    Fingerprint = _conversionService.ConvertTo8bpp(ToImage(ConvertTo24BPP(compositeImage, _deviceConfiguration.Composite_Image_Size_X, _deviceConfiguration.Composite_Image_Size_Y), _deviceConfiguration.Composite_Image_Size_X, _deviceConfiguration.Composite_Image_Size_Y, skipTreatment: true)),
                                    IsFake = IsFakeFinger
                                }
                            });

                            // Cancels its own token so any later check sees the capture as
                            // finished.
                            _captureTaskToken.Cancel();
                            return;
                        #endregion

                        #region Problema na imagem, captura de outra digital
                        case V100_ACQ_STATUS_TYPE.AQ_WRONG_FINGER:
                            // The device stays open and configured; arming it again starts a new
                            // acquisition, which this loop goes on polling.
                            VCOMWrapper.V100_Arm_Trigger(ref _deviceInfo, V100_TRIGGER_MODE.Live_Mode);
                            continue;
                        #endregion

                        #region Problema na imagem
                        case V100_ACQ_STATUS_TYPE.AQ_REDO:
                            break;
                        #endregion

                        default:
                            continue;
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                _log.Log(Logging.Infrastructure.Models.LogLevel.Error, ex);

                if (_captureTaskToken.IsCancellationRequested) return;
            }
            finally
            {
                // Runs on every exit, normal, returning or failing, which is what lets StopCapture
                // stop waiting.
                _isCapturing = false;
            }
        }

        private byte[] ToImage(byte[] image, int width, int height, bool skipTreatment = false)
        {
            // Works on a copy so the caller's buffer is never altered.
            var img = (byte[])image.Clone();

            if (!skipTreatment)
            {
                // The transpose swaps dimensions, which is why the bitmap below uses height by
                // width when treatment runs and width by height when it is skipped.
                img = FlipAndRotate(img, height, width);
                img = CreateColorImage(img, height, width);
                img = CreateGreyScaleImage(img, height, width);
            }

            // Rows are copied as one contiguous block, so the data length must match the locked
            // buffer's layout.
            using (var bitmap = new Bitmap(skipTreatment ? width : height, skipTreatment ? height : width, PixelFormat.Format24bppRgb))
            {
                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                    ImageLockMode.WriteOnly, bitmap.PixelFormat);
                Marshal.Copy(img, 0, bitmapData.Scan0, img.Length);
                bitmap.UnlockBits(bitmapData);

                using (var ms = new MemoryStream())
                {
                    // Returned as JPEG bytes, so the preview and composite are lossy images, not
                    // raw pixels.
                    bitmap.Save(ms, ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Draws the whole source scaled into a new bitmap; the caller owns the result and the
        /// source is not disposed here.
        /// </summary>
        public Bitmap ResizeBitmap(Bitmap image, int nWidth, int nHeight)
        {
            var result = new Bitmap(nWidth, nHeight);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(image, 0, 0, nWidth, nHeight);
            }

            return result;
        }

        /// <summary>
        /// Treats the input as a mosaic of 2x2 blocks and builds three full planes from it: GRR
        /// from the top-left sample, GGB from the bottom-right, RBG from the top-right and
        /// bottom-left. Only the first byte of each 3-byte slot in a plane is used. The first pass
        /// reads whole 2x2 blocks, so both dimensions must be even for its indexes to stay in
        /// range.
        /// </summary>
        private byte[] CreateColorImage(byte[] pImage, int nWidth, int nHeight)
        {
            byte[] dest = new byte[nWidth * nHeight * 3];

            int width = nWidth;
            int height = nHeight;

            byte[] GGB = new byte[nWidth * nHeight * 3];
            byte[] RBG = new byte[nWidth * nHeight * 3];  
            byte[] GRR = new byte[nWidth * nHeight * 3];

            for (int y = 0; y < height; y += 2)
            {
                for (int x = 0; x < width; x += 2)
                {
                    // For width 4 at block (0,0): GRR slot 0 gets input 0, GGB slot 15 gets input
                    // 5, RBG slot 3 gets input 1 and RBG slot 12 gets input 4.
                    GRR[(y * width + x) * 3] = pImage[y * width + x];
                    GGB[((y + 1) * width + x + 1) * 3] = pImage[(y + 1) * width + x + 1];
                    RBG[(y * width + x + 1) * 3] = pImage[y * width + x + 1];
                    RBG[((y + 1) * width + x) * 3] = pImage[(y + 1) * width + x];
                }
            }

            for (int y = 0; y < height; y += 2)
            {
                for (int x = 0; x < width - 1; x += 2)
                {
                    // Copies the bottom-right sample into the other three pixels of its block.
                    GGB[(y * width + x) * 3] = GGB[((y + 1) * width + x + 1) * 3];
                    GGB[(y * width + x + 1) * 3] = GGB[((y + 1) * width + x + 1) * 3];
                    GGB[((y + 1) * width + x) * 3] = GGB[((y + 1) * width + x + 1) * 3];
                }
            }

            for (int y = 0; y < height - 1; y += 2)
            {
                for (int x = 0; x < width - 1; x += 2)
                {
                    // Copies the top-left sample into the other three pixels of its block.
                    GRR[((y + 1) * width + x) * 3] = GRR[(y * width + x) * 3];
                    GRR[(y * width + x + 1) * 3] = GRR[(y * width + x) * 3];
                    GRR[((y + 1) * width + x + 1) * 3] = GRR[(y * width + x) * 3];
                }
            }

            for (int y = 0; y < height - 1; y += 2)
            {
                for (int x = 0; x < width - 1; x += 2)
                {
                    // The top-left pixel takes the bottom-left sample of the same block.
                    RBG[(y * width + x) * 3] = RBG[((y + 1) * width + x) * 3];
                }
            }

            for (int y = 1; y < height - 2; y += 2)
            {
                for (int x = 0; x < width - 1; x += 2)
                {
                    // On odd rows the bottom-right pixel takes the top-right sample of the block
                    // below; the last row has no block below and is filled next from the row
                    // above.
                    RBG[(y * width + x + 1) * 3] = RBG[((y + 1) * width + x + 1) * 3];
                }
            }

            for (int x = 0; x < width - 1; x += 2)
            {
                RBG[((height - 1) * width + x + 1) * 3] = RBG[((height - 2) * width + x + 1) * 3];
            }

            int iIndex = 3;

            // Every third byte ends a pixel; its three bytes come from GRR, RBG and GGB in that
            // order. With Format24bppRgb, GDI+ reads them as blue, green and red.
            for (int i = 0; i < (nWidth * nHeight * 3); i++)
            {
                iIndex--;
                if (iIndex == 0)
                {
                    dest[i] = GGB[i - 2];
                    dest[i - 1] = RBG[i - 2];
                    dest[i - 2] = GRR[i - 2];
                    iIndex = 3;
                }
            }

            return dest;
        }

        private byte[] CreateGreyScaleImage(byte[] pImage, int nWidth, int nHeight)
        {
            byte[] dest = (byte[])pImage.Clone();

            uint bufSize = (uint)(nWidth * nHeight * 3);

            int index = 3;

            for (int j = 0; j < bufSize; j++)
            {
                index--;
                if (index == 0)
                {
                    // Integer average of the three bytes; for 10, 20 and 31 the sum 61 gives 20.
                    // The sum tops out at 765, so it fits before the cast.
                    byte grayLevel = (byte)((dest[j] + dest[j - 1] + dest[j - 2]) / 3);
                    dest[j] = grayLevel;
                    dest[j - 1] = grayLevel;
                    dest[j - 2] = grayLevel;

                    index = 3;
                }
            }

            return dest;
        }

        private void AddBorderToM31XImage(ref byte[] image, int nWidth, int nHeight)
        {
            for (int row = 0; row < nHeight; row++)
            {
                for (int col = 0; col < nWidth; col++)
                {
                    if ((((row > 2) && (row < 4)) || ((row > (nHeight - 5)) && (row < (nHeight - 3))) || ((col > 2) && (col < 4)) || ((col > (nWidth - 5)) && (col < (nWidth - 3)))))
                    {
                        image[(row * nWidth) + col] = 140;
                    }

                    if (row < 3 || row > (nHeight - 4) || col < 3 || col > (nWidth - 4))
                    {
                        image[(row * nWidth) + col] = 240;
                    }
                }
            }
        }

        /// <summary>
        /// Transposes a one-byte-per-pixel image whose rows are nNewHeight long: output row i,
        /// column j takes input index i + j * nNewHeight. A 2-wide, 3-high input a b / c d / e f
        /// becomes 3-wide, 2-high a c e / b d f.
        /// </summary>
        private byte[] FlipAndRotate(byte[] image, int nNewWidth, int nNewHeight)
        {
            byte[] rotatedImg = new byte[nNewWidth * nNewHeight];

            int indexPos = 0;

            for (int i = 0; i < nNewHeight; i++)
            {
                for (int j = 0; j < nNewWidth; j++)
                {
                    if (j == 0)
                    {
                        indexPos = i;
                    }
                    else
                    {
                        indexPos += nNewHeight;
                    }

                    rotatedImg[(i * nNewWidth) + j] = image[indexPos];
                }
            }

            return rotatedImg;
        }

        /// <summary>
        /// Repeats each grey byte as all three channels of a 24-bit pixel, so 7, 9 becomes 7, 7, 7,
        /// 9, 9, 9.
        /// </summary>
        private byte[] ConvertTo24BPP(byte[] image, int width, int height)
        {
            int newSize = width * height * 3;
            var img = new byte[newSize];

            int index = 3, j = 0;
            for (int i = 0; i < newSize; i++)
            {
                index--;

                if (index == 0)
                {
                    img[i] = image[j];
                    img[i - 1] = image[j];
                    img[i - 2] = image[j];

                    index = 3;
                    j++;
                }
            }

            return img;
        }
    }
}
