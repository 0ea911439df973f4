using System;
using System.Linq;
using System.Collections.Generic;

using Zyan.Communication.Delegates;

using Ultima.Collections;

namespace Ultima.Documents
{
	/// <summary>
	/// Аргументы события, сигнализирующего об изменении документов.
	/// </summary>
	[Serializable]
	public class DocumentEventArgs : EventArgs
	{
		private Type m_documentType;
		private IDList m_documents;

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="DocumentEventArgs"/> для указанного типа документа и списка идентификаторов базового документа.
		/// </summary>
		/// <param name="documentType">Тип документа, с которым был вызов события.</param>
		/// <param name="documents">Перечень идентификаторов документов, с которыми был вызван метод.</param>
		public DocumentEventArgs(Type documentType, IEnumerable<long> documents)
		{
			DocumentType = documentType;
			// The IDs are placed into a new IDList created from the sequence.
			Documents = new IDList(documents);
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса DocumentEventArgs для указанного типа документов и перечня идентификаторов.
		/// </summary>
		/// <param name="documentType">Тип документов, с которыми был вызов события.</param>
		/// <param name="documents">Перечень идентификаторов документов, с которыми был вызван метод.</param>
		public DocumentEventArgs(Type documentType, params long[] documents)
			: this(documentType, documents.AsEnumerable())
		{
		}

		/// <summary>
		/// Возвращает тип документов, с которыми был вызов события.
		/// </summary>
		public Type DocumentType
		{
			get { return m_documentType; }
			private set { m_documentType = value; }
		}

		/// <summary>
		/// Возвращает перечень идентификаторов документов, с которыми был вызван метод.
		/// </summary>
		public IDList Documents
		{
			get { return m_documents; }
			private set { m_documents = value; }
		}

		#region Методы

		#region Статические

		/// <summary>
		/// Подписывает соответствующий обработчик для указанного обработчика события с указанным типом документов.
		/// </summary>
		/// <typeparam name="T">Тип документа, для которого подписывается событие.</typeparam>
		/// <param name="handler">Обработчик события, для которого создаётся фильтруемый обработчик.</param>
		/// <returns>Возвращает фильтруемый обработчик.</returns>
		public static EventHandler<DocumentEventArgs> ForDocument<T>(EventHandler<DocumentEventArgs> handler)
		{
			// The filter has no document IDs, so the handler receives every event whose
			// DocumentType is exactly T. The third argument is passed to
			// FilteredEventHandler.Create as true.
			return FilteredEventHandler.Create(handler, new DocumentEventFilter(typeof(T)), true);
		}

		#endregion

		#endregion
	}
}
