/*
 * Domain event that carries the bytes of a preview image and records, in local time, when it was
 * constructed.
 */
using Valid.Shared.DomainEvents.Contracts;
using System;

namespace Valid.Fingerprint.Infrastructure.Models.Events
{
    public class FingerprintPreviewEvent : IDomainEvent
    {
        private readonly DateTime _raiseDate;

        public FingerprintPreviewEvent()
        {
            this._raiseDate = DateTime.Now;
        }

        public DateTime RaiseDate { get { return _raiseDate; } }

        /// <summary>
        /// Null until the publisher assigns it.
        /// </summary>
        public Byte[] Fingerprint { get; set; }
    }
}
