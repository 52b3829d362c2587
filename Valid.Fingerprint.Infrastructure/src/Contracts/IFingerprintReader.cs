/*
 * Contract for a reader device. Asynchronous methods check that the device is present and start,
 * stop or restart capture, defaulting to rolled mode. Handler methods accept the preview, capture,
 * finger-down and finger-up events, and an event manager property is exposed for wiring.
 */
using System;
using System.Threading.Tasks;
using Valid.Fingerprint.Infrastructure.Models.Events;
using Valid.Fingerprint.Infrastructure.Enums;
using Valid.Fingerprint.Infrastructure.Models.Fingerprint;
using Valid.Shared.DomainEvents;

namespace Valid.Fingerprint.Infrastructure.Contracts
{
	public interface IFingerprintReader
	{
		DomainEventManager EventManager { get; set; }

		void OnFingerprintPreview(FingerprintPreviewEvent @event);
		void OnFingerprintCaptured(FingerprintCapturedEvent @event);
		void OnFingerDown(FingerDownEvent @event);
		void OnFingerUp(FingerUpEvent @event);

		Task<bool> IsDevicePresent();

		/// <summary>
		/// The meaning of the boolean result is left to implementations.
		/// </summary>
		Task<bool> StartCapture(CaptureType captureType = CaptureType.Rolled);
		Task<bool> StopCapture();
		Task<bool> RestartCapture(CaptureType captureType = CaptureType.Rolled);


		CaptureType[] AvailableCaptureModes { get; }
		Boolean UseGrFingerIfAvailable { get; set; }
	}
}
