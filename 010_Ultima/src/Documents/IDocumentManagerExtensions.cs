using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO.Compression;

using Ultima.Metadata;
using Ultima.Dictionaries;

namespace Ultima.Documents
{
	/// <summary>
	/// Методы расширения для интерфейса <see cref="IDocumentManager"/>.
	/// </summary>
	public static class IDocumentManagerExtensions
	{

		#region Методы

		#region AddLink

		/// <summary>
		/// Добавляет документ с сохранением связи.
		/// </summary>
		/// <param name="manager">Менеджер документов.</param>
		/// <param name="link">Связь, информацию о которой надо сохранить.</param>
		public static void AddLink(this IDocumentManager manager, DocumentLink link)
		{
			// Only the parent ID, child ID and link type ID are taken from the link object.
			manager.AddLink(link.ParentDocID, link.ChildDocID, link.LinkTypeID);
		}

		#endregion

		#region NewDocument
		/// <summary>
		/// Создает новый документ заполняя его указанными параметрами.
		/// </summary>
		/// <param name="manager">Менеджер документов.</param>
		/// <param name="subtypeId">Подтип документа указанные.</param>
		/// <param name="parameters">Параметры нового документа.</param>
		/// <param name="template">Шаблон нового документа.</param>
		/// <returns>Новый документ отвечающий всем параметрам.</returns>
		public static T NewDocument<T>(this IDocumentManager manager, long? subtypeId = null, IDictionary<string, object> parameters = null, T template = default(T))
			where T : IDocument
		{
			// The result is cast to T, so it must be an instance of T or the cast throws
			// InvalidCastException.
			return (T) manager.NewDocument(typeof (T), subtypeId, parameters, template);
		}
		#endregion

		#region GetDocument
		/// <summary>
		/// Возвращает документ по его идентификатору.
		/// </summary>
		public static T GetDocument<T>(this IDocumentManager manager, long id, bool includeDeleted = false)
		{
			// The cast goes through object so that the generic T, which has no constraint,
			// compiles; a document not of type T throws InvalidCastException.
			return (T)(object)manager.GetDocument(id, includeDeleted);
		}
		#endregion

		#region SaveDocument

		public static void SaveDocuments(this IDocumentManager manager, IEnumerable<IDocument> documents)
		{
			// The sequence is enumerated once into an array before it is handed to the manager.
			manager.SaveDocuments(documents.ToArray());
		}

		#endregion

		#endregion

	}
}
