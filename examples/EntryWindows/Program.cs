// Shows one entry window of the desktop client, with its crash handler installed:
// `mono EntryWindows.exe DateEntryForm` or `mono EntryWindows.exe RecordEntryForm`.
using System.Windows.Forms;

namespace EntryWindows
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            CrashHandling.CrashHandler.Install();
            Form window = args.FirstOrDefault() switch
            {
                nameof(Forms.DateEntry.DateEntryForm) => new Forms.DateEntry.DateEntryForm(),
                nameof(Forms.RecordEntry.RecordEntryForm) => new Forms.RecordEntry.RecordEntryForm(),
                _ => null,
            };
            if (window == null)
            {
                Console.Error.WriteLine("usage: EntryWindows.exe DateEntryForm|RecordEntryForm");
                return 1;
            }
            Application.Run(window);
            return 0;
        }
    }
}
