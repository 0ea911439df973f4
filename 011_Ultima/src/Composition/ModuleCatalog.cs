using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using Ultima.Toolbox;

namespace Ultima.Composition
{
	/// <summary>
	/// Inspects directories and loads assembly files for composition.
	/// </summary>
	public abstract class ModuleCatalog : ComposablePartCatalog, INotifyComposablePartCatalogChanged
	{
		/// <summary>
		/// Guards against re-entrant resolution of the same requested name; access is locked
		/// because AssemblyResolve can be raised on any thread.
		/// </summary>
		private HashSet<string> currentlyResolving = new HashSet<string>();

		public abstract IEnumerable<string> GetAssemblyFilePaths();

		public event EventHandler<ComposablePartCatalogChangeEventArgs> Changed;

		public event EventHandler<ComposablePartCatalogChangeEventArgs> Changing;

		public ModuleCatalog(string basePath)
		{
			BasePath = basePath;
			Catalogs = new ConcurrentDictionary<string, ComposablePartCatalog>();
			AssemblyFiles = new Dictionary<string, string>();
			LoaderExceptions = new ConcurrentDictionary<string, Exception>();
			// Built once over the live Catalogs dictionary, so catalogs added later still show up
			// in Parts. Replacing Catalogs through its setter leaves this query bound to the old
			// dictionary.
			InternalParts = Catalogs.AsQueryable().SelectMany(catalog => catalog.Value.Parts);
			// The handler is never removed, so the domain keeps this instance alive and each new
			// instance adds another handler.
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		}

		public string BasePath
		{
			get;
			private set;
		}

		/// <summary>
		/// The dictionary containing the catalogs in this module catalog.
		/// </summary>
		/// <remarks>
		/// A <see cref="ConcurrentDictionary{TKey,TValue}"/> is used here instead of a <see cref="Dictionary{TKey,TValue}"/>
		/// to allow the individual catalog parts to be refreshed concurrently.
		/// </remarks>
		public ConcurrentDictionary<string, ComposablePartCatalog> Catalogs
		{
			get;
			set;
		}

		/// <summary>
		/// The collection of parts contained within this catalog. The collection is an aggregate
		/// portal that actually interrogates all catalogs in the members of the <see cref="Catalogs"/> dictionary.
		/// </summary>
		public override IQueryable<ComposablePartDefinition> Parts
		{
			get
			{
				return InternalParts;
			}
		}

		public IDictionary<string, Exception> ModuleLoaderExceptions
		{
			get { return LoaderExceptions.ToDictionary(pair => pair.Key, pair => pair.Value); }
		}

		/// <summary>
		/// Mapping of assembly names to their file paths.
		/// </summary>
		protected Dictionary<string, string> AssemblyFiles
		{
			get;
			set;
		}

		private ConcurrentDictionary<string, Exception> LoaderExceptions
		{
			get;
			set;
		}

		private IQueryable<ComposablePartDefinition> InternalParts
		{
			get;
			set;
		}

		/// <summary>
		/// Call this method to load the assemblies returned by <see cref="GetAssemblyFilePaths"/>.
		/// </summary>
		public void LoadAssemblies()
		{
			var asmFiles = GetAssemblyFilePaths();
			// Keys are lower-cased file names without extension, matching GetShortAssemblyName.
			// When two paths share a name, the first one listed wins, e.g. "a\Foo.dll" and
			// "b\foo.dll" both map to "foo" -> "a\Foo.dll".
			AssemblyFiles = asmFiles.ToLookup(asm => Path.GetFileNameWithoutExtension(asm).ToLower(), asm => asm)
				.ToDictionary(g => g.Key, g => g.FirstOrDefault());
			// The map above must be in place before loading starts, because loading can raise
			// AssemblyResolve for dependencies that are looked up in it. ToArray forces all loads
			// to run here, before any catalog is built.
			var assemblies = asmFiles.Select(asm => SafeLoadAssemblyFile(asm)).ToArray();
			foreach (var asm in assemblies.Where(asm => asm != null))
			{
				var catalog = CreateAssemblyCatalog(asm); // exceptions are caught internally
				if (catalog != null)
				{
					// Keyed by full name, so a second assembly with the same identity replaces the
					// earlier catalog.
					this.Catalogs[asm.FullName] = catalog;
				}
			}
		}

