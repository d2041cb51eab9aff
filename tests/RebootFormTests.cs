using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EvvoLia;
using Xunit;

public class RebootFormTests {
    static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

    static RebootFormTests() {
        // Process.Start("shutdown") must find the stand-in, never the system's command.
        Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
    }

    static RebootForm Open() {
        var form = new RebootForm();
        form.Show();
        Application.DoEvents();
        return form;
    }

    static T Get<T>(Form form, string name) where T : Control => (T)form.Controls[name];

    /// <summary>
    /// Only the unique name is kept; deleting the file means its later appearance shows the command
    /// ran.
    /// </summary>
    static string FreshLog() {
        string log = Path.GetTempFileName();
        File.Delete(log);
        Environment.SetEnvironmentVariable("SHUTDOWN_LOG", log);
        return log;
    }

    /// <summary>
    /// Mouse input cannot be simulated directly, so the protected handlers are called by reflection
    /// with client coordinates.
    /// </summary>
    static void Raise(Control control, string method, int x, int y) {
        var args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
    }

    /// <summary>
    /// Pumps messages for at most 5 s and returns the final check, so a timeout gives false.
    /// </summary>
    static bool WaitFor(Func<bool> done) {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 5000) {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return done();
    }

    [Fact]
    public void OpensWithTextsOfTheCulture() {
        var cultures = new[] {
            new[] { "de-DE", "Sie müssen das System neu starten, damit die Änderungen wirksam werden. Möchten Sie jetzt neu starten?", "OK", "Abbrechen", "Firmware-Update-Tool" },
            new[] { "es-MX", "Es necesario reiniciar el sistema para aplicar los cambios. ¿Desea reiniciar ahora?", "Aplicar", "Cancelar", "Herramienta de actualización de Firmware" },
            new[] { "cs-CZ", "Aby se změny projevily, musíte systém restartovat. Restartovat nyní?", "OK", "Zrušit", "Firmware Update Tool" },
            new[] { "pl-PL", "You need to restart the system for the changes to take effect. Restart now?", "OK", "Cancel", "Firmware Update Tool" },
        };
        CultureInfo before = Application.CurrentCulture;
        try {
            foreach (var c in cultures) {
                Application.CurrentCulture = new CultureInfo(c[0]);
                using (var form = Open()) {
                    // The expected order is message, OK button, Cancel button, title; pl-PL
                    // expects the English texts.
                    Assert.Equal(c.Skip(1).ToArray(), new[] {
                        Get<Label>(form, "label1").Text, Get<Button>(form, "button3").Text,
                        Get<Button>(form, "button1").Text, Get<Label>(form, "label2").Text });
                }
            }
        } finally {
            // Restored so tests that run later see the original culture.
            Application.CurrentCulture = before;
        }
    }

    [Fact]
    public void OkStartsTheRestartAndCloses() {
        string log = FreshLog();
        try {
            var form = Open();
            Get<Button>(form, "button3").PerformClick();
            // Waits for the trailing newline so a partly written line is never read.
            Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllText(log).EndsWith("\n")));
            Assert.Equal("/r /t 0\n", File.ReadAllText(log));
            Assert.True(form.IsDisposed);
        } finally {
            File.Delete(log);
        }
    }

    [Fact]
    public void OkThatCannotStartTheCommandLeavesTheDialogOpen() {
        string path = Environment.GetEnvironmentVariable("PATH");
        string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        using (var form = Open()) {
            try {
                Environment.SetEnvironmentVariable("PATH", empty);
                // With only an empty directory on PATH, shutdown cannot be found and the click
                // throws.
                Assert.Throws<Win32Exception>(() => Get<Button>(form, "button3").PerformClick());
            } finally {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(empty);
            }
            Assert.True(form.Visible);
            Assert.False(form.IsDisposed);
        }
    }

    [Fact]
    public void CancelClosesAndStartsNothing() {
        string log = FreshLog();
        var form = Open();
        Get<Button>(form, "button1").PerformClick();
        Assert.True(form.IsDisposed);
        // Absence can only be shown by waiting the full timeout; the result is ignored on purpose.
        WaitFor(() => File.Exists(log));
        Assert.False(File.Exists(log));
    }

    [Fact]
    public void TopRightButtonMinimizes() {
        using (var form = Open()) {
            Get<Button>(form, "button2").PerformClick();
            // Polled because the minimize may take effect only after later messages are processed.
            Assert.True(WaitFor(() => form.WindowState == FormWindowState.Minimized));
        }
    }

    [Fact]
    public void DraggingTheBackgroundOrALabelMovesTheWindowByTheCursorsTravel() {
        using (var form = Open()) {
            foreach (Control grip in new Control[] { form, Get<Label>(form, "label1"), Get<Label>(form, "label2") }) {
                // Let the X server catch up with the last move, as it has between real mouse events.
                WaitFor(() => form.PointToScreen(Point.Empty) == form.Location);
                Point start = form.Location;
                Raise(grip, "OnMouseDown", 30, 10);
                Raise(grip, "OnMouseMove", 35, 12);
                Raise(grip, "OnMouseUp", 35, 12);
                // The cursor moved from (30,10) to (35,12), so the window moves by (5,2).
                Assert.Equal(new Point(start.X + 5, start.Y + 2), form.Location);
                // Released: a further move no longer drags.
                Raise(grip, "OnMouseMove", 60, 40);
                Assert.Equal(new Point(start.X + 5, start.Y + 2), form.Location);
            }
        }
    }
}
