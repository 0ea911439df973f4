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
	/// Dictionary: a user-defined reference table.
	/// </summary>
	[Serializable]
	public class Dictionary
	{
		public long ID { get; set; }

		public string Name { get; set; }

		public static IClassDescriptor StaticClassDescriptor
		{
			get
			{
				return new DictionaryDescriptor
				{
					Name = "Dictionary",
					Caption = ResourceHelper.GetString(typeof(Dictionary).Assembly, "Ultima.Metadata.Classes.Resources", "Dictionary"),
					Type = typeof(Dictionary),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "DocumentType",
					Caption = ResourceHelper.GetString(typeof(DocumentType).Assembly, "Ultima.Metadata.Classes.Resources", "DocumentType"),
					Type = typeof(DocumentType),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "TablePartType",
					Caption = ResourceHelper.GetString(typeof(TablePartType).Assembly, "Ultima.Metadata.Classes.Resources", "TablePartType"),
					Type = typeof(TablePartType),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "Total",
					Caption = ResourceHelper.GetString(typeof(Total).Assembly, "Ultima.Metadata.Classes.Resources", "Total"),
					Type = typeof(Total),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "Interface",
					Caption = ResourceHelper.GetString(typeof(Interface).Assembly, "Ultima.Metadata.Classes.Resources", "Interface"),
					Type = typeof(Interface),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "Message",
					Caption = ResourceHelper.GetString(typeof(Message).Assembly, "Ultima.Metadata.Classes.Resources", "Message"),
					Type = typeof(Message),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "MessageTopic",
					Caption = ResourceHelper.GetString(typeof(MessageTopic).Assembly, "Ultima.Metadata.Classes.Resources", "MessageTopic"),
					Type = typeof(MessageTopic),
				};
			}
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
			get
			{
				return new DocumentDescriptor
				{
					Name = "Document",
					Caption = ResourceHelper.GetString(typeof(Document).Assembly, "Ultima.Metadata.Classes.Resources", "Document"),
					Type = typeof(Document),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "LinkTable",
					Caption = ResourceHelper.GetString(typeof(LinkTable).Assembly, "Ultima.Metadata.Classes.Resources", "LinkTable"),
					Type = typeof(LinkTable),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "AppServer",
					Caption = ResourceHelper.GetString(typeof(AppServer).Assembly, "Ultima.Metadata.Classes.Resources", "AppServer"),
					Type = typeof(AppServer),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "UltimaTask",
					Caption = ResourceHelper.GetString(typeof(UltimaTask).Assembly, "Ultima.Metadata.Classes.Resources", "UltimaTask"),
					Type = typeof(UltimaTask),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "ClientModule",
					Caption = ResourceHelper.GetString(typeof(ClientModule).Assembly, "Ultima.Metadata.Classes.Resources", "ClientModule"),
					Type = typeof(ClientModule),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "MobileInterface",
					Caption = ResourceHelper.GetString(typeof(MobileInterface).Assembly, "Ultima.Metadata.Classes.Resources", "MobileInterface"),
					Type = typeof(MobileInterface),
				};
			}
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
			get
			{
				return new DictionaryDescriptor
				{
					Name = "ReportView",
					Caption = ResourceHelper.GetString(typeof(ReportView).Assembly, "Ultima.Metadata.Classes.Resources", "ReportView"),
					Type = typeof(ReportView),
				};
			}
		}
	}
}
