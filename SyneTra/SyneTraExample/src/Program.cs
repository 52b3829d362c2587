/*
 * Example of the calling program's part: it hands Biometric a CAPTURE of the right index finger,
 * a 1:1 VERIFY of that capture against a reference WSQ file (the capture itself when none is
 * named) and a DISCOVER of the fingerprint plug-ins, and prints each JSON reply as it arrives.
 * Usage: SyneTra.Example.exe [reference.wsq]
 */
using System;
using System.IO;

using SyneTra.JsonINFO;

namespace SyneTra.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            INFOSerialization serialize = new INFOSerialization();
            string reply = null;

            Biometric biometric = new Biometric();
            biometric.onResponseReceived += (sender, e) =>
            {
                reply = (string)sender;
                Console.WriteLine(reply);
                Console.WriteLine();
            };

            INFOJsonPackage capture = new INFOJsonPackage();
            capture.PackageMode = INFOEnum.PACKAGE_MODE.CAPTURE;
            capture.CaptureType = INFOEnum.CAPTURE_TYPE.FINGER;
            capture.AssemblyName = "SyneTra.Plugin.Stub.Fingerprint";
            capture.Fingerprint = new INFOFingerprint();
            capture.Fingerprint.RequiredFingers = new int[] { (int)INFOEnum.FINGERS.RIGHT_INDEX };
            biometric.Request(serialize.SerializeJson(capture));
            INFOJsonPackage captured = serialize.DeserializeJson(reply);

            INFOJsonPackage verify = new INFOJsonPackage();
            verify.PackageMode = INFOEnum.PACKAGE_MODE.VERIFY;
            verify.CaptureType = INFOEnum.CAPTURE_TYPE.ABIS;
            verify.AssemblyName = "SyneTra.Plugin.Stub.ABIS";
            verify.ABIS = new INFOAbis();
            verify.ABIS.ABISProvider = INFOEnum.ABIS_PROVIDER.NBIS;
            verify.ABIS.StreamType = INFOEnum.ABIS_STREAM_TYPE.FINGERPRINT;
            verify.ABIS.RequestFunction = INFOEnum.ABIS_REQUEST_FUNCTION.MATCH1X1;
            if (captured.Fingerprint != null && captured.Fingerprint.ListOfCollectedFingerprints != null)
            {
                verify.ABIS.WsqImage1 = captured.Fingerprint.ListOfCollectedFingerprints[0].ImageWsq;
            }
            verify.ABIS.WsqImage2 = args.Length > 0 ? File.ReadAllBytes(args[0]) : verify.ABIS.WsqImage1;
            biometric.Request(serialize.SerializeJson(verify));

            INFOJsonPackage discover = new INFOJsonPackage();
            discover.PackageMode = INFOEnum.PACKAGE_MODE.DISCOVER;
            discover.CaptureType = INFOEnum.CAPTURE_TYPE.FINGER;
            biometric.Request(serialize.SerializeJson(discover));
        }
    }
}
