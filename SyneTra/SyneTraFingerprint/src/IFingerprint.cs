/*
 * Declares the contract that fingerprint readers plugged into Biometric implement: executeCommand takes an
 * INFOFingerprint, and each result comes back as the sender of onExecutedCommand.
 */
using System;

using SyneTra.JsonINFO;

namespace SyneTra.Fingerprint
{
    public interface IFingerprint
    {
        event FingerprintEventHandler onExecutedCommand;
        void executeCommand(INFOFingerprint FingerprintAttr);
    }
}
