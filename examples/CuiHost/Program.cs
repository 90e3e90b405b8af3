using System;
using System.IO;
using System.Windows.Forms;
using SollaTro;
using ZcUd;

namespace CuiHost
{
    /// <summary>
    /// The host's part: loads the customization file named on the command line (or a new default
    /// one) into the Manager, runs the CUI command and pumps messages until the editor closes.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string file = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "custom.cuix");
            if (args.Length == 0 && !File.Exists(file))
            {
                Database db = new Database(null);
                db.buildDefaultData();
                db.write(file);
            }
            if (!Manager.GetManager().LoadCuix(file))
            {
                Console.Error.WriteLine("Cannot load " + file);
                return 1;
            }

            new CuiLauncher().excuteCuiCommand(IntPtr.Zero, 0);

            bool shown = false;
            Application.Idle += (sender, e) =>
            {
                if (Application.OpenForms.Count > 0)
                    shown = true;
                else if (shown)
                    Application.ExitThread();
            };
            Application.Run();
            return 0;
        }
    }
}
