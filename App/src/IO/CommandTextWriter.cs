/*
 * Defines a TextWriter that holds a command handler delegate, a public buffer, a log builder and
 * an enabled flag, and reports UTF-16 encoding. Two small structs let strings and char arrays be
 * indexed through the same interface.
 */
namespace App.IO;

using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

public partial class CommandTextWriter : TextWriter {
    public delegate void CommandHandler(string command);

    static volatile UnicodeEncoding uniEncoding = null;

    private readonly string FormatProvider;
    private readonly CommandHandler commandHandler;
    private readonly bool doTag;
    public StringBuilder Buffer;

    private int tagHasIndent;
    private readonly StringBuilder sbLog;

    public bool IsEnabled = false;

    /// <summary>
    /// 上一次运行任务
    /// </summary>
    private static volatile Task lastRun = null;

    public override Encoding Encoding {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
            // Created on first read and kept in a static shared by all instances; the arguments
            // give little-endian output with no byte-order mark.
            if (uniEncoding == null) uniEncoding = new UnicodeEncoding(false, false);
            return uniEncoding;
        }
    }

    /// <summary>
    /// Wraps a string so code written against ICharSource can index it the same way as a char
    /// array.
    /// </summary>
    private struct StringSource : ICharSource {
        public string text;
        public char this[int index] { [MethodImpl(MethodImplOptions.NoInlining)] get => text[index]; }
    }
    private struct CharArraySource : ICharSource {
        public char[] chars;
        public char this[int index] { [MethodImpl(MethodImplOptions.NoInlining)] get => chars[index]; }
    }
}
