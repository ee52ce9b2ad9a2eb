/*
 * Keeps one live instance per options class and writes them all as one XML document. Load and Save
 * try ConfigPath first. On failure they follow OnLoadErrorAction or OnSaveErrorAction: they either
 * fall back to the default folder or ask for a new folder and retry. The static constructor runs
 * before any other member and restores the saved folder and actions. Every access to the
 * registration list takes a lock on the list itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration
{
    /// <summary>
    /// Holds one instance of each registered options class and loads and saves them all in one XML
    /// file in ConfigPath. The folder and the error actions are kept in a small file of the default
    /// folder, so a moved config is found at the next start.
    /// </summary>
    public static class Config
    {
        private const string FILE_NAME = "Config.xml";
        private const string LOCATION_FILE_NAME = "Location.txt";

        private static readonly List<RegistrationInfo> registrations = new List<RegistrationInfo>();

        /// <summary>
        /// Defaults are set first, so without a location file ConfigPath is the default folder. The
        /// encoding is UTF-8 (code page 65001) either way. When the file exists, its lines are
        /// folder, load action number and save action number, the order SaveTo writes them.
        /// </summary>
        static Config()
        {
            ConfigPath = DefaultPath;
            ConfigEncoding = Encoding.UTF8.CodePage;
            string location = Path.Combine(DefaultPath, LOCATION_FILE_NAME);
            if (File.Exists(location))
            {
                string[] lines = File.ReadAllLines(location);
                ConfigPath = lines[0];
                OnLoadErrorAction = (OnLoadErrorAction)int.Parse(lines[1]);
                OnSaveErrorAction = (OnSaveErrorAction)int.Parse(lines[2]);
            }
        }

        public static string ConfigPath { get; set; }

        public static int ConfigEncoding { get; set; }

        public static OnLoadErrorAction OnLoadErrorAction { get; set; }

        public static OnSaveErrorAction OnSaveErrorAction { get; set; }

        public static IEnumerable<RegistrationInfo> Registrations
        {
            // Returns a copy taken under the lock, so callers can enumerate it while other threads
            // register classes.
            get { lock (registrations) return registrations.ToArray(); }
        }

        internal static string DefaultPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DordeNia", "DownloadManager"); }
        }

        public static void Register<T>() where T : Options, new()
        {
            lock (registrations)
            {
                // Each type registers once, so a second Register or Query of the same class
                // returns here and keeps the current Instance.
                if (registrations.Any(r => r.Instance is T))
                    return;

                // A class without [Options] still registers, with null names and Hidden false.
                OptionsAttribute attr = (OptionsAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(OptionsAttribute)) ?? new OptionsAttribute();
                registrations.Add(new RegistrationInfo
                {
                    Id = typeof(T).GUID,
                    Category = attr.Category,
                    ShortName = attr.ShortName,
                    LogName = attr.LongName,
                    Hidden = attr.Hidden,
                    Instance = new T()
                });
            }
        }

        /// <summary>
        /// Registers the class on first use, then returns the object the registration holds now.
        /// Load replaces that object, so a reference taken before Load keeps the old values.
        /// </summary>
        public static T Query<T>() where T : Options, new()
        {
            Register<T>();
            lock (registrations)
                return (T)registrations.First(r => r.Instance is T).Instance;
        }

        public static void Load()
        {
            try
            {
                LoadFrom(ConfigPath);
            }
            catch (Exception)
            {
                // A failure in the default folder as well is swallowed and the current objects
                // stay. With neither action set, a failed load changes nothing.
                if (OnLoadErrorAction == OnLoadErrorAction.TryLoadFromDefault)
                {
                    try
                    {
                        LoadFrom(DefaultPath);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (OnLoadErrorAction == OnLoadErrorAction.ShowChangePathDialog && ChangePath())
                {
                    // Retries with the chosen folder. Each failure asks again until a load
                    // succeeds or the dialog is cancelled.
                    Load();
                }
            }
        }

        public static void Save()
        {
            try
            {
                SaveTo(ConfigPath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Only file-system errors reach this branch. The fallback leaves ConfigPath
                // unchanged.
                if (OnSaveErrorAction == OnSaveErrorAction.SaveDefaultLocation)
                {
                    SaveTo(DefaultPath);
                }
                else if (OnSaveErrorAction == OnSaveErrorAction.ShowChangePathDialog && ChangePath())
                {
                    // Retries in the newly chosen folder. Cancelling the dialog ends the chain
                    // without saving.
                    Save();
                }
            }
        }

        /// <summary>Reads every registered object anew; nothing changes unless the whole file reads.</summary>
        private static void LoadFrom(string folder)
        {
            // A missing file is not an error: Load returns normally and every object keeps its
            // values.
            string file = Path.Combine(folder, FILE_NAME);
            if (!File.Exists(file))
                return;

            OptionsSerializer serializer = new OptionsSerializer();
            Dictionary<RegistrationInfo, Options> loaded = new Dictionary<RegistrationInfo, Options>();
            foreach (RegistrationInfo info in Registrations)
            {
                // A fresh object of the registered runtime type, so a property the file lacks
                // takes the constructor default rather than the current value.
                Options options = (Options)Activator.CreateInstance(info.Instance.GetType());
                // The file is opened again for each class, so every read starts from the top of
                // the document.
                using (XmlReader reader = XmlReader.Create(file))
                    serializer.Read(options, reader);

                // The encryption flag carries over to the classes read after RecoveryOptions, so
                // registration order decides which reads use it.
                RecoveryOptions recovery = options as RecoveryOptions;
                if (recovery != null)
                    serializer.UsePasswordEncryption = recovery.UsePasswordEncryption;

                loaded.Add(info, options);
            }

            foreach (KeyValuePair<RegistrationInfo, Options> pair in loaded)
                pair.Key.Instance = pair.Value;
        }

        private static void SaveTo(string folder)
        {
            // Creates the folder if needed; an existing folder is no error.
            Directory.CreateDirectory(folder);
            // ConfigEncoding is a code page number, for example 65001 for UTF-8.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = Encoding.GetEncoding(ConfigEncoding), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(folder, FILE_NAME), settings))
            {
                // One root element wraps the output of every registration, in registration order.
                writer.WriteStartElement("Configuration");
                OptionsSerializer serializer = new OptionsSerializer();
                foreach (RegistrationInfo info in Registrations)
                    serializer.Write(info.Instance, writer);

                writer.WriteEndElement();
            }

            // Reached only after the config file was written and closed without error. The static
            // constructor reads these three lines back at the next start.
            Directory.CreateDirectory(DefaultPath);
            File.WriteAllLines(Path.Combine(DefaultPath, LOCATION_FILE_NAME),
                new[] { ConfigPath, ((int)OnLoadErrorAction).ToString(), ((int)OnSaveErrorAction).ToString() });
        }

        /// <summary>
        /// Returns false on cancel, which stops Load and Save from retrying.
        /// </summary>
        private static bool ChangePath()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;

                ConfigPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
