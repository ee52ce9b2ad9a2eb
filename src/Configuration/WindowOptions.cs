using System.Windows.Forms;
using DordeNia.Configuration.ComponentModel;

namespace DordeNia.Configuration
{
    /// <summary>The main window's last bounds and state, which RecoveryOptions say how to restore.</summary>
    [Options(Hidden = true)]
    public sealed class WindowOptions : Options
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public FormWindowState State { get; set; }
    }
}
