/*
 * Event data for fingerprint readers; serializable, and its only field is the isDisposeDomainCalled flag,
 * which marks the plugin's final response.
 */
using System;

namespace SyneTra.Fingerprint
{
    [Serializable()]
    public class FingerprintEventArgs : EventArgs
    {
        public bool isDisposeDomainCalled { get; set; }
    }
}
