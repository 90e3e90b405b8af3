/*
 * Holds one menu macro for a drag operation across the whole process. GetDraghelper creates the
 * single shared instance on first use, and DragMenuMacro keeps only the last value assigned,
 * replacing any earlier one.
 */
using SollaTro;
using ZwRibbonBase;
using EvnoTec.Controls.ZwRibbon;
using System.Windows.Controls;

namespace SollaTro
{
    public class CmdDraghelper
    {
        protected static CmdDraghelper gCmdDraghelper;

        public static CmdDraghelper GetDraghelper()
        {
            if (CmdDraghelper.gCmdDraghelper == null)
                CmdDraghelper.gCmdDraghelper = new CmdDraghelper();

            return CmdDraghelper.gCmdDraghelper;
        }

        protected ZcUd.MenuMacro mMenuMacro; 
        public ZcUd.MenuMacro DragMenuMacro
        {
            set
            {
                mMenuMacro = value;
            }
            get
            {
                return mMenuMacro;
            }
        }
    }

}
