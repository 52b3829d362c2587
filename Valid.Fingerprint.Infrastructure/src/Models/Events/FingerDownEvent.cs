/*
 * Domain event signalling that a finger touched the reader, timestamped once at construction.
 */
using System;
using Valid.Shared.DomainEvents.Contracts;

namespace Valid.Fingerprint.Infrastructure.Models.Events
{
    public class FingerDownEvent : IDomainEvent
    {
        private readonly DateTime _raiseDate;

        public FingerDownEvent()
        {
            // Local clock time, not UTC.
            this._raiseDate = DateTime.Now;
        }

        public DateTime RaiseDate { get { return _raiseDate; } }
    }
}
