using System;
using Ultima.ClassDescriptors;
using Ultima.Localization;

namespace Ultima.Metadata
{
	// Metadata classes that other records reference (and serialize with themselves) but whose own
	// files are not part of this code. Each holds only what its referrers use: the class descriptor,
	// and for Dictionary, TablePartType and LinkTable the name and the descriptor of the class the
	// record defines.

	/// <summary>
	/// The class descriptor of a referenced class: its name, and its caption from the metadata resources.
	/// </summary>
	internal static class ReferencedClass
	{
		public static T Describe<T>(Type type) where T : ClassDescriptor, new()
		{
			return new T
			{
				Name = type.Name,
				Caption = ResourceHelper.GetString(type.Assembly, "Ultima.Metadata.Classes.Resources", type.Name),
				Type = type,
			};
		}
	}

	/// <summary>
	/// Dictionary: a user-defined reference table.
	/// </summary>
	[Serializable]
	public class Dictionary
	{
		public long ID { get; set; }

		public string Name { get; set; }

		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(Dictionary)); }
		}

		/// <summary>
		/// Describes the class this record defines.
		/// </summary>
		public DictionaryDescriptor CreateDescriptor()
		{
			return new DictionaryDescriptor { ID = ID, Name = Name };
		}
	}

	/// <summary>
	/// Document type.
	/// </summary>
	[Serializable]
	public class DocumentType
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(DocumentType)); }
		}
	}

	/// <summary>
	/// Table part of a document type.
	/// </summary>
	[Serializable]
	public class TablePartType
	{
		public long ID { get; set; }

		public string Name { get; set; }

		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(TablePartType)); }
		}

		/// <summary>
		/// Describes the class this record defines.
		/// </summary>
		public TablePartDescriptor CreateDescriptor()
		{
			return new TablePartDescriptor { ID = ID, Name = Name };
		}
	}

	/// <summary>
	/// Total (accumulation register).
	/// </summary>
	[Serializable]
	public class Total
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(Total)); }
		}
	}

	/// <summary>
	/// Service interface.
	/// </summary>
	[Serializable]
	public class Interface
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(Interface)); }
		}
	}

	/// <summary>
	/// Message of a message topic.
	/// </summary>
	[Serializable]
	public class Message
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(Message)); }
		}
	}

	/// <summary>
	/// Message topic.
	/// </summary>
	[Serializable]
	public class MessageTopic
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(MessageTopic)); }
		}
	}

	/// <summary>
	/// Document.
	/// </summary>
	[Serializable]
	public class Document
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DocumentDescriptor>(typeof(Document)); }
		}
	}

	/// <summary>
	/// Link table.
	/// </summary>
	[Serializable]
	public class LinkTable
	{
		public long ID { get; set; }

		public string Name { get; set; }

		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(LinkTable)); }
		}

		/// <summary>
		/// Describes the class this record defines.
		/// </summary>
		public LinkTableDescriptor CreateDescriptor()
		{
			return new LinkTableDescriptor { ID = ID, Name = Name };
		}
	}

	/// <summary>
	/// Application server.
	/// </summary>
	[Serializable]
	public class AppServer
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(AppServer)); }
		}
	}

	/// <summary>
	/// Scheduled task.
	/// </summary>
	[Serializable]
	public class UltimaTask
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(UltimaTask)); }
		}
	}

	/// <summary>
	/// Client module.
	/// </summary>
	[Serializable]
	public class ClientModule
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(ClientModule)); }
		}
	}

	/// <summary>
	/// Mobile interface.
	/// </summary>
	[Serializable]
	public class MobileInterface
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(MobileInterface)); }
		}
	}

	/// <summary>
	/// Report view.
	/// </summary>
	[Serializable]
	public class ReportView
	{
		public static IClassDescriptor StaticClassDescriptor
		{
			get { return ReferencedClass.Describe<DictionaryDescriptor>(typeof(ReportView)); }
		}
	}
}
