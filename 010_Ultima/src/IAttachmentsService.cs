/*
 * Declares fetching, saving and reading the raw data of attachments keyed by an object ID and a
 * value ID.
 */
using Ultima.EditableObjects;
using Ultima.Metadata;

namespace Ultima
{
    public interface IAttachmentsService
    {
        EditableList<Attachment> Get(long objectID, long valueID);

        byte[] GetAttachmentData(long attachmentId);

        void Save(long objectID, long valueID, EditableList<Attachment> attachments);
    }
}
