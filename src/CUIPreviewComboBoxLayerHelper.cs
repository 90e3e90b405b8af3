using SollaTro;
using ZwRibbonBase;
using EvnoTec.Controls.ZwRibbon;
using System.Windows.Controls;

namespace SollaTro
{
}
