/*
 * Contract for a signature pad that callers drive asynchronously through Start and
 * IsDevicePresent, while previews arrive as SignaturePreviewEvent instances through
 * OnSignaturePreview and Exit ends the session.
 */
using Valid.Shared.DomainEvents;
using Valid.Signature.Infrastructure.Models.Events;
using System.Drawing;
using System.Threading.Tasks;

namespace Valid.Signature.Infrastructure.Contracts
{
    public interface ISignatureReader
    {
        DomainEventManager EventManager { get; set; }
        Bitmap ImagemCapturada { get; set; }

        Task Start();
        void OnSignaturePreview(SignaturePreviewEvent @event);

        Task<bool> IsDevicePresent();
        void Exit();
    }
}
