using System;
using System.Collections.Generic;

namespace Ultima.Documents
{
	/// <summary>
	/// Creates, reads, saves and links documents; typed shortcuts are in
	/// <see cref="IDocumentManagerExtensions"/>.
	/// </summary>
	public interface IDocumentManager
	{
		void AddLink(long parentDocumentId, long childDocumentId, long linkTypeId);

		/// <summary>
		/// A new document of the type, filled from the parameters and the optional template.
		/// </summary>
		IDocument NewDocument(Type documentType, long? subtypeId, IDictionary<string, object> parameters, IDocument template);

		IDocument GetDocument(long id, bool includeDeleted);

		void SaveDocuments(params IDocument[] documents);
	}
}
