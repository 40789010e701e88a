/*
 * Gives one shared, lazily built dictionary of string settings read from JSON files embedded in
 * the app's platform assembly. Four resources are merged in a fixed order, and a later file
 * overrides keys from an earlier one. The dictionary is built once, when Instance is first read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

namespace selvavan.ci
{
    public class SelvaVanConfiguration
    {
        static SelvaVanConfiguration instance = null;
        static readonly object padlock = new object();

        /// <summary>
        /// Every read takes the lock, so only one instance is ever built even when threads race on
        /// first access.
        /// </summary>
        public static SelvaVanConfiguration Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new SelvaVanConfiguration();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public Dictionary<string, string> Data { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:selvavan.ci.SelvaVanConfiguration"/> class.
        /// </summary>
        SelvaVanConfiguration()
        {
            Data = loadSettings();
        }

        /// <summary>
        /// The iOS assembly is tried first and the Android one only if that fails. Merge order is
        /// shared, platform, shared env, then platform env. For example, key A set to "1" in shared
        /// and "2" in platform env ends up as "2".
        /// </summary>
        Dictionary<string, string> loadSettings()
        {
            var assembly = GetiOSAssembly();
            if (assembly == null)
                assembly = GetAndroidAssembly();

            var shared = loadSettings(assembly, "shared.project.settings.json");
            var platform = loadSettings(assembly, $"platform.project.settings.json");
            shared = combine(shared, platform);
            var sharedEnv = loadSettings(assembly, "shared.env.project.settings.json");
            shared = combine(shared, sharedEnv);
            var platEnv = loadSettings(assembly, $"platform.env.project.settings.json");
            shared = combine(shared, platEnv);

            return shared;
        }

        /// <summary>
        /// The first dictionary is copied, so neither input changes. A key present in both takes
        /// the second dictionary's value.
        /// </summary>
        Dictionary<string, string> combine(Dictionary<string, string> first, Dictionary<string, string> second)
        {
            var combined = new Dictionary<string, string>(first);
            foreach (var keyvalue in second)
            {
                combined[keyvalue.Key] = keyvalue.Value;
            }
            return combined;
        }

        /// <summary>
        /// Each resource must be a JSON object whose values are strings. If a resource is missing,
        /// GetManifestResourceStream returns null and the StreamReader constructor throws, so all
        /// four must be embedded.
        /// </summary>
        Dictionary<string, string> loadSettings(Assembly assembly, string file)
        {
            var settings = new Dictionary<string, string>();
            using (var stream = new StreamReader(assembly.GetManifestResourceStream(file)))
                settings = JsonConvert.DeserializeObject<Dictionary<string, string>>(stream.ReadToEnd());

            return settings;
        }

        /// <summary>
        /// Any load failure is swallowed and turned into null, which lets the caller fall back to
        /// the Android assembly.
        /// </summary>
        Assembly GetiOSAssembly()
        {
            try
            {
                var iOS = new AssemblyName("CustomerMobile.iOS");
                return Assembly.Load(iOS);
            }
            catch (Exception)
            {
                return null;
            }
        }

        Assembly GetAndroidAssembly()
        {
            try
            {
                var android = new AssemblyName("CustomerMobile.Droid");
                return Assembly.Load(android);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
