/*
 * The main window builds a Tools menu with an options entry and an exit entry, then places itself
 * from the stored recovery and window options before it is first shown. When it closes it writes
 * its normal-size bounds and its window state back into the window options. The download page is
 * created the first time any page is requested and is kept for the form's lifetime. After the
 * options dialog closes with OK, that page re-reads its display options.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DordeNia.Configuration;
using DordeNia.DownloadManager.Presentation;
using DordeNia.Startup.Resources;
using DordeNia.Workspace.ComponentModel;

namespace DordeNia.Workspace.Forms
{
    public sealed class MainForm : Form
    {
        /// <summary>
        /// Stays null until the first ChangeCurrentPage call, and ShowOptions checks for that
        /// before it refreshes the page.
        /// </summary>
        private DownloadPage downloadPage;

        public MainForm()
        {
            this.Text = StringTable.GetString("MainForm.Title");
            this.Size = new Size(800, 500);
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem tools = new ToolStripMenuItem(StringTable.GetString("MainForm.Tools"));
            tools.DropDownItems.Add(StringTable.GetString("MainForm.Options"), null, this.ShowOptions);
            tools.DropDownItems.Add(StringTable.GetString("MainForm.Exit"), null, delegate { this.Close(); });
            menu.Items.Add(tools);
            this.Controls.Add(menu);
            this.MainMenuStrip = menu;
            // Runs in the constructor because StartPosition only takes effect when the form is
            // first shown.
            this.RestorePlace();
        }

        public Control CurrentPage { get; private set; }

        public void ChangeCurrentPage(Page page)
        {
            if (this.downloadPage == null)
            {
                this.downloadPage = new DownloadPage { Dock = DockStyle.Fill };
                this.Controls.Add(this.downloadPage);
                // The page is added last, which puts it at the back of the z-order, so it would be
                // docked first and lie under the menu; moving it to the front makes the fill dock
                // take only the space left below the menu.
                this.downloadPage.BringToFront();
            }

            // Set on every call, even when the page already exists, so callers can always reach
            // the page through CurrentPage.
            this.CurrentPage = this.downloadPage;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            WindowOptions window = Config.Query<WindowOptions>();
            // When the window is maximized or minimized, RestoreBounds holds its normal-size
            // rectangle, so the stored values never become the screen size or the minimized
            // placeholder.
            Rectangle bounds = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
            window.Left = bounds.Left;
            window.Top = bounds.Top;
            window.Width = bounds.Width;
            window.Height = bounds.Height;
            // Every state is stored, minimized included; RestorePlace decides at the next start
            // which of them to apply.
            window.State = this.WindowState;
            base.OnFormClosing(e);
        }

        /// <summary>Places the window as RecoveryOptions say.</summary>
        private void RestorePlace()
        {
            RecoveryOptions recovery = Config.Query<RecoveryOptions>();
            WindowOptions window = Config.Query<WindowOptions>();
            // A width of zero means no usable bounds were stored. For example, with Save chosen
            // and Width 0, neither branch matches and the window falls back to the default
            // location instead of opening at zero size.
            if (recovery.WindowPositionSave == WindowPositionSaveOption.Save && window.Width > 0)
            {
                // Without Manual, the start position would override the location given in Bounds.
                this.StartPosition = FormStartPosition.Manual;
                this.Bounds = new Rectangle(window.Left, window.Top, window.Width, window.Height);
            }
            else if (recovery.WindowPositionSave == WindowPositionSaveOption.AlwaysCentered)
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }

            WindowStateSaveOption state = recovery.WindowStateSave;
            // Always restores any stored state, and the other two options restore only their own
            // state. For example, OnlyMinimized with a stored Maximized state leaves the window
            // Normal.
            if (state == WindowStateSaveOption.Always
                || (state == WindowStateSaveOption.OnlyMaximized && window.State == FormWindowState.Maximized)
                || (state == WindowStateSaveOption.OnlyMinimized && window.State == FormWindowState.Minimized))
                this.WindowState = window.State;
        }

        private void ShowOptions(object sender, EventArgs e)
        {
            using (OptionsDialog dialog = new OptionsDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && this.downloadPage != null)
                    this.downloadPage.ApplyDisplayOptions();
            }
        }
    }
}
