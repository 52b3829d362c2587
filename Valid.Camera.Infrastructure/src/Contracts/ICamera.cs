/*
 * Contract for a camera that is probed, connected and disconnected asynchronously, with
 * long-valued flash, brightness and zoom settings and handlers for preview and picture events.
 */
using System.Threading.Tasks;
using Valid.Camera.Infrastructure.Models.Events;
using Valid.Shared.DomainEvents;

namespace Valid.Camera.Infrastructure.Contracts
{
    public interface ICamera
    {
        DomainEventManager EventManager { get; set; }
        long Flash { get; set; }
        long Brightness { get; set; }
        long Zoom { get; set; }

        void OnCameraPreview(CameraPreviewEvent @event);
        void OnCameraPictureTaken(PictureTakenEvent @event);
        Task<bool> IsDevicePresent();
        Task<bool> Connect();
        Task<bool> Disconnect();
        /// <summary>
        /// Completes with no value, so no picture comes back from this call itself.
        /// </summary>
        Task TakePicture();
    }
}
