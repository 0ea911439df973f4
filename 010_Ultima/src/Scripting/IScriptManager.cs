/*
 * Declares script compilation and checking. Metadata and web services are compiled as wholes, and
 * checks return compiler error collections. It also covers building MEF part catalogs per script,
 * script creation, group hierarchy queries, filtering of script id lists, regeneration,
 * recompilation and parameter lookup.
 */
using System.CodeDom.Compiler;

using System.ComponentModel.Composition.Primitives;
using Ultima.Collections;
using Ultima.Metadata;

namespace Ultima.Scripting
{
    public interface IScriptManager
	{
		void CompileMetadata();
		void CompileWebServices();
        CompilerErrorCollection CheckInterfaceScripts();
        CompilerErrorCollection CheckAllScripts();
		CompilerErrorCollection CheckScript(long id);
		string CreateScriptCatalogCache(string text, string generatedText = null, string neutralResources = null, string references = null, string excludeWarnings = null);
		ComposablePartCatalog CreateScriptCatalog(long id);
		/// <summary>
		/// The two overloads create a script either under a parent object with an optional name, or
		/// from an existing Script template.
		/// </summary>
		long CreateScript(long scriptTypeId, long scriptGroupId, long parentObjectId, string name = null);
		long CreateScript(long scriptTypeId, long scriptGroupId, Script template);
		IDList GetDescendantList(long groupId);
		long GetRootGroup(long groupId);
		IDList ReturnAllowedScripts(IDList scriptList);
		long? GetScriptID(long scriptOrParentId);
        IDList RegenerateScripts(IDList scripts = null);
        IDList RecompileScripts(IDList scripts = null);
        ScriptUserParameter[] GetParameters(long scriptId);
	}
}
