/*
 * Event data for photo device events; serializable, and its only field is the
 * isDisposeDomainCalled flag.
 */
using System;

namespace SyneTra.Photo
{
    [Serializable()]
    public class PhotoEventArgs : EventArgs
    {
        public bool isDisposeDomainCalled { get; set; }
    }
}
