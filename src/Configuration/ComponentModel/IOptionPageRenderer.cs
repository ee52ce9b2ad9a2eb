/*
 * Contract for building a Windows Forms control from an Options object and a list of strings, then
 * applying edits back.
 */
using System.Windows.Forms;

namespace DordeNia.Configuration.ComponentModel
{
    public interface IOptionPageRenderer
    {
        Control RenderOptions(Options optionClass, params string[] filter);

        bool ApplyChanges();

        bool SkipHeader { get; set; }

        bool AllowDefault { get; set; }
    }
}
