/*
 * Declares the contract that ABIS engines plugged into Biometric implement: executeCommand takes an
 * INFOAbis, and each result comes back as the sender of onExecutedCommand.
 */
using System;

using SyneTra.JsonINFO;

namespace SyneTra.ABIS
{
    public interface IABIS
    {
        event ABISEventHandler onExecutedCommand;
        void executeCommand(INFOAbis ABISAttr);
    }
}
