/*
 * Domain event that carries a captured picture's bytes. Its time is stamped once at construction,
 * and the image is assigned afterwards.
 */
using System;
using Valid.Shared.DomainEvents.Contracts;

namespace Valid.Camera.Infrastructure.Models.Events
{
    public class PictureTakenEvent : IDomainEvent
    {
        public PictureTakenEvent()
        {
            // Local time, not UTC.
            this._raiseDate = DateTime.Now;
        }

        private readonly DateTime _raiseDate;
        public DateTime RaiseDate
        {
            get
            {
                return this._raiseDate;
            }
        }

        public byte[] Image { get; set; }
    }
}
