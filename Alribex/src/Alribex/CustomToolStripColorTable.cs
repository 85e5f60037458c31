using System.Drawing;
using System.Windows.Forms;

namespace Alribex
{
    /// <summary>
    /// The tray menu's background, image margin included, in the items' own colour.
    /// </summary>
    class CustomToolStripColorTable : ProfessionalColorTable
    {
        public override Color ToolStripDropDownBackground => SystemColors.Control;

        public override Color ImageMarginGradientBegin => SystemColors.Control;

        public override Color ImageMarginGradientMiddle => SystemColors.Control;

        public override Color ImageMarginGradientEnd => SystemColors.Control;
    }
}
