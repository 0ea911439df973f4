namespace Ultima.Metadata
{
	#region Namespaces

	using System.ComponentModel.Composition;
	using System.Data.Linq.Mapping;

	using Ultima.ClassDescriptors;
	using Ultima.EditableObjects;
	using Ultima.Localization;

	#endregion Namespaces

	/// <summary>
	/// Role predicate.
	/// </summary>
	public partial class RolePredicate : ILinkTableRecord
	{
		#region Constants

		/// <summary>
		/// Value display format.
		/// </summary>
		public const string ValueDisplayFormat = "";

		#endregion Constants
	}
} // Ultima.Metadata
