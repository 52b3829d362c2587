/*
 * Plain data holder for one finger's capture outcome, keeping its image and template bytes
 * together with cancellation and match details. It has no behaviour.
 */
using Valid.Shared.DomainEvents.Contracts;
using System;
using Valid.Fingerprint.Infrastructure.Enums;

namespace Valid.Fingerprint.Infrastructure.Models.Fingerprint
{
	public class CapturedFingerprint
    {
		#region Properties
		public Byte[] WSQ { get; set; }
		public Byte[] Template { get; set; }

		public FingerType Finger { get; set; }
		public CaptureType CaptureType { get; set; }

		public Boolean Canceled { get; set; }		
		/// <summary>
		/// Set separately from Score; nothing here ties the flag to a threshold.
		/// </summary>
		public Boolean IsMatch { get; set; }
		public Int32 Score { get; set; }

		#endregion
	}
}
