// Checks the screens and the crash handler under Mono's WinForms on an X display (Xvfb): each entry form opens
// with its controls and closes, and the crash handler reports an unhandled exception. Prints one line per check
// and the closing line "N passed, M failed"; exits 1 when a check failed.
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace FormsCheck
{
    internal static class Program
    {
        private const string CrashMode = "crash";
        private const string LogMode = "log";
        private const string ReportLine = "REPORT\t";

        // An exception in a form's own code while it handles a message goes to Application.ThreadException.
        private static Exception formFault;

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == CrashMode)
                return Crash(args[1], args.Length > 2 && args[2] == LogMode);

            Application.ThreadException += (s, e) => formFault = formFault ?? e.Exception;
            int passed = 0, failed = 0;
            foreach (var (name, check) in new (string, Func<string>)[]
            {
                ("DateEntryForm opens with its controls and closes", () => OpenAndClose(typeof(Forms.DateEntry.DateEntryForm), "DbcCheckBox×2 DbcTextBox×1 Label×4 VCLibDateBox×1")),
                ("RecordEntryForm opens with its controls and closes", () => OpenAndClose(typeof(Forms.RecordEntry.RecordEntryForm), "DbcTextBox×5 Label×7")),
                ("UnhandledExceptionHandler reports an unhandled exception", () => CrashIsReported(false)),
                ("UnhandledExceptionHandler installed with its log writes unhandle.log and shows the general box", () => CrashIsReported(true)),
            })
            {
                string fault;
                try { fault = check(); }
                catch (Exception ex) { fault = ex.ToString(); }
                if (fault == null) { passed++; Console.WriteLine("PASS " + name); }
                else { failed++; Console.WriteLine("FAIL " + name + ": " + fault); }
            }
            Console.WriteLine($"{passed} passed, {failed} failed");
            return failed == 0 ? 0 : 1;
        }

        // Opens the form as the client does (a window on the display), lets it handle its messages, compares the
        // controls it holds (each kind×count, in order of kind) with those it declares, closes it.
        private static string OpenAndClose(Type formType, string controls)
        {
            formFault = null;
            var form = (Form)Activator.CreateInstance(formType);
            form.Show();
            Application.DoEvents();
            if (formFault != null)
                return formFault.ToString();
            if (!form.Visible || !form.IsHandleCreated)
                return "the window did not open";
            string shown = string.Join(" ", form.Controls.Cast<Control>().GroupBy(c => c.GetType().Name).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => g.Key + "×" + g.Count()));
            if (shown != controls)
                return "the window shows " + (shown == "" ? "no controls" : shown);
            form.Close();
            Application.DoEvents();
            if (formFault != null)
                return formFault.ToString();
            return form.IsDisposed ? null : "the window did not close";
        }

        // Runs this program again in crash mode: an exception it does not catch ends it, and the crash handler's
        // report (a message box) is read off the screen and written to its output. With the log, the details go to
        // unhandle.log beside the program and the box shows the general message.
        private static string CrashIsReported(bool logToFile)
        {
            string message = "FormsCheck crash " + Guid.NewGuid();
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "unhandle.log");
            File.Delete(log);
            var start = new ProcessStartInfo("mono", $"\"{Assembly.GetExecutingAssembly().Location}\" {CrashMode} \"{message}\"" + (logToFile ? " " + LogMode : ""))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var child = Process.Start(start))
            {
                var error = child.StandardError.ReadToEndAsync();
                string output = child.StandardOutput.ReadToEnd();
                if (!child.WaitForExit(60000))
                {
                    child.Kill();
                    return "the crashed program did not end";
                }
                string report = output.Split('\n').FirstOrDefault(l => l.StartsWith(ReportLine));
                if (report == null)
                    return "no report was shown; output: " + output + error.Result;
                string[] parts = report.TrimEnd('\r').Split('\t');
                string shown = logToFile ? "Уважаемый пользователь" : message;
                if (parts[1] != "Критическая ошибка" || !parts[2].Contains(shown) || !logToFile && !parts[2].Contains(nameof(InvalidOperationException)))
                    return "unexpected report: " + report;
                string logged = File.Exists(log) ? File.ReadAllText(log) : null;
                if (logToFile ? logged == null || !logged.Contains(message) || !logged.Contains("IsTerminating") : logged != null)
                    return "unexpected unhandle.log: " + (logged ?? "none");
                return child.ExitCode != 0 ? null : "the crashed program exited with 0";
            }
        }

        // Crash mode: the crash handler is installed as a client's start does (examples/EntryWindows), then an
        // exception goes unhandled. A timer of this thread finds the handler's message box, writes its caption and
        // text (Mono keeps the text in the box's msgbox_text) and presses OK.
        private static int Crash(string message, bool logToFile)
        {
            CrashHandling.CrashHandler.Install(logToFile);

            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm");
                if (box == null)
                    return;
                timer.Stop();
                var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string;
                Console.WriteLine(ReportLine + box.Text + "\t" + (text ?? "").Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' '));
                Console.Out.Flush();
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();
            throw new InvalidOperationException(message);
        }
    }
}
