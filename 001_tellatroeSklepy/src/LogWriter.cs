using System;
using System.IO;

namespace tellatro.e_Sklepy
{
    /// <summary>
    /// Appends to e-sklepy.log in the given folder and empties the file once it reaches 50 MB
    /// (52428800 bytes).
    /// </summary>
    public sealed class LogWriter : IDisposable
    {
        private const int MaxFileSize = 52428800;
        private const string FileName = "e-sklepy.log";
        private readonly String path;
        private readonly StreamWriter streamWriter;

        public LogWriter(String path)
        {
            // Leading and trailing backslashes are trimmed before joining, so "C:\logs\" gives
            // "C:\logs\e-sklepy.log".
            this.path = path.Trim('\\') + @"\" + FileName;
            streamWriter = new StreamWriter(this.path, true);
        }

        public void Write(String content)
        {
            // A blank or backslash-only folder yields just "\e-sklepy.log", and writes are
            // skipped.
            if (path.Equals(@"\" + FileName))
                return;
            EnsureLogSize();
            streamWriter.WriteLine(content);
        }

        private void EnsureLogSize()
        {
            if (Math.Abs(new FileInfo(path).Length) >= MaxFileSize)
                File.WriteAllText(path, String.Empty);
        }

        public void Dispose()
        {
            streamWriter?.Dispose();
        }
    }
}
