/*
 * Wraps a captured signature's bytes in a domain event stamped with the local time at which it was
 * constructed.
 */
using Valid.Shared.DomainEvents.Contracts;
using System;

namespace Valid.Signature.Infrastructure.Models.Events
{
    public class SignaturePreviewEvent : IDomainEvent
    {
        private readonly DateTime _raiseDate;
        public SignaturePreviewEvent()
        {
            // Set only here, since RaiseDate has no setter.
            _raiseDate = DateTime.Now;
        }
        public DateTime RaiseDate { get { return _raiseDate; } }
        public Byte[] Signature { get; set; }
    }
}
