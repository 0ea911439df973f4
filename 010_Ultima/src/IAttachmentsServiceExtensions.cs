/*
 * Adds task-returning versions of the attachment service's get, data and save calls, each running
 * the synchronous method inside Task.Factory.StartNew so its exceptions surface when the task is
 * awaited.
 */
using System.Threading.Tasks;

namespace Ultima
{
    public static class IAttachmentsServiceExtensions
    {
        public static Task<Ultima.EditableObjects.EditableList<Ultima.Metadata.Attachment>> GetAsync(this IAttachmentsService service, long objectID, long valueID)
        {
            return Task.Factory.StartNew(() => service.Get(objectID, valueID));
        }

        public static Task<byte[]> GetAttachmentDataAsync(this IAttachmentsService service, long attachmentId)
        {
            // The byte array is returned exactly as GetAttachmentData gives it; nothing is copied
            // or checked here.
            return Task.Factory.StartNew(() => service.GetAttachmentData(attachmentId));
        }

        public static Task SaveAsync(this IAttachmentsService service, long objectID, long valueID, Ultima.EditableObjects.EditableList<Ultima.Metadata.Attachment> attachments)
        {
            return Task.Factory.StartNew(() => service.Save(objectID, valueID, attachments));
        }
    }
}
