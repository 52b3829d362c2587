/*
 * Domain event signalling that a finger left the reader, the counterpart of the finger-down event.
 */
using System;
using Valid.Shared.DomainEvents.Contracts;

namespace Valid.Fingerprint.Infrastructure.Models.Events
{
    public class FingerUpEvent : IDomainEvent
    {
        private readonly DateTime _raiseDate;

        public FingerUpEvent()
        {
            this._raiseDate = DateTime.Now;
        }

        public DateTime RaiseDate { get { return _raiseDate; } }
    }
}