		/// <summary>
		/// Loads an assembly file, catching any exceptions and putting them in a dictionary.
		/// This allows us to pass valid assemblies for consumption by other modules, even if
		/// some failed to load because of missing dependencies.
		/// </summary>
		/// <param name="assemblyFilePath">path of assembly to be loaded</param>
		/// <returns>the assembly or null</returns>
		protected Assembly SafeLoadAssemblyFile(string assemblyFilePath)
		{
			try
			{
				return LoadAssemblyFile(assemblyFilePath);
			}
			catch (FileNotFoundException exc)
			{
				// Keyed by path, so repeated failures for one file keep only the latest exception.
				// Other exception types, such as the size check in ReadFile, are not caught here
				// and propagate.
				LoaderExceptions[assemblyFilePath] = exc;
			}
			catch (FileLoadException exc)
			{
				LoaderExceptions[assemblyFilePath] = exc;
			}
			catch (DirectoryNotFoundException exc)
			{
				LoaderExceptions[assemblyFilePath] = exc;
			}
			catch (BadImageFormatException exc)
			{
				LoaderExceptions[assemblyFilePath] = exc;
			}
			return null;
		}

		/// <summary>
		/// Creates an <see cref="AssemblyCatalog"/> from the supplied assembly.
		/// We catch any <see cref="ReflectionTypeLoadException"/> exceptions
		/// thrown by the <see cref="Assembly.GetTypes()"/> method and populate
		/// the loader exceptions collection. This will prevent any compositions
		/// being aborted as a result of a single assembly causing problems
		/// being loaded.
		/// </summary>
		/// <param name="asm">the assembly file</param>
		/// <returns>an assembly catalog</returns>
		protected AssemblyCatalog CreateAssemblyCatalog(Assembly asm)
		{
			try
			{
				if (asm != null)
				{
					var types = asm.GetTypes();
					// Assemblies with no types get no catalog and no loader exception entry.
					if (types.Any())
					{
						return new AssemblyCatalog(asm);
					}
				}
			}
			catch (ReflectionTypeLoadException exc)
			{
				// asm is not null here, because GetTypes is only reached after the null check.
				var location = asm.Location;
				// Won't have a location for a dynamically loaded assembly
				if (string.IsNullOrWhiteSpace(location))
				{
					location = asm.FullName;
				}
				LoaderExceptions[location] = exc;
			}
			return null;
		}

		private static ConcurrentDictionary<string, Assembly> LoadedAssemblies = new ConcurrentDictionary<string, Assembly>();

		/// <summary>
		/// Inspects the <code>args.Name</code> to locate the
		/// file path of the assembly file corresponding to the assembly
		/// name and then calls <see cref="LoadAssemblyFile"/> to load
		/// the assembly or returns null.
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="args">the event arguments</param>
		/// <returns>the resolved assembly</returns>
		private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			var shortAssemblyName = GetShortAssemblyName(args.Name);
			var assemblyFilePath = string.Empty;
			if (AssemblyFiles.TryGetValue(shortAssemblyName, out assemblyFilePath))
			{
				// Exceptions from loading a known file propagate out of the resolve handler. The
				// version in the requested name is ignored; only the short name is matched.
				return LoadAssemblyFile(assemblyFilePath);
			}
			else
			{
				// Assemblies cannot reference themselves, or go into a loop;
				// so we add a hashset in here to prevent this
				lock (currentlyResolving)
				{
					if (currentlyResolving.Contains(args.Name))
					{
						return null;
					}
					currentlyResolving.Add(args.Name);
				}
				try
				{
					var name = new AssemblyName(args.Name);
					// Can raise AssemblyResolve again for the same name, and the set above makes
					// that nested request return null.
					return Assembly.Load(name);
				}
				catch (FileNotFoundException)
				{
					return null;
				}
				catch (FileLoadException)
				{
					return null;
				}
				finally
				{
					lock (currentlyResolving)
					{
						currentlyResolving.Remove(args.Name);
					}
				}
			}
		}

