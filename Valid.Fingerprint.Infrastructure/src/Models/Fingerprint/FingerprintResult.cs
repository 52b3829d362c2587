/*
 * Payload carried by the capture event's Result property.
 */
using System;
using Valid.Fingerprint.Infrastructure.Enums;

namespace Valid.Fingerprint.Infrastructure.Models.Fingerprint
{
    public class FingerprintResult
    {
        public Byte[] Fingerprint { get; set; }        
        public Boolean IsFake { get; set; }
        /// <summary>
        /// Nullable, so an unidentified finger can be left unset.
        /// </summary>
        public FingerType? Finger { get; set; }
    }
}
