using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using System.Linq;

namespace Ultima.Composition
{
    /// <summary>
    /// Contains extensions related to <see cref="ComposablePartDefinition"/>.
    /// </summary>
    public static class DefinitionExtensions
    {
        /// <summary>
        /// Determines whether part definition has <see cref="CreationPolicy.NonShared"/>.
        /// </summary>
        /// <param name="def">The definition.</param>
        /// <returns><c>true</c> if is has, otherwise, <c>false</c>.</returns>
        public static bool IsNonShared(this ComposablePartDefinition def)
        {
            // This is the metadata key that MEF fills from a part's creation policy. A definition
            // that declares no policy has no entry under it.
            const string creationPolicyKey = "System.ComponentModel.Composition.CreationPolicy";
            // The stored value is unboxed, so it must be a CreationPolicy.
            return def.Metadata.ContainsKey(creationPolicyKey) 
                && (CreationPolicy)def.Metadata[creationPolicyKey] == CreationPolicy.NonShared;
        }

        /// <summary>
        /// Determines whether part definition has <see cref="CreationPolicy.NonShared"/> or has no creation policy at all.
        /// <remarks>
        /// This itersects with <see cref="CreationPolicy.NonShared"/> as it is not an unique flag.
        /// </remarks>
        /// </summary>
        /// <param name="def">The definition.</param>
        /// <returns><c>true</c> if is has, otherwise, <c>false</c>.</returns>
        public static bool IsNonSharedOrAny(this ComposablePartDefinition def)
        {
            const string creationPolicyKey = "System.ComponentModel.Composition.CreationPolicy";
            // This is false only for Shared. Example: Shared gives ContainsKey true and "not Any"
            // true, which negates to false, and IsNonShared is false, so the result is false. A
            // missing key, Any or NonShared all give true.
            return !(def.Metadata.ContainsKey(creationPolicyKey)
                && (int)(CreationPolicy)def.Metadata[creationPolicyKey] != (int)CreationPolicy.Any)
                || def.IsNonShared();
        }
    }
}