		private string GetShortAssemblyName(string assemblyName)
		{
			assemblyName = ("" + assemblyName).ToLower();
			var commaIndex = assemblyName.IndexOf(',');
			// Greater than zero, not greater or equal: a name that starts with a comma is left
			// whole.
			if (commaIndex > 0)
			{
				assemblyName = assemblyName.Substring(0, commaIndex);
			}
			return assemblyName.Trim();
		}

		/// <summary>
		/// Loads an <see cref="Assembly"/> file from its binary data, loading the
		/// debug symbol file ('.pdb') next to it too if there is one.
		/// Loaded assemblies are cached by their full name and a hash of their data.
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		private Assembly LoadAssemblyFile(string filePath)
		{
			// not using asm.GetName().GetHashCode() because it gives different results on different machine.
			var asmName = AssemblyName.GetAssemblyName(filePath);
			var asmData = ReadFile(filePath);
			// The key combines identity and content, so a rebuilt file with the same name and
			// version loads as a new assembly.
			var checksum = string.Format("{0}, Hash={1}", asmName.FullName, HashUtilities.ComputeHash(asmData));

			// Check then add is not atomic, so two threads may both load the same bytes; the last
			// one stored wins.
			var isAlreadyLoaded = LoadedAssemblies.ContainsKey(checksum);
			if (isAlreadyLoaded)
			{
				return LoadedAssemblies[checksum];
			}
			else
			{
				Assembly asm = null;
				var pdbFilePath = Path.ChangeExtension(filePath, "pdb");
				if (File.Exists(pdbFilePath))
				{
					var symData = ReadFile(pdbFilePath);
					// Loading from bytes rather than from the path means the file is not locked,
					// and asm.Location is empty, which is why CreateAssemblyCatalog falls back to
					// FullName.
					asm = Assembly.Load(asmData, symData);
				}
				else
				{
					asm = Assembly.Load(asmData);
				}
				LoadedAssemblies[checksum] = asm;
				return asm;
			}
		}

		private byte[] ReadFile(string fileName)
		{
			using (FileStream f = File.OpenRead(fileName))
			{
				// check the length - issue with reading an extremely large assembly caused an out of memory exception!
				if (f.Length > 104857600) // 1024 * 1024 * 100 bytes --> limit of less than 100 mb for assembly / pdb file
				{
					throw new InvalidOperationException("Assembly file is too large.");
				}
				int total = 0;
				int numBytesRemain = (int)f.Length;
				var bytes = new byte[numBytesRemain];
				while (numBytesRemain > 0)
				{
					// Read may return fewer bytes than asked, so the loop continues until the
					// whole length has been read.
					int numBytesRead = f.Read(bytes, total, numBytesRemain);
					if (numBytesRead == 0)
					{
						throw new InvalidOperationException("Unexpected end of file.");
					}
					total += numBytesRead;
					numBytesRemain -= numBytesRead;
				}
				return bytes;
			}
		}

		/// <summary>
		/// Called when the <see cref="ComposablePartCatalog.Parts"/> members are about to be updated.
		/// </summary>
		/// <param name="args">the event args</param>
		private void OnChanging(ComposablePartCatalogChangeEventArgs args)
		{
			if (Changing != null)
			{
				Changing(this, args);
			}
		}

		/// <summary>
		/// Called after the <see cref="ComposablePartCatalog.Parts"/> have been updated.
		/// </summary>
		/// <param name="args">the event args</param>
		private void OnChanged(ComposablePartCatalogChangeEventArgs args)
		{
			if (Changed != null)
			{
				Changed(this, args);
			}
		}
	}
}
