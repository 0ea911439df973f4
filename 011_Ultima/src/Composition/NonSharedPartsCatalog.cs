using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace Ultima.Composition
{
    /// <summary>
    /// Catalog that contains parts with <see cref="CreationPolicy.NonShared"/> or
    /// declaring no <see cref="CreationPolicy"/>.
    /// </summary>
    public class NonSharedPartsCatalog : FilteredCatalog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NonSharedPartsCatalog"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public NonSharedPartsCatalog(ComposablePartCatalog parent)
            : base(parent, def => def.IsNonSharedOrAny())
        {
        }
    }
}
