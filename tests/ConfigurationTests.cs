/*
 * Tests the configuration layer: enum display names, a save-then-load round trip with and without
 * password encoding, the fallbacks chosen by the load and save error actions, and the option page
 * renderer's editors. Config is shared by the whole process. The tests therefore set their own
 * ConfigPath or restore what they change, and they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DordeNia.Configuration;
using DordeNia.Configuration.ComponentModel;
using DordeNia.Configuration.Forms;
using DordeNia.Core.Network;
using DordeNia.DownloadManager.Configuration;
using DordeNia.DownloadManager.Network.ObjectModel;
using Xunit;

namespace DordeNia.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own fresh folder.
        /// </summary>
        public ConfigurationTests()
        {
            // The default folder lies under ApplicationData, which Mono takes from XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
        }

        [Fact]
        public void EnumDisplayNamesAreStringTableTexts()
        {
            // GetDisplayNames pairs each display text (Key) with its underlying integer (Value) in
            // enum order, here ("The system's proxy", 0) and ("Custom proxy", 1).
            Assert.Equal(new[] { "The system's proxy", "Custom proxy" }, EnumExtension.GetDisplayNames(typeof(ProxyType)).Select(p => p.Key));
            Assert.Equal(new[] { 0, 1 }, EnumExtension.GetDisplayNames(typeof(ProxyType)).Select(p => p.Value));
            Assert.Equal("Only maximized", WindowStateSaveOption.OnlyMaximized.ToDisplayString());
            Assert.Equal("7", IntRange.N7.ToDisplayString());
        }

        [Fact]
        public void SavedValuesComeBackAtLoad()
        {
            // A new empty folder keeps this test's Config.xml apart from every other file.
            Config.ConfigPath = NewFolder();
            // These values are set once, before the loop, so the second pass checks that they
            // survive two saves and two loads.
            Config.Query<ListFirstOptions>().Names.Add("name");
            Config.Query<ListFirstOptions>().Count = 3;
            // The values are set again in each pass because Load replaces the option objects.
            foreach (bool encoded in new[] { true, false })
            {
                Config.Query<RecoveryOptions>().UsePasswordEncryption = encoded;
                Config.Query<ProxyOptions>().Credentials = new Credentials("domain", "user", "pässword");
                Config.Query<NotificationOptions>().AddBackColor = Color.Gold;
                Config.Query<NotificationOptions>().DisplayTime = NotificationDisplayTime.Sec10;
                Config.Query<NotificationOptions>().UseFadeIn = false;
                // Clear comes before Add so the list holds exactly one entry in each pass, even
                // after the previous load restored it.
                Config.Query<AdapterManagerOptions>().DisabledAdapters.Clear();
                Config.Query<AdapterManagerOptions>().DisabledAdapters.Add("disabled.adapter");
                NotificationOptions saved = Config.Query<NotificationOptions>();
                Config.Save();

                string xml = File.ReadAllText(Path.Combine(Config.ConfigPath, "Config.xml"));
                // When encoded, the expected attribute is the Base64 of the UTF-8 bytes; otherwise
                // it is the plain text. The ä makes sure the encoding is UTF-8 and not ASCII.
                Assert.Contains("Password=\"" + (encoded ? Convert.ToBase64String(Encoding.UTF8.GetBytes("pässword")) : "pässword") + "\"", xml);

                Config.Load();

                NotificationOptions loaded = Config.Query<NotificationOptions>();
                // NotSame shows that Load creates new option instances instead of updating the old
                // ones.
                Assert.NotSame(saved, loaded);
                Assert.Equal(Color.Gold, loaded.AddBackColor);
                Assert.Equal(NotificationDisplayTime.Sec10, loaded.DisplayTime);
                Assert.False(loaded.UseFadeIn);
                Assert.Equal("pässword", Config.Query<ProxyOptions>().Credentials.Password);
                Assert.Equal("user", Config.Query<ProxyOptions>().Credentials.UserName);
                Assert.Equal(new[] { "disabled.adapter" }, Config.Query<AdapterManagerOptions>().DisabledAdapters);
                Assert.Equal(encoded, Config.Query<RecoveryOptions>().UsePasswordEncryption);
                Assert.Equal(new[] { "name" }, Config.Query<ListFirstOptions>().Names);
                Assert.Equal(3, Config.Query<ListFirstOptions>().Count);
            }
        }

        [Fact]
        public void LoadAndSaveErrorsFollowTheirActions()
        {
            // Writes Sec4 to the default location first, so that file can serve as the fallback
            // later.
            string defaultFile = Path.Combine(Config.DefaultPath, "Config.xml");
            Config.ConfigPath = Config.DefaultPath;
            Config.Query<NotificationOptions>().DisplayTime = NotificationDisplayTime.Sec4;
            Config.Save();
            Config.ConfigPath = NewFolder();
            // This truncated XML makes the following loads fail.
            File.WriteAllText(Path.Combine(Config.ConfigPath, "Config.xml"), "<Configuration><Options Id=");
            Config.Query<NotificationOptions>().DisplayTime = NotificationDisplayTime.Sec7;
            NotificationOptions before = Config.Query<NotificationOptions>();

            Config.OnLoadErrorAction = OnLoadErrorAction.LoadDefaultConfig;
            Config.Load();
            // Under LoadDefaultConfig the test expects the instance queried before the failed load
            // to remain in place.
            Assert.Same(before, Config.Query<NotificationOptions>());

            Config.OnLoadErrorAction = OnLoadErrorAction.TryLoadFromDefault;
            Config.Load();
            // TryLoadFromDefault reads the file written at the start, so the Sec4 value comes
            // back.
            Assert.Equal(NotificationDisplayTime.Sec4, Config.Query<NotificationOptions>().DisplayTime);

            string file = Path.Combine(NewFolder(), "file");
            File.WriteAllText(file, string.Empty);
            // A folder cannot be created beneath an existing file, so saving to this path fails.
            Config.ConfigPath = Path.Combine(file, "folder");
            // The default file is deleted so that its reappearance can only come from the save
            // fallback.
            File.Delete(defaultFile);
            Config.OnSaveErrorAction = OnSaveErrorAction.None;
            Config.Save();
            Assert.False(File.Exists(defaultFile));

            Config.OnSaveErrorAction = OnSaveErrorAction.SaveDefaultLocation;
            Config.Save();
            Assert.True(File.Exists(defaultFile));
        }

        [Fact]
        public void ProxyAddressFollowsTheTypeAndChangesAreApplied()
        {
            ProxyOptions options = new ProxyOptions();
            OptionPageRenderer renderer = new OptionPageRenderer();
            // The page is rendered with "Credentials" as the second argument, and the test expects
            // exactly three editors, two of them for Type and ProxyAddress.
            Control page = renderer.RenderOptions(options, "Credentials");
            IEditor[] editors = page.Controls.OfType<IEditor>().ToArray();
            IEditor type = editors.Single(e => e.RelatedProperty.Name == "Type");
            IEditor address = editors.Single(e => e.RelatedProperty.Name == "ProxyAddress");

            Assert.Equal(3, editors.Length);
            // The address editor is enabled only while the type editor holds Custom. It follows
            // each change at once, before ApplyChanges.
            Assert.False(((Control)address).Enabled);
            type.Value = ProxyType.Custom;
            Assert.True(((Control)address).Enabled);
            address.Value = "proxy.test";
            // Edits reach the options object only through ApplyChanges, which the test expects to
            // return true.
            Assert.True(renderer.ApplyChanges());
            Assert.Equal(ProxyType.Custom, options.Type);
            Assert.Equal("proxy.test", options.ProxyAddress);

            type.Value = ProxyType.Default;
            Assert.False(((Control)address).Enabled);
        }

        internal static string NewFolder()
        {
            // A GUID-named folder under the temp path; CreateDirectory returns it, so its full
            // path comes back in one call.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// A test-only options class that holds a collection and a plain integer for the round-trip
        /// test.
        /// </summary>
        [Options(Hidden = true)]
        public sealed class ListFirstOptions : Options
        {
            [SaveRule(Rule = SaveRule.Collection, ChildType = typeof(string))]
            public List<string> Names { get; } = new List<string>();

            public int Count { get; set; }
        }
    }
}
