/*
 * Shows a settings dialog whose tree groups every registration that is not hidden under its
 * translated category. A registration's option page is rendered the first time its node is
 * selected, and the control and its renderer are cached for the life of the dialog. OK applies
 * every renderer created so far, saves the configuration and closes the dialog with OK. Pages that
 * were never opened have no renderer, so they are not applied. Cancel closes through the button's
 * own DialogResult.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DordeNia.Configuration;
using DordeNia.Configuration.ComponentModel;
using DordeNia.Configuration.Forms;
using DordeNia.Startup.Resources;

namespace DordeNia.Workspace.Forms
{
    /// <summary>Lists the options classes that are not hidden and shows the page of the chosen one.</summary>
    public sealed class OptionsDialog : Form
    {
        /// <summary>
        /// HideSelection is false so the chosen node stays highlighted while focus is on the option
        /// page.
        /// </summary>
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 200, HideSelection = false };
        private readonly Panel page = new Panel { Dock = DockStyle.Fill };
        /// <summary>
        /// Maps each registration to its rendered control, so returning to a node shows the same
        /// control with its unsaved edits.
        /// </summary>
        private readonly Dictionary<RegistrationInfo, Control> pages = new Dictionary<RegistrationInfo, Control>();
        /// <summary>
        /// Holds each renderer once, in the order its page was first shown; Apply walks this list.
        /// </summary>
        private readonly List<OptionPageRenderer> renderers = new List<OptionPageRenderer>();

        public OptionsDialog()
        {
            this.Text = StringTable.GetString("Options.Title");
            this.Size = new Size(700, 480);
            this.StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            Button cancel = new Button { Text = StringTable.GetString("Options.Cancel"), DialogResult = DialogResult.Cancel };
            // The OK button has no DialogResult of its own. Apply sets the form's result only
            // after saving, and that closes the modal dialog.
            Button ok = new Button { Text = StringTable.GetString("Options.Ok") };
            ok.Click += delegate { this.Apply(); };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.Add(this.page);
            this.Controls.Add(this.tree);
            // Docking runs from the last-added control to the first. The buttons therefore span
            // the bottom, the tree takes the left of what remains, and the page panel fills the
            // rest.
            this.Controls.Add(buttons);

            foreach (RegistrationInfo info in Config.Registrations.Where(r => !r.Hidden))
            {
                string category = StringTable.GetString(info.Category);
                // The Nodes indexer returns null when no node has that key, so the first
                // registration of a category creates the parent and later ones with the same
                // translated category reuse it.
                TreeNode parent = this.tree.Nodes[category] ?? this.tree.Nodes.Add(category, category);
                parent.Nodes.Add(new TreeNode(StringTable.GetString(info.ShortName)) { Tag = info });
            }

            this.tree.ExpandAll();
            // Category nodes carry no Tag, so selecting one yields null and ShowPage returns at
            // once.
            this.tree.AfterSelect += (sender, e) => this.ShowPage(e.Node.Tag as RegistrationInfo);
        }

        internal void ShowPage(RegistrationInfo info)
        {
            if (info == null)
                return;

            Control control;
            if (!this.pages.TryGetValue(info, out control))
            {
                OptionPageRenderer renderer = new OptionPageRenderer { AllowDefault = true };
                control = renderer.RenderOptions(info.Instance);
                this.pages.Add(info, control);
                this.renderers.Add(renderer);
            }

            // Clear detaches the previous page without disposing it, so its cached control can be
            // shown again later.
            this.page.Controls.Clear();
            this.page.Controls.Add(control);
        }

        /// <summary>Writes every page shown into its options and saves the settings.</summary>
        internal void Apply()
        {
            foreach (OptionPageRenderer renderer in this.renderers)
                renderer.ApplyChanges();

            Config.Save();
            this.DialogResult = DialogResult.OK;
        }
    }
}
