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
            // Trailing backslashes are trimmed before joining, so "C:\logs\" gives
            // "C:\logs\e-sklepy.log" and a share "\\server\logs" keeps its leading backslashes.
            this.path = path.TrimEnd('\\') + @"\" + FileName;
            // Opened for writing at its end, not in append mode, so that a full log can be emptied
            // through this writer; nothing is opened for a blank folder.
            if (this.path.Equals(@"\" + FileName))
                return;
            streamWriter = new StreamWriter(new FileStream(this.path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read));
            streamWriter.BaseStream.Seek(0, SeekOrigin.End);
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
            {
                streamWriter.Flush();
                streamWriter.BaseStream.SetLength(0);
            }
        }

        public void Dispose()
        {
            streamWriter?.Dispose();
        }
    }
}
