/*
 * Marks a domain event; every event records when it was raised.
 */
using System;

namespace Valid.Shared.DomainEvents.Contracts
{
    public interface IDomainEvent
    {
        DateTime RaiseDate { get; }
    }
}
