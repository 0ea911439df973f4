/*
 * Builds a .xam component package from a directory that contains component.yaml. Invoke reads the
 * first YAML document as a key-value map and derives the output file name from id, version and
 * trial. It runs make when a Makefile is present, then builds the projects listed under build, or
 * every solution unless no_build is set. Next it fills a PackageSpec with documentation, license,
 * icon, library, screenshot and sample paths joined to the directory, building samples along the
 * way. Finally it hands the spec to PackageCreator to create and validate the package. Malformed
 * input mostly ends the process through Log.Error with Environment.Exit, or through Log.Fatal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Components;
using Xamarin.Components.Packaging;
using Xamarin.Components.Packaging.Creation;
using System.Yaml.Serialization;

namespace Xamarin.Components
{
    [CommandHandler("package", CommandDescription="Packages the component in the current or given directory.")]
    public class PackageCommandHandler : ICommandHandler
    {
        public string InvokedName { get; set; }

        // .NET might not be in PATH on Windows.
        string GetPathToBuildTool ()
        {
            // Windows uses the .NET Framework 4 msbuild under WINDIR, other non-Mac systems rely
            // on xbuild being found on PATH, and the Mac uses the IDE's bundled mdtool.
            if (Platform.IsWindows)
                return Path.Combine (Environment.GetEnvironmentVariable ("WINDIR"), "Microsoft.NET", "Framework", "v4.0.30319", "msbuild.exe");
            if (!Platform.IsMac)
                return "xbuild";
            return Path.Combine ("/Applications", "Xamarin Studio.app", "Contents", "MacOS", "mdtool");
        }

        // Naively run build tool for now
        void RunBuildTool (string path, string configuration = null)
        {
            string buildTool = GetPathToBuildTool ();
            var args = new List<string> ();
            // The Mac tool takes a "build" verb first, e.g. "build -c:Release Foo.sln"; msbuild and
            // xbuild take "/p:Configuration=Release Foo.sln".
            if(Platform.IsMac)
                args.Add ("build");
            // A null configuration adds no switch, so the tool's own default applies; with
            // "Release" on Linux the call becomes "xbuild /p:Configuration=Release Foo.sln".
            if (configuration != null) {
                if(!Platform.IsMac)
                    args.Add ("/p:Configuration=" + configuration);
                else
                    args.Add ("-c:" + configuration);
            }
            args.Add (path);
            Xamarin.Components.Packaging.Utility.Exe (buildTool,args.ToArray ());
        }

        // Files are matched by filename; extension is included in this name
        string FindFile (Dictionary<object,object> yamlData, string yamlKey,string directory, string fileName, string error)
        {
            // A value under the YAML key takes precedence; if it is missing or whitespace, the
            // first recursive match for fileName is used, in the order Directory.GetFiles returns.
            string loc = Utility.GetValueOrDefaultOrError<string> (yamlData, yamlKey, ()=>null);
            if (string.IsNullOrWhiteSpace (loc)) {
                loc = Directory.GetFiles (Path.GetFullPath (directory), fileName, SearchOption.AllDirectories).FirstOrDefault ();
            }
            // Log.Fatal calls Environment.Exit, so this method never returns an empty location.
            if (string.IsNullOrWhiteSpace (loc))
                Log.Fatal (error);
            return loc;
        }

        public void Invoke(string[] args)
        {
            // Only the first argument is read; any further arguments are ignored.
            string directory = args.Length >= 1 ? args[0] : Environment.CurrentDirectory;
            string yamlPath = Path.Combine(directory, "component.yaml");

            if (!File.Exists(yamlPath))
            {
                Log.Error("Could not find component.yaml in target directory {0}.", directory);
                Environment.Exit(1);
            }

            var serializer = new YamlSerializer ();
            object[] documents = null;
            try{
                documents = serializer.DeserializeFromFile (yamlPath);
            }catch(Exception e){
                Log.Error ("Cannot deserialize component.yaml: {0}", e.Message);
                Environment.Exit (1);
            }
            // Reached only after deserialization succeeded, because the catch block exits, so
            // documents is not null here.
            if (documents.Length < 1) {Log.Error ("YAML file does not contain any data.");
                Environment.Exit (1);
            }
            // Only the first YAML document is used.
            var yamlData = documents[0] as Dictionary<object, object>;	
            if (yamlData == null) {
                Log.Error ("YAML file did not match expected format. Check that the YAML file is a key-value ");
                Environment.Exit (1);
            }

            // id and version are required: the dictionary indexer throws KeyNotFoundException if
            // either is missing.
            var id = yamlData["id"].ToString();
            // A YAML number like 1.0 arrives as a double and would print as "1", so it is
            // formatted with at least one decimal, e.g. "1.0"; 1.25 stays "1.25".
            var version = (yamlData["version"] is double ? Convert.ToDouble(yamlData["version"]).ToString("0.0##############", CultureInfo.InvariantCulture) : yamlData["version"].ToString());
            // The cast to bool throws if trial holds anything other than a YAML boolean, such as a
            // quoted string.
            var isTrial = (bool)Utility.GetValueOrDefaultOrError<object> (yamlData, "trial", ()=>false);
            
            var trial = !isTrial ? String.Empty : "-trial";            

            // For example, id "foo", version 1.0 and trial true give "foo-1.0-trial.xam" inside
            // the target directory.
            var path = Path.Combine(directory, string.Format("{0}-{1}{2}.xam", id, version, trial));

            // The elapsed time reported at the end includes make, every build and package
            // creation.
            var sw = new Stopwatch();
            sw.Start();

            var packageSpec = new PackageSpec(path);

            if (File.Exists (Path.Combine(directory, "Makefile"))) {
                Log.Info ("Found Makefile, will run make…");
                // make runs before any build tool, with -C pointing it at the component directory.
                Xamarin.Components.Packaging.Utility.Exe ("make", new string[] { "-C", directory });
            }

            // The YAML value is a boolean or a string; Convert.ToBoolean accepts a bool or "true" or
            // "false" in any case and throws otherwise.
            bool no_build = Convert.ToBoolean(Xamarin.Components.Utility.GetValueOrDefaultOrError<object>(yamlData, "no_build", () => "false"));

            // A non-empty build list takes precedence over no_build, which only suppresses the
            // fallback that builds every solution. A string entry is built as Release, and a map
            // entry needs a path key and may give a configuration.
            if (Utility.GetValueOrDefaultOrError<object[]> (yamlData, "build", ()=>new object[0]).Length > 0) {
                foreach (var v in (object[])yamlData["build"]) {
                    // Figure out the datatype of the data object
                    if (v as string != null) {
                        RunBuildTool((string)v, "Release");
                    } else {
                        var dict = v as IDictionary<object, object>;
                        // An entry that is neither a string nor a map is logged and skipped, not
                        // treated as fatal.
                        if (dict == null) {
                            Log.Error ("Can't figure out format of build list entry in YAML file. Please check the format to make sure it's a list of either strings or hashes with the path and configuration as keys.");
                            continue;
                        }
                        // The configuration value is cast to string, so a non-string value throws.
                        string config = dict.ContainsKey("configuration") ? (string)dict["configuration"] : "Release";
                        RunBuildTool(dict["path"].ToString(), config);
                    }
                }
            } else if (!no_build) {
                // Last chance… build every sln found in the directory
                var potentials = Directory.GetFiles (directory, "*.sln", SearchOption.AllDirectories);
                // Every .sln file in any subfolder is built as Release, in the order
                // Directory.GetFiles returns.
                foreach (var s in potentials) {
                    RunBuildTool (s, "Release");
                }
            } else {
                Log.Warn ("Not building anything, make sure all your binaries are built beforehand!");
            }

            // A path found by the fallback search is already absolute, and Path.Combine returns an
            // absolute second argument unchanged, so only relative YAML values gain the directory
            // prefix.
            packageSpec.DetailsPath = Path.Combine (directory, FindFile (yamlData, "details", directory, "Details.md", "Could not find path to Details.md file in YAML skeleton."));
            packageSpec.LicensePath = Path.Combine (directory, FindFile (yamlData, "license", directory, "License.md", "Could not find path to License.md file in YAML skeleton."));
            packageSpec.GettingStartedPath = Path.Combine (directory, FindFile (yamlData, "getting-started", directory, "GettingStarted.md", "Could not find path to GettingStarted.md file in YAML skeleton."));
            // Each icons entry must be a string; Cast throws on any other value.
            var icons = Utility.GetValueOrDefaultOrError<object[]>(yamlData, "icons", () => new object[0]).Cast<string>().ToArray();
            // The fallback search starts at the target directory and keeps only .png files
            // inside an "icons" folder.
            if(icons.Length == 0)
                icons = Directory.GetFiles(Path.GetFullPath(directory), "*.*", SearchOption.AllDirectories).Where(x => Regex.IsMatch(x, "icons" + Regex.Escape(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture)) + @".*\.png")).ToArray();

            if(icons.Length == 0)
                Log.Fatal("No icons specified for the component. At least one icon, sized 128x128 or 512x512 is required.", 1);
            // Icon paths from the search are absolute and pass through Path.Combine unchanged,
            // while paths from YAML are joined to the directory.
            foreach (var icon in icons)
                packageSpec.IconPaths.Add (Path.Combine (directory, icon));

            var libraries = Utility.GetValueOrDefaultOrError<IDictionary<object, object>> (yamlData, "libraries",
                                null, "No libraries specified for the component. At least one library must be included in the package.");
            // Each key names a framework. "ios: lib/Foo.dll" adds one LibrarySpec, and "android:
            // [a.dll, b.dll]" adds two that share the "android" key.
            foreach (var framework in libraries) {
                if (framework.Value is string) {
                    packageSpec.LibrarySpecs.Add(new LibrarySpec(Path.Combine(directory, framework.Value.ToString()), framework.Key.ToString()));
                } else if (framework.Value is IEnumerable<object>) {
                    var fileList = framework.Value as IEnumerable<object>;
                    var files = fileList.Cast<string>();

                    foreach (var file in files)
                        packageSpec.LibrarySpecs.Add(new LibrarySpec(Path.Combine(directory, file), framework.Key.ToString()));
                } else {
                    Log.Error ("Type of data object for framework {0}? {1}", framework.Key, framework.Value.GetType ());
                    Log.Error ("Cannot figure out how to extract libraries from YAML. Please double-check that the libraries are single strings or a list of strings per framework.");
                    Environment.Exit (1);
                }
            }

            var screenshots = Utility.GetValueOrDefaultOrError<object[]> (yamlData, "screenshots", ()=>new object[0]).Cast<string>();
            foreach (var s in screenshots) {
                // The screenshot name is the file name without its extension, so "shots/main.png"
                // becomes "main".
                packageSpec.ScreenshotSpecs.Add (new ScreenshotSpec (/*path*/Path.Combine (directory, s), Path.GetFileNameWithoutExtension (s)));
            }

            // samples may be a map from name to path, which is tried first, or a list of maps. In
            // the map form the name is also used as the description, and every sample is built as
            // Release.
            var samples = Utility.GetValueOrDefaultOrError<IDictionary<object, object>> (yamlData, "samples", ()=>null, null);
            if (samples != null) {
                foreach (var s in samples) {
                    var spath = Path.Combine (directory, s.Value.ToString ());
                    var name = s.Key.ToString ();
                    packageSpec.SampleSpecs.Add (new SampleSpec (spath, name, name, true));
                    RunBuildTool (spath, "Release");
                }
            } else {
                // List entries need path and name, and description defaults to the name. A missing
                // configuration passes null, so the build tool's default applies. Cast throws if
                // an entry is not a map.
                var sampleList = Utility.GetValueOrDefaultOrError<object[]> (yamlData, "samples", null, "At least one sample is required!");
                // Iterate through the list of samples.
                var sampleMaps = sampleList.Cast<IDictionary<object, object>> ();
                foreach (var sampleObject in sampleMaps) {
                    var sPath = Path.Combine (directory, sampleObject [ "path" ].ToString ());
                    var SampleName = sampleObject [ "name" ].ToString ();
                    var sampleDescription = sampleObject.ContainsKey ("description") ? sampleObject [ "description" ].ToString () : SampleName;
                    // This per-sample key is spelled nobuild and is separate from the top-level
                    // no_build.
                    var noBuild = sampleObject.ContainsKey ("nobuild") && Convert.ToBoolean (sampleObject [ "nobuild" ]);
                    var config = sampleObject.ContainsKey ("configuration") ? sampleObject [ "configuration" ].ToString () : null;
                    packageSpec.SampleSpecs.Add (new SampleSpec (sPath, SampleName, sampleDescription, true));
                    if (!noBuild)
                        RunBuildTool (sPath, config);
                }
            }

            packageSpec.DocsUrl = Utility.GetValueOrDefaultOrError<string>(yamlData, "docs-url", ()=>null);
            packageSpec.MonodocsPath = Utility.GetValueOrDefaultOrError<string>(yamlData, "monodocs", ()=>null);
            // Like no_build, the value may be a YAML boolean or a "true"/"false" string, and it
            // defaults to false.
            packageSpec.SkipDocs = Convert.ToBoolean(Utility.GetValueOrDefaultOrError<object>(yamlData, "skip_docs", ()=>"false"));

            packageSpec.Name = Utility.GetValueOrDefaultOrError<string>(yamlData, "name", null, "You must provide a component name.");
            packageSpec.Publisher = Utility.GetValueOrDefaultOrError<string>(yamlData, "publisher", null, "You must specify the component publisher.");

            var popover = Utility.GetValueOrDefaultOrError<string>(yamlData, "popover", ()=>null);
            // popover and source are optional; when absent they stay null and are not joined to
            // the directory.
            packageSpec.PopoverPath = popover == null ? null : Path.Combine(directory, popover);
            packageSpec.PublisherUrl = Utility.GetValueOrDefaultOrError<string>(yamlData, "publisher-url", null, "You must specify a component publisher URL.");
            var source = Utility.GetValueOrDefaultOrError<string>(yamlData, "source", ()=>null);
            packageSpec.SourcePath = source == null ? null : Path.Combine(directory, source);
            packageSpec.SrcUrl = Utility.GetValueOrDefaultOrError<string>(yamlData, "src-url", ()=>null);
            packageSpec.Summary = Utility.GetValueOrDefaultOrError<string>(yamlData, "summary", null, "A summary for your component is required.");

            Log.Info("Creating package in {0}…", path);
            var creator = new PackageCreator();

            creator.CreatePackage (packageSpec);
            // Validation runs only after creation has returned.
            creator.ValidatePackage(packageSpec.PackagePath);

            Log.Info("Finished creating package in {0} in {1}!", path, sw.Elapsed);
        }

        public void ShowHelp()
        {
            // Writes usage text only; Invoke never calls this method.
            Console.WriteLine("Usage: xamarin-component package [target]");
            Console.WriteLine("Packages the component in the target directory, or in the current directory if one isn't given.");
            Console.WriteLine();
        }
    }
}
