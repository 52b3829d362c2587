/*
 * Event data for ABIS engines; serializable, and its only field is the isDisposeDomainCalled flag,
 * which marks the plugin's final response.
 */
using System;

namespace SyneTra.ABIS
{
    [Serializable()]
    public class ABISEventArgs : EventArgs
    {
        public bool isDisposeDomainCalled { get; set; }
    }
}
