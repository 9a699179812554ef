/*
 * Loads one XML repository into memory and answers XPath queries against it, returning typed
 * values, arrays of converted strings, or objects read by XmlSerializer. Initialize resolves the
 * repository path from the calling assembly's folder and loads the document. Get, GetArray and
 * GetObjects each check a shared cache keyed by the XPath text, then evaluate, convert, log
 * through Logger and store the outcome. Defaults used after an empty result or any failure are
 * cached too, so a path keeps answering the same way afterwards.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using JALNOBEX.Log;

namespace JALNOBEX.Configurations
{
    /// <summary>
    /// Static class for configuration.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// Null until Initialize runs; a get call before then throws inside its try block and falls
        /// back to, and caches, the default.
        /// </summary>
        private static XDocument document;

        /// <summary>
        /// Cache shared by all three getters, keyed only by the XPath string; on a hit the stored
        /// object is cast to the caller's type, so one path asked for as two different types throws
        /// InvalidCastException outside the try block. Entries are never removed, not even when
        /// Initialize loads the file again.
        /// </summary>
        private static ConcurrentDictionary<string, object> dictionary =
            new ConcurrentDictionary<string, object>();

        private static ILogger logger = new NullLog();

        /// <summary>
        /// Get the path of the repository.
        /// </summary>
        public static string RepositoryPath { get; private set; }

        /// <summary>
        /// Gets or sets the logger. Default is NullLog.
        /// </summary>
        public static ILogger Logger
        {
            get => logger;
            set
            {
                // Null is rejected so every logging call in Load and the getters has a target.
                if (value is null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                logger = value;
            }
        }

        /// <summary>
        /// Initializes the specified repository path.
        /// </summary>
        /// <param name="repositoryPath">The repository path.</param>
        /// <exception cref="ConfigurationRepositoryNotFoundException">
        /// </exception>
        public static void Initialize(string repositoryPath)
        {
            // Path.Combine drops the assembly folder when repositoryPath is absolute, so relative
            // and absolute paths both work; the folder is that of the assembly calling Initialize.
            RepositoryPath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetCallingAssembly().Location),
                repositoryPath);
            // The check comes before Load, so a missing file leaves any previously loaded document
            // in place.
            if (!File.Exists(RepositoryPath))
            {
                throw new ConfigurationRepositoryNotFoundException(RepositoryPath);
            }

            Load();
        }

        /// <summary>
        /// Loads the configuration repository.
        /// </summary>
        private static void Load()
        {
            // Replaces the whole document, while earlier cached values stay and keep answering for
            // their paths; malformed XML throws out of Initialize from here.
            document = XDocument.Load(RepositoryPath);
            Logger.Info(string.Format("Configuration loaded. Repository path: {0}", RepositoryPath));
        }

        /// <summary>
        /// Gets the specified path.
        /// </summary>
        /// <typeparam name="T">the type of the value</typeparam>
        /// <param name="path">The path.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>the attribute's value or default value</returns>
        public static T Get<T>(string path, T defaultValue)
        {
            // Checked outside the try, so a hit returns the first stored value, including a cached
            // default.
            if (dictionary.ContainsKey(path))
            {
                return (T)dictionary[path];
            }

            try
            {
                // XPathEvaluate returns a bool, a double, a string, or a sequence of nodes; only
                // the last two are IEnumerable, because a string enumerates its characters.
                var item = document.XPathEvaluate(path);

                if (item is IEnumerable)
                {
                    var value = item as IEnumerable;
                    int count = 0;
                    // Counting stops at two because only zero, one, or many matters, and a long
                    // node list need not be walked.
                    foreach (var element in value)
                    {
                        count++;
                        if (count > 1)
                        {
                            break;
                        }
                    }

                    // No match, or an empty string result such as string(/missing), yields the
                    // default.
                    if (count == 0)
                    {
                        Logger.Info(string.Format(
                            "Configuration get: path={0}, value={1}",
                            path,
                            defaultValue));
                        dictionary.TryAdd(path, defaultValue);
                        return defaultValue;
                    }
                    else
                    {
                        var builder = new StringBuilder();
                        // A single node gives its text: an attribute's value, or an element's
                        // concatenated descendant text, so <port>80</port> becomes "80"; other
                        // node kinds use ToString. A string result lands here or in the branch
                        // below and is rebuilt unchanged, one character at a time.
                        if (count == 1)
                        {
                            foreach (var element in (IEnumerable)item)
                            {
                                if (element is XAttribute)
                                {
                                    var ele = element as XAttribute;
                                    builder.Append(ele.Value);
                                }
                                else if (element is XElement)
                                {
                                    var ele = element as XElement;
                                    builder.Append(ele.Value);
                                }
                                else
                                {
                                    builder.Append(element.ToString());
                                }
                            }
                        }
                        else
                        {
                            // Several nodes are joined with ToString and no separator, so elements
                            // contribute their full markup and two attributes a="1" and b="2"
                            // become a="1"b="2".
                            foreach (var element in (IEnumerable)item)
                            {
                                builder.Append(element.ToString());
                            }
                        }

                        item = builder.ToString();
                    }
                }

                Logger.Info(string.Format("Configuration get: path={0}, value={1}", path, item));
                // Bool and double results skip the branch above and reach ChangeType directly, so
                // count(/x) read as int gives a number; a string that does not convert to T throws
                // and goes to the catch.
                var result = (T)Convert.ChangeType(item, typeof(T));
                dictionary.TryAdd(path, result);
                return result;
            }
            catch (Exception ex)
            {
                // Any failure in evaluation, conversion or casting logs a warning plus a verbose
                // message with the exception text, then returns and caches the default.
                Logger.Warn(string.Format(
                    "Failed to get configuration path '{0}'. Will use default value: '{1}'.",
                    path,
                    defaultValue));
                Logger.Verbose(string.Format(
                    "Failed to get configuration path '{0}'. Will use default value: '{1}'.{2}{3}",
                    path,
                    defaultValue,
                    Environment.NewLine,
                    ex.Message));
                dictionary.TryAdd(path, defaultValue);
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the specified path.
        /// </summary>
        /// <typeparam name="T">the type of the value</typeparam>
        /// <param name="path">The path.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>the attribute's value or default value</returns>
        public static T[] GetArray<T>(string path, T[] defaultValue)
        {
            // The cache is shared with Get and GetObjects, so a path stored as a single value by
            // Get fails this array cast.
            if (dictionary.ContainsKey(path))
            {
                return (T[])dictionary[path];
            }

            try
            {
                var array = new List<string>();
                var item = document.XPathEvaluate(path);
                if (item is IEnumerable)
                {
                    var value = item as IEnumerable;
                    int count = 0;
                    foreach (var element in value)
                    {
                        count++;
                        if (count > 1)
                        {
                            break;
                        }
                    }

                    if (count == 0)
                    {
                        Logger.Info(string.Format(
                            "Configuration get: path={0}, values={{{1}}}",
                            path,
                            string.Join(";", defaultValue)));
                        dictionary.TryAdd(path, defaultValue);
                        return defaultValue;
                    }
                    else
                    {
                        // Each node becomes one string by the same rules as a single node in Get;
                        // a string result instead yields one element per character, so "12"
                        // becomes {"1","2"}.
                        foreach (var element in (IEnumerable)item)
                        {
                            if (element is XAttribute)
                            {
                                var ele = element as XAttribute;
                                array.Add(ele.Value);
                            }
                            else if (element is XElement)
                            {
                                var ele = element as XElement;
                                array.Add(ele.Value);
                            }
                            else
                            {
                                array.Add(element.ToString());
                            }
                        }
                    }
                }

                // Results that are not enumerable, such as a number or a boolean, leave the list
                // empty, so an empty array is returned and cached rather than the default.
                var result = new List<T>();
                foreach (var element in array)
                {
                    // One value that fails to convert abandons the whole array and falls back to
                    // the default.
                    result.Add((T)Convert.ChangeType(element, typeof(T)));
                }

                Logger.Info(string.Format(
                    "Configuration get: path={0}, values={{{1}}}",
                    path,
                    string.Join(";", array)));
                var x = result.ToArray();
                dictionary.TryAdd(path, x);
                return x;
            }
            catch (Exception ex)
            {
                Logger.Warn(string.Format(
                    "Failed to get configuration path '{0}'. Will use default value: '{1}'.",
                    path,
                    defaultValue));
                Logger.Verbose(string.Format(
                    "Failed to get configuration path '{0}'. Will use default value: '{1}'.{2}{3}",
                    path,
                    defaultValue,
                    Environment.NewLine,
                    ex.Message));
                dictionary.TryAdd(path, defaultValue);
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets the specified path.
        /// </summary>
        /// <typeparam name="T">the type of the value</typeparam>
        /// <param name="path">The path.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>the attribute's value or default value</returns>
        public static T[] GetObjects<T>(string path, T[] defaultValue)
        {
            if (dictionary.ContainsKey(path))
            {
                return (T[])dictionary[path];
            }

            try
            {
                var array = new List<T>();
                var item = document.XPathEvaluate(path);
                if (item is IEnumerable)
                {
                    var value = item as IEnumerable;
                    int count = 0;
                    foreach (var element in value)
                    {
                        count++;
                        if (count > 1)
                        {
                            break;
                        }
                    }

                    if (count == 0)
                    {
                        Logger.Info(string.Format(
                            "Configuration get: path={0}, values={{{1}}}",
                            path,
                            string.Join(";", defaultValue)));
                        dictionary.TryAdd(path, defaultValue);
                        return defaultValue;
                    }
                    else
                    {
                        // Each element's root name must match what XmlSerializer expects for T,
                        // such as the type name or its XmlRoot attribute; a mismatch throws and
                        // the default is returned.
                        var mapper = new XmlSerializer(typeof(T));
                        foreach (var element in (IEnumerable)item)
                        {
                            // Only element nodes are deserialized; attributes, text and other
                            // matches are skipped, so a path matching only attributes gives an
                            // empty array.
                            if (element is XElement)
                            {
                                var ele = element as XElement;
                                // ToString gives the element's outer XML, which is read back as a
                                // standalone document.
                                var obj = (T)mapper.Deserialize(new StringReader(ele.ToString()));
                                array.Add(obj);
                            }
                        }
                    }
                }

                Logger.Info(string.Format(
                    "Configuration get: path={0}, values={{{1}}}",
                    path,
                    string.Join(";", array)));
                var x = array.ToArray();
                dictionary.TryAdd(path, x);
                return x;
            }
            catch (Exception ex)
            {
                Logger.Warn(string.Format(
                    "Failed to get configuration path '{0}'. Will use default value: '{1}'.",
                    path,
                    defaultValue));
                Logger.Verbose(string.Format(
                    "Failed to get configuration path '{0}'. Will use default value: '{1}'.{2}{3}",
                    path,
                    defaultValue,
                    Environment.NewLine,
                    ex.Message));
                dictionary.TryAdd(path, defaultValue);
                return defaultValue;
            }
        }
    }
}
