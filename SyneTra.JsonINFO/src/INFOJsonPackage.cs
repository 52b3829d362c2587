/*
 * Top-level envelope that the serializer methods read and write: it names the sending assembly,
 * states the package mode and capture type, and offers one property per payload kind, though
 * nothing here ties CaptureType to which payload is set.
 */
using System;

namespace SyneTra.JsonINFO
{
    public class INFOJsonPackage
    {
        public String ErrorDescription { get; set; }
        public String AssemblyTitle { get; set; } 
        public String AssemblyName { get; set; } 
        public String AssemblyVersion { get; set; }
        public INFOEnum.PACKAGE_MODE PackageMode { get; set; }
        public INFOEnum.CAPTURE_TYPE CaptureType { get; set; }
        public INFOFingerprint Fingerprint { get; set; }
        public INFOPhoto Photo { get; set; }
        public INFOSignature Signature { get; set; }
        public INFOAbis ABIS { get; set; }
        public INFOIcao InfoICAO { get; set; }
    }
}
