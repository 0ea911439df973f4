/*
 * Covers module loading and cached composition. FolderCatalog gives ModuleCatalog every dll in a
 * folder to load, and NonSharedPartsCatalog filters parts by creation policy.
 * CachedComposablePartDefinition rebuilds parts from PartRecord data, which Record copies out of
 * live MEF definitions. SharedGreeter and NonSharedCounter are the exported parts. The counter
 * imports the greeter, so the cached test can check that imports still get filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.IO;
using System.Linq;
using Ultima.Composition;
using Ultima.Composition.CatalogRecords;
using Ultima.Composition.Hosting;
using Xunit;

namespace Ultima.Tests
{
	[Export("Test.Greeter")]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class SharedGreeter
	{
		public string Greet() { return "hello"; }
	}

	[Export("Test.Counter")]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class NonSharedCounter
	{
		/// <summary>
		/// AllowDefault lets composition succeed even with no greeter export. The cached test
		/// expects the greeter to be filled in.
		/// </summary>
		[Import("Test.Greeter", AllowDefault = true)]
		public object Greeter { get; set; }
	}

	public class FolderCatalog : ModuleCatalog
	{
		public FolderCatalog(string basePath) : base(basePath)
		{
		}

		/// <summary>
		/// Lists every dll file in the folder, including files that are not assemblies, so loading
		/// has to cope with failures.
		/// </summary>
		public override IEnumerable<string> GetAssemblyFilePaths()
		{
			return Directory.GetFiles(BasePath, "*.dll");
		}
	}

	public class CompositionTests
	{
		private static string ModuleFolder()
		{
			// Each call uses a new temp folder. It holds a copy of this test assembly and a text
			// file named Broken.dll.
			var folder = Path.Combine(Path.GetTempPath(), "ultima-modules-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			File.Copy(typeof(CompositionTests).Assembly.Location, Path.Combine(folder, "Module.dll"));
			File.WriteAllText(Path.Combine(folder, "Broken.dll"), "not an assembly");
			return folder;
		}

		[Fact]
		public void ModuleCatalogLoadsAFolderOfAssemblies()
		{
			var folder = ModuleFolder();
			var catalog = new FolderCatalog(folder);
			// Only Module.dll yields a catalog. The load error for Broken.dll is recorded under
			// its path instead of being thrown.
			catalog.LoadAssemblies();

			Assert.Single(catalog.Catalogs);
			Assert.Equal(new[] { Path.Combine(folder, "Broken.dll") }, catalog.ModuleLoaderExceptions.Keys);
			using (var container = new CompositionContainer(catalog))
			{
				dynamic greeter = container.GetExportedValue<object>("Test.Greeter");
				Assert.Equal("hello", greeter.Greet());
				// The greeter's type is expected to differ from the SharedGreeter of the running
				// test assembly.
				Assert.NotSame(typeof(SharedGreeter), ((object)greeter).GetType());
			}

			// The same file bytes give the same assembly again.
			var second = new FolderCatalog(folder);
			second.LoadAssemblies();
			Assert.Equal(catalog.Catalogs.Keys, second.Catalogs.Keys);
			// Assert.Same requires both catalogs to return the identical Type object for their
			// first part.
			Assert.Same(ReflectionModelServices.GetPartType(catalog.Parts.First()).Value,
				ReflectionModelServices.GetPartType(second.Parts.First()).Value);
		}

		[Fact]
		public void NonSharedPartsCatalogLeavesOutSharedParts()
		{
			// The Shared greeter is dropped, leaving only NonSharedCounter.
			var parts = new NonSharedPartsCatalog(new TypeCatalog(typeof(SharedGreeter), typeof(NonSharedCounter))).Parts;
			Assert.Equal(new[] { typeof(NonSharedCounter) }, parts.Select(p => ReflectionModelServices.GetPartType(p).Value));
		}

		/// <summary>
		/// Copies a live part into record form: the full name of its type, part and export
		/// metadata, and for each import its contract, required type identity, cardinality,
		/// recomposition, prerequisite flag and creation policy. The import loop casts each import
		/// to ContractBasedImportDefinition, the kind the attributed parts here produce.
		/// </summary>
		private static PartRecord Record(ComposablePartDefinition part)
		{
			var record = new PartRecord { PartTypeIdentity = ReflectionModelServices.GetPartType(part).Value.FullName };
			record.Metadata.AddRange(part.Metadata.Select(m => new MetadataItemRecord { Name = m.Key, Value = m.Value }));
			foreach (var export in part.ExportDefinitions)
			{
				var exportRecord = new ExportRecord { ContractName = export.ContractName };
				exportRecord.Metadata.AddRange(export.Metadata.Select(m => new MetadataItemRecord { Name = m.Key, Value = m.Value }));
				record.Exports.Add(exportRecord);
			}
			foreach (ContractBasedImportDefinition import in part.ImportDefinitions)
			{
				record.Imports.Add(new ImportRecord
				{
					ContractName = import.ContractName,
					RequiredTypeIdentity = import.RequiredTypeIdentity,
					Cardinality = import.Cardinality,
					IsRecomposable = import.IsRecomposable,
					IsPrerequisite = import.IsPrerequisite,
					RequiredCreationPolicy = import.RequiredCreationPolicy,
				});
			}
			return record;
		}

		[Fact]
		public void CachedPartsStandInForTheLiveParts()
		{
			var live = new TypeCatalog(typeof(SharedGreeter), typeof(NonSharedCounter));
			// Each cached definition gets the live catalog lazily, and looks up its real part
			// there by type identity.
			var cached = live.Parts.Select(p => new CachedComposablePartDefinition(Record(p), new Lazy<ComposablePartCatalog>(() => live))).ToList();
			using (var container = new CompositionContainer(new CachedCatalog(cached)))
			{
				var counter = (NonSharedCounter)container.GetExportedValue<object>("Test.Counter");
				// Although the container sees only records, the counter's import still receives a
				// real SharedGreeter.
				Assert.IsType<SharedGreeter>(counter.Greeter);
			}

			var stale = new PartRecord { PartTypeIdentity = "Gone.Part" };
			// A record naming a type the catalog lacks can still create a part. It fails only on
			// Activate, with CachedCompositionException.
			var part = new CachedComposablePartDefinition(stale, new Lazy<ComposablePartCatalog>(() => live)).CreatePart();
			Assert.Throws<CachedCompositionException>(() => part.Activate());
		}

		/// <summary>
		/// A catalog over a fixed list, so the container sees the cached definitions and nothing
		/// else.
		/// </summary>
		private class CachedCatalog : ComposablePartCatalog
		{
			private readonly IQueryable<ComposablePartDefinition> parts;

			public CachedCatalog(IEnumerable<ComposablePartDefinition> parts)
			{
				this.parts = parts.AsQueryable();
			}

			public override IQueryable<ComposablePartDefinition> Parts
			{
				get { return parts; }
			}
		}
	}
}
