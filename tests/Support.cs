/*
 * Provides test helpers: a collection that runs process-wide-state tests serially, a temporary
 * folder removed with its contents on disposal, and a console capture that redirects output into
 * string writers until disposed.
 */
using System;
using System.IO;
using Xunit;

namespace tests
{
    /// <summary>Tests that touch process-wide state (loggers, system properties, console) run one at a time.</summary>
    [CollectionDefinition("global", DisableParallelization = true)]
    public class GlobalState
    {
    }

    /// <summary>A temporary folder that is deleted after the test.</summary>
    public sealed class TempDir : IDisposable
    {
        /// <summary>
        /// A fresh GUID in "N" form gives each instance its own folder name.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fs-common-" + Guid.NewGuid().ToString("N"));

        public TempDir()
        {
            Directory.CreateDirectory(Path);
        }

        public string File(string name, string text = null)
        {
            string path = System.IO.Path.Combine(Path, name);
            // Creates subfolders named in name, e.g. "a/b.txt" makes "a"; with text null nothing
            // is written and only the path returns.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            if (text != null)
            {
                System.IO.File.WriteAllText(path, text);
            }
            return path;
        }

        public void Dispose()
        {
            try
            {
                // An IOException while deleting is swallowed so cleanup cannot fail the test.
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>Captures what the console (and so java.lang.System.out/err) prints during a test.</summary>
    public sealed class ConsoleCapture : IDisposable
    {
        /// <summary>
        /// Writers current at construction are kept so Dispose can restore them.
        /// </summary>
        private readonly TextWriter oldOut = System.Console.Out;
        private readonly TextWriter oldErr = System.Console.Error;
        public readonly StringWriter Out = new StringWriter();
        public readonly StringWriter Err = new StringWriter();

        public ConsoleCapture()
        {
            System.Console.SetOut(Out);
            System.Console.SetError(Err);
        }

        public void Dispose()
        {
            System.Console.SetOut(oldOut);
            System.Console.SetError(oldErr);
        }
    }
}
