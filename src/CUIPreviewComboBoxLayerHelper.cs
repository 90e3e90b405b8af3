using SollaTro;
using SollaTro.Command;
using ZwRibbonBase;
using EvnoTec.Controls.ZwRibbon;
using System.Windows.Controls;

namespace SollaTro
{
}
