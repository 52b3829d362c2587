/*
 * Domain event that carries one preview frame's bytes. Its raise time is fixed at construction and
 * cannot change afterwards.
 */
using System;
using Valid.Shared.DomainEvents.Contracts;

namespace Valid.Camera.Infrastructure.Models.Events
{
    public class CameraPreviewEvent : IDomainEvent
    {
        public CameraPreviewEvent()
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
