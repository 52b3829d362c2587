/*
 * STAND-IN for the Lumidigm V-series wrapper (VCOMWrapper), with only the V100_* calls
 * Valid.Lumidigm_VSeries makes. One USB device is attached; it opens when VALID_FINGER_IMAGE names
 * a readable image (see ../FingerImage/FingerImage.cs), whose size is the native and composite
 * size. Once armed, the acquisition status steps with the frames: processing while the sensor is
 * empty, then AQ_FINGER_PLACED, AQ_HOLD_FINGER_STILL and AQ_GOOD_IMAGE, when the composite image
 * can be fetched; after V100_Cancel_Operation it reads AQ_CANCELLED_BY_USER. The spoof score is 0
 * for a live finger and -1 for a fake one (VALID_FINGER_FAKE=1). With VALID_FINGER_WRONG=1 the
 * finger presented is not the one asked for: where a good image would come, the status reads
 * AQ_WRONG_FINGER.
 */
using System;
using System.Diagnostics;
using StandIns;
using Valid.LumidigmSDK.Infrastructure.Models.Enums;
using Valid.LumidigmSDK.Infrastructure.Models.Structs;

namespace Valid.LumidigmSDK
{
    public static class VCOMWrapper
    {
        private static FingerImage _finger;
        private static V100_INTERFACE_COMMAND_TYPE _command;
        private static readonly Stopwatch _armed = new Stopwatch();
        private static volatile bool _cancelled;

        private static int Frame => (int)(_armed.ElapsedMilliseconds / FingerImage.FrameTime);

        private static V100_ACQ_STATUS_TYPE Status
        {
            get
            {
                if (_cancelled)
                    return V100_ACQ_STATUS_TYPE.AQ_CANCELLED_BY_USER;
                if (Frame < FingerImage.FramesBeforeFinger)
                    return V100_ACQ_STATUS_TYPE.ALGORITHM_PROCESSING;
                if (Frame == FingerImage.FramesBeforeFinger)
                    return V100_ACQ_STATUS_TYPE.AQ_FINGER_PLACED;
                if (Frame == FingerImage.FramesBeforeFinger + 1)
                    return V100_ACQ_STATUS_TYPE.AQ_HOLD_FINGER_STILL;
                return Environment.GetEnvironmentVariable("VALID_FINGER_WRONG") == "1" ? V100_ACQ_STATUS_TYPE.AQ_WRONG_FINGER : V100_ACQ_STATUS_TYPE.AQ_GOOD_IMAGE;
            }
        }

        public static V100_RESULT V100_Get_Num_USB_Devices(ref uint count)
        {
            count = 1;
            return V100_RESULT.OK;
        }

        public static V100_RESULT V100_Open(ref V100_DEVICE_TRANSPORT_INFO device)
        {
            _finger = device.DeviceNumber == 0 ? FingerImage.Read() : null;
            return _finger != null ? V100_RESULT.OK : V100_RESULT.NO_DEVICE;
        }

        public static V100_RESULT V100_Close(ref V100_DEVICE_TRANSPORT_INFO device)
        {
            if (_finger == null)
                return V100_RESULT.NOT_OPEN;
            _finger = null;
            _armed.Reset();
            return V100_RESULT.OK;
        }

        public static V100_RESULT V100_Get_Config(ref V100_DEVICE_TRANSPORT_INFO device, ref V100_INTERFACE_CONFIGURATION_TYPE configuration)
        {
            if (_finger == null)
                return V100_RESULT.NOT_OPEN;
            configuration.Native_Image_Size_X = configuration.Composite_Image_Size_X = _finger.Width;
            configuration.Native_Image_Size_Y = configuration.Composite_Image_Size_Y = _finger.Height;
            return V100_RESULT.OK;
        }

        public static V100_RESULT V100_Get_Cmd(ref V100_DEVICE_TRANSPORT_INFO device, ref V100_INTERFACE_COMMAND_TYPE command)
        {
            command = _command;
            return _finger != null ? V100_RESULT.OK : V100_RESULT.NOT_OPEN;
        }

        public static V100_RESULT V100_Set_Cmd(ref V100_DEVICE_TRANSPORT_INFO device, ref V100_INTERFACE_COMMAND_TYPE command)
        {
            _command = command;
            return _finger != null ? V100_RESULT.OK : V100_RESULT.NOT_OPEN;
        }

        public static V100_RESULT V100_Arm_Trigger(ref V100_DEVICE_TRANSPORT_INFO device, V100_TRIGGER_MODE mode)
        {
            if (_finger == null)
                return V100_RESULT.NOT_OPEN;
            _cancelled = false;
            _armed.Restart();
            return V100_RESULT.OK;
        }

        public static V100_RESULT V100_Cancel_Operation(ref V100_DEVICE_TRANSPORT_INFO device)
        {
            if (_finger == null)
                return V100_RESULT.NOT_OPEN;
            _cancelled = true;
            return V100_RESULT.OK;
        }

        public static V100_RESULT V100_Get_Acq_Status(ref V100_DEVICE_TRANSPORT_INFO device, ref V100_ACQ_STATUS_TYPE status)
        {
            if (_finger == null || !_armed.IsRunning)
                return V100_RESULT.NOT_READY;
            status = Status;
            return V100_RESULT.OK;
        }

        /// <summary>The current frame: the finger once it lies on the sensor, else a white frame.</summary>
        public static V100_RESULT V100_Get_Image(ref V100_DEVICE_TRANSPORT_INFO device, V100_IMAGE_TYPE type, byte[] image, ref uint size)
        {
            var finger = _finger;
            if (finger == null || !_armed.IsRunning)
                return V100_RESULT.NOT_READY;
            if (Frame >= FingerImage.FramesBeforeFinger)
                Array.Copy(finger.Grey, image, finger.Grey.Length);
            else
                for (int i = 0; i < finger.Grey.Length; i++)
                    image[i] = 255;
            size = (uint)finger.Grey.Length;
            return V100_RESULT.OK;
        }

        public static V100_RESULT V100_Get_Composite_Image(ref V100_DEVICE_TRANSPORT_INFO device, byte[] image, ref int spoof, ref uint size)
        {
            var finger = _finger;
            if (finger == null || !_armed.IsRunning || Status != V100_ACQ_STATUS_TYPE.AQ_GOOD_IMAGE)
                return V100_RESULT.NOT_READY;
            Array.Copy(finger.Grey, image, finger.Grey.Length);
            spoof = FingerImage.IsFake ? -1 : 0;
            size = (uint)finger.Grey.Length;
            return V100_RESULT.OK;
        }
    }
}
