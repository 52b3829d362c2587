/*
 * Event arguments for replies; the flag defaults to false.
 */
using System;

namespace SyneTra
{
    [Serializable()]
    public class BiometricEventArgs : EventArgs
    {
        public bool isDisposeDomainCalled { get; set; }
    }
}
