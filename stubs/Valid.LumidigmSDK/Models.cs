/*
 * STAND-IN for the Lumidigm V-series wrapper: the structs, enums and result check that
 * Valid.Lumidigm_VSeries names, with the members it reads or sets, and the status a cancelled
 * acquisition reports.
 */
namespace Valid.LumidigmSDK.Infrastructure.Models.Structs
{
    public struct V100_DEVICE_TRANSPORT_INFO
    {
        public uint DeviceNumber;
    }

    public struct V100_INTERFACE_CONFIGURATION_TYPE
    {
        public int Native_Image_Size_X;
        public int Native_Image_Size_Y;
        public int Composite_Image_Size_X;
        public int Composite_Image_Size_Y;
    }

    public struct V100_INTERFACE_COMMAND_TYPE
    {
        /// <summary>Seconds an armed acquisition waits for a good image.</summary>
        public int TimeOut;
    }
}

namespace Valid.LumidigmSDK.Infrastructure.Models.Enums
{
    public enum V100_RESULT
    {
        OK,
        NO_DEVICE,
        NOT_OPEN,
        NOT_READY
    }

    public enum V100_TRIGGER_MODE
    {
        Live_Mode
    }

    public enum V100_IMAGE_TYPE
    {
        NAT_RAW
    }

    public enum V100_ACQ_STATUS_TYPE
    {
        ALGORITHM_PROCESSING,
        AQ_FINGER_PLACED,
        AQ_HOLD_FINGER_STILL,
        AQ_REMOVE_FINGER,
        PARTIAL_FINGERPRINT,
        FINGER_TOO_THIN,
        FINGER_TOO_HIGH,
        FLATTENING_FINGERPRINT,
        FINGER_TOO_LEFT,
        FINGER_TOO_RIGHT,
        FINGER_TOO_STRONG,
        AQ_GOOD_IMAGE,
        AQ_WRONG_FINGER,
        AQ_REDO,
        /// <summary>What the device reports once V100_Cancel_Operation has cancelled the acquisition.</summary>
        AQ_CANCELLED_BY_USER
    }
}

namespace Valid.LumidigmSDK.Infrastructure
{
    using Valid.LumidigmSDK.Infrastructure.Models.Enums;

    public static class V100ResultExtensions
    {
        public static bool IsOk(this V100_RESULT result) => result == V100_RESULT.OK;
    }
}
