/*
 * Nests every shared enumeration in one class, referenced as INFOEnum.NAME. Enums serialize as
 * their numbers, so these explicit values are what travels in packages, and renumbering a member
 * changes how sent JSON is read.
 */
using System;

namespace SyneTra.JsonINFO
{
    [Serializable]
    public class INFOEnum
    {
        /// <summary>
        /// An unset field serializes as 0, which is NONE here and NOT_DEFINED in PACKAGE_MODE.
        /// </summary>
        public enum CAPTURE_TYPE { FINGER = 1, PHOTO = 2, SIGNATURE = 3, ABIS = 4, NONE = 0 };

        public enum HAND_SIDE { RIGHT = 1, LEFT = 2 };

        /// <summary>
        /// Right hand is 1 to 5 and left hand 6 to 10, each from thumb to pinky, so LEFT_INDEX 7 is
        /// RIGHT_INDEX 2 plus 5.
        /// </summary>
        public enum FINGERS
        {
            RIGHT_THUMB = 1,
            RIGHT_INDEX = 2,
            RIGHT_MIDDLE = 3,
            RIGHT_RING = 4,
            RIGHT_PINKY = 5,
            LEFT_THUMB = 6,
            LEFT_INDEX = 7,
            LEFT_MIDDLE = 8,
            LEFT_RING = 9,
            LEFT_PINKY = 10,
            NOT_DEFINED = 0
        }
        public enum PHOTO_STREAM_TYPE { LIVE_STREAM = 1, PHOTO_CAPTURED = 2, ERROR = 4, SET_PROPERTIES = 5, SET_COMMAND = 6, DISPOSE = 7, SET_ICAO = 8, OBJECT = 9 };

        public enum FINGER_STREAM_TYPE { LIVE_STREAM = 1, FINGER_CAPTURED = 2, ERROR = 4, DISPOSE = 7, OBJECT = 8 };

        public enum ABIS_PROVIDER { NBIS = 1, Cogent = 2, Innovatrics = 3, Nec = 4, Griaule = 5, Antheus = 6};

        public enum SIGNATURE_STREAM_TYPE { LIVE_STREAM = 1, SIGNATURE_CAPTURED = 2, LIVE_STREAM_STOPPED = 3, ERROR = 4, OBJECT = 5}; 

        public enum PACKAGE_MODE { CAPTURE = 1, LIST_PLUGINS_AVAILABLE = 2, RESULT = 3, ERROR=4, NOT_DEFINED = 0, VERIFY = 5, DISCOVER = 6, STREAM_OBJECT = 7 };

        public enum ABIS_STREAM_TYPE { FINGERPRINT = 1, FACE = 2, IRIS = 3, VOICE = 4, ERROR = 5, OBJECT = 6 };

        public enum ICAO_REQUEST_FUNCTION{ INICIAR = 1, VALIDAR = 2,FINALIZAR = 3};

        public enum ABIS_REQUEST_FUNCTION { MATCH1X1 = 1, CONVERTTOBMP = 2, CONVERTTOWSQ = 3, GETNFIQ = 4};

        public enum MODE_ICAO { ICAO = 1, RECORTE = 2, LIVRE = 3, ERROR = 4 };

        public enum TABLETS {Wacom500 = 1, Wacom530 = 2}

        public enum ErrorMessage { None = 0, NotPresent = 1, NotResponding = 2, USBSetConfiguration = 3, USBClaimInterface = 4, WithOutDriver = 5, BuildVersion = 6}

        public enum FORNECEDOR_ICAO { PREFACE = 1 };
    }
}
