/*
 * Event data for signature pads; serializable, and its only field is the isDisposeDomainCalled flag,
 * which marks the plugin's final response.
 */
using System;

namespace SyneTra.Signature
{
    [Serializable()]
    public class SignatureEventArgs : EventArgs
    {
        public bool isDisposeDomainCalled { get; set; }
    }
}
