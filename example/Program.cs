using System;
using System.Windows.Forms;
using EvvoLia;

/// <summary>
/// Stands in for the installer program that this dialog is made for: it opens the dialog and
/// nothing more.
/// </summary>
static class Program {
    [STAThread]
    static void Main() {
        Application.Run(new RebootForm());
    }
}
