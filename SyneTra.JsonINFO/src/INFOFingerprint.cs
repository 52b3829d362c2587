/*
 * Carries one fingerprint capture exchange: provider, stream state, capture options (rolled, flat,
 * palm, segmentation), a single live-view frame, the collected fingers, and a list to check with
 * its approval flag.
 */
using System;

namespace SyneTra.JsonINFO
{
    [Serializable]
    public class INFOFingerprint
    {
        public String ErrorDescription { get; set; }
        public INFOEnum.ABIS_PROVIDER ABISProvider { get; set; }
        public INFOEnum.FINGER_STREAM_TYPE StreamType { get; set; }
        public bool IsRolled { get; set; }
        public bool IsFlat { get; set; }
        public Boolean IsPalmRequired { get; set; }
        public bool IsSegmentarionRequired { get; set; }
        /// <summary>
        /// Plain integers; INFOEnum.FINGERS numbers fingers 1 to 10, with 0 for not defined.
        /// </summary>
        public Int32[] RequiredFingers { get; set; }
        public INFOFingerprintDetails LiveViewDetails { get; set; }
        public INFOFingerprintDetails[] ListOfCollectedFingerprints { get; set; }
        public INFOFingerprintDetails[] ListToCheckSequence { get; set; }
        public Boolean IsSequenceCheckApproved { get; set; }
    }
}
