/*
 * Hidden options listing the keys of switched-off adapters. The list exists from construction and
 * is saved as a collection of strings.
 */
using System.Collections.Generic;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.DownloadManager.Configuration
{
    [Options(Hidden = true)]
    public sealed class AdapterManagerOptions : Options
    {
        public AdapterManagerOptions()
        {
            // The private setter means callers change this list in place rather than replace it.
            this.DisabledAdapters = new List<string>();
        }

        /// <summary>Keys of the adapters that are turned off.</summary>
        [SaveRule(Rule = SaveRule.Collection, ChildType = typeof(string))]
        public List<string> DisabledAdapters { get; private set; }
    }
}
