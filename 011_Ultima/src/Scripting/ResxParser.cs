using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Ultima.Toolbox;

namespace Ultima.Scripting
{
    /// <summary>
    /// This class provides reading of ResX files
    /// </summary>
    public class ResxParser : IEnumerable<KeyValuePair<string, object>>
    {
        #region Static fields

        /// <summary>
        /// A lazy loaded type of ResXResourceReader
        /// </summary>
        private static readonly Lazy<Type> resXResourceReaderType = new Lazy<Type>(
            () =>
                {
                    // The assembly is loaded by its full strong name only when Value is first
                    // read. With Lazy's default mode, an exception thrown here is cached and
                    // thrown again on every later read.
                    var formsAssembly = Assembly.Load(
                        "System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
                    var resxResourceReaderType = formsAssembly.GetType("System.Resources.ResXResourceReader");
                    if (resxResourceReaderType == null)
                    {
                        // A missing type shows up when Value is first read, not when ResxParser is
                        // first used.
                        throw new NullReferenceException("Cannot load ResXResourceReader from System.Windows.Forms assembly.");
                    }

                    return resxResourceReaderType;
                });

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ResxParser"/> class.
        /// </summary>
        /// <param name="inputResx">The input.</param>
        /// <param name="inputStream">THe .resx stream</param>
        /// <param name="inputFileName">The path to .resx file</param>
        public ResxParser(string inputResx = null, Stream inputStream = null, string inputFileName = null)
        {
            InputStream = inputStream;
            InputResx = inputResx;
            InputFileName = inputFileName;
        }

        #region Implementation of IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through the entire resource defined by the current instance.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator{T}"/> instance that iterates through the contents of the resource.
        /// </returns>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            var inputStream = GetInputStream();
            if (inputStream != null)
            {
                // The reader is built by reflection from the lazily loaded type. A new reader
                // wraps the input stream on every enumeration.
                var reader = Activator.CreateInstance(resXResourceReaderType.Value, inputStream) as IResourceReader;
                return reader.StrongTyped().GetEnumerator();
            }
            else
            {
                // With no input set, enumeration yields nothing and raises no error.
                return Enumerable.Empty<KeyValuePair<string, object>>().GetEnumerator();
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Sources are checked in a fixed order: InputStream, then InputResx, then InputFileName. A
        /// null or whitespace-only string counts as absent. With both InputResx and InputFileName
        /// set, only the text is read.
        /// </summary>
        private Stream GetInputStream()
        {
            if (InputStream != null)
            {
                // The caller's stream is handed over as is on each enumeration and is never
                // reopened or rewound here.
                return InputStream;
            }
            else if (!string.IsNullOrWhiteSpace(InputResx))
            {
                // The text is encoded as UTF-8 bytes in memory.
                return new MemoryStream(Encoding.UTF8.GetBytes(InputResx));
            }
            else if (!string.IsNullOrWhiteSpace(InputFileName))
            {
                // The file is opened again on every enumeration.
                return File.OpenRead(InputFileName);
            }

            return null;
        }

        /// <summary>
        /// Gets or sets input resource as string
        /// </summary>
        public string InputResx { get; set; }

        /// <summary>
        /// Gets or sets stream with input resources.
        /// </summary>
        /// <value>
        /// The input stream.
        /// </value>
        public Stream InputStream { get; set; }

        /// <summary>
        /// Gets or sets the input file name.
        /// </summary>
        public string InputFileName { get; set; }

        /// <summary>
        /// Builds resource set
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Resource set</returns>
        public ResourceBuilder Build(string name, CultureInfo culture = null)
        {
            return new ResourceBuilder(name, this, culture);
        }

    }
}
