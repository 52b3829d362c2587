/*
 * Declares the contract that signature pads plugged into Biometric implement: executeCommand takes an
 * INFOSignature, and each result comes back as the sender of onExecutedCommand.
 */
using System;

using SyneTra.JsonINFO;

namespace SyneTra.Signature
{
    public interface ISignature
    {
        event SignatureEventHandler onExecutedCommand;
        void executeCommand(INFOSignature SignatureAttr);
    }
}
