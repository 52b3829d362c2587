/*
 * Domain event that carries a finished capture's result and records, in local time, when it was
 * constructed.
 */
using Valid.Fingerprint.Infrastructure.Models.Fingerprint;
using Valid.Shared.DomainEvents.Contracts;

namespace Valid.Fingerprint.Infrastructure.Models.Events
{
    public class FingerprintCapturedEvent : IDomainEvent
    {
        /// <summary>
        /// Not readonly, but only the constructor writes it, and RaiseDate has no setter.
        /// </summary>
        private System.DateTime _raiseDate;

        public FingerprintCapturedEvent()
        {
            this._raiseDate = System.DateTime.Now;
        }

        public System.DateTime RaiseDate
        {
            get
            {
                return _raiseDate;
            }
        }

        /// <summary>
        /// Stays null until the publisher assigns it.
        /// </summary>
        public FingerprintResult Result { get; set; }
    }
}
