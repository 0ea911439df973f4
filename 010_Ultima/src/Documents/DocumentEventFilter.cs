using System;
using System.Linq;

using Zyan.Communication;
using Zyan.Communication.Delegates;

using Ultima.Collections;

namespace Ultima.Documents
{
	/// <summary>
	/// Представлет фильтр для события <see cref="DocumentEventArgs"/>.
	/// </summary>
	[Serializable]
	public class DocumentEventFilter : EventFilterBase<DocumentEventArgs>
	{
		private Type m_documentType;
		private IDList m_documents;

		/// <summary>
		/// Инициализирует новый экземпляр класса DocumentEventFilter для указанного типа документа и документов.
		/// </summary>
		/// <param name="documentType">Тип контролируемого документа.</param>
		/// <param name="documents">Перечень идентификаторов документов, которые контролируются или <c>null</c>, если контролируются все документы.</param>
		public DocumentEventFilter(Type documentType, params long[] documents)
		{
			DocumentType = documentType;
			// A null or empty array leaves Documents null, which makes the filter pass every
			// document of the type.
			if (documents != null && documents.Length > 0)
				Documents = documents.ToIDList();
		}

		/// <summary>
		/// Возвращает тип документов, которые контролируются фильтром.
		/// </summary>
		public Type DocumentType
		{
			get { return m_documentType; }
			private set { m_documentType = value; }
		}

		/// <summary>
		/// Возвращает перечень идентификаторов документов, которые контролируются фильтром или <c>null</c>, если
		/// контролируются все документы.
		/// </summary>
		public IDList Documents
		{
			get { return m_documents; }
			private set { m_documents = value; }
		}

		/// <summary>
		/// Определяет разрешено ли событие.
		/// </summary>
		/// <param name="sender">Источник события.</param>
		/// <param name="args">Аругменты события.</param>
		protected override bool AllowInvocation(object sender, DocumentEventArgs args)
		{
			// Types are compared exactly, so an event for a derived document type does not pass a
			// filter for its base type.
			if (args.DocumentType != DocumentType)
				return false;

			if (IDList.IsNullOrEmpty(Documents))
				return true;

			// A filter limited to specific documents rejects events that carry no document IDs.
			if (IDList.IsNullOrEmpty(args.Documents))
				return false;

			// One shared ID is enough: filter {10, 20} passes an event for {20, 30}.
			return args.Documents.Any(id => Documents.Contains(id));
		}
	}
}
