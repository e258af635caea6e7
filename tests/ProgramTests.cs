/*
 * Runs the launcher's Main with a class name as the first argument, then checks the exit code, the
 * files written and the console text. TempDir supplies a scratch folder and ConsoleCapture
 * collects standard output and error. Both sit in using blocks, so they are disposed even when an
 * assertion throws. All tests are in the xUnit collection named global, and xUnit runs tests in
 * one collection one after another rather than in parallel.
 */
using System.IO;
using Xunit;

namespace tests
{
    [Collection("global")]
    public class ProgramTests
    {
        /// <summary>
        /// The first argument to Main picks the class whose entry point runs. This one picks the
        /// file utility, whose second argument is an option such as -unzip.
        /// </summary>
        private const string FileUtilMain = "com.intuit.cg.fs.common.FileUtil";

        /// <summary>
        /// Returns Main's exit code unchanged. In these tests 0 means success and 1 means a missing
        /// argument or a failed run.
        /// </summary>
        private static int Run(params string[] args)
        {
            return launcher.Program.Main(args);
        }

        [Fact]
        public void UnzipArchiveNextToItself()
        {
            using (TempDir dir = new TempDir())
            using (ConsoleCapture console = new ConsoleCapture())
            {
                string zip = Zips.Make(dir.File("data.zip"), "a.txt", "alpha", "sub/b.txt", "beta");
                // A single archive is unpacked into a sibling folder named after the archive
                // without its extension, so data.zip fills data/ and keeps sub/ inside it.
                Assert.Equal(0, Run(FileUtilMain, "-unzip", zip));
                Assert.Equal("alpha", File.ReadAllText(dir.File("data/a.txt")));
                Assert.Equal("beta", File.ReadAllText(dir.File("data/sub/b.txt")));
                string output = console.Out.ToString();
                // A successful run still prints an #ERROR line about a missing discovery folder,
                // plus an empty list on a line of its own. Both are expected output here, not a
                // failure.
                Assert.Contains("#ERROR: ", output);
                Assert.Contains("Message=Discovering directory that does not exist C:/perforce/fps/trunk/fs-tools/unicorn/ty12/target", output);
                Assert.Contains("\n[]\n", output);
                Assert.Contains("Message=Unzipping: " + zip, output);
            }
        }

        [Fact]
        public void UnzipFolderOfZipsAndIntoOutdir()
        {
            using (TempDir dir = new TempDir())
            using (ConsoleCapture console = new ConsoleCapture())
            {
                Zips.Make(dir.File("in/one.zip"), "1.txt", "one");
                Zips.Make(dir.File("in/TWO.ZIP"), "2.txt", "two");
                Zips.Make(dir.File("in/nested/three.zip"), "3.txt", "three");
                dir.File("in/notes.txt", "not a zip");
                // Given a folder, each archive directly inside is unpacked, and the extension
                // match ignores case (TWO.ZIP counts). Archives in nested subfolders and non-zip
                // files are left alone.
                Assert.Equal(0, Run(FileUtilMain, "-unzip", dir.File("in")));
                Assert.Equal("one", File.ReadAllText(dir.File("in/one/1.txt")));
                Assert.Equal("two", File.ReadAllText(dir.File("in/TWO/2.txt")));
                Assert.False(Directory.Exists(dir.File("in/nested/three")));
                Assert.False(Directory.Exists(dir.File("in/notes")));
                Assert.Contains("Unzipping: " + dir.File("in/one.zip"), console.Out.ToString());

                // With a third argument the archive goes into that folder.
                Assert.Equal(0, Run(FileUtilMain, "-unzip", dir.File("in/one.zip"), dir.File("elsewhere")));
                Assert.Equal("one", File.ReadAllText(dir.File("elsewhere/1.txt")));

                // Other options do nothing; a missing argument or archive fails the program.
                Assert.Equal(0, Run(FileUtilMain, "-other", dir.File("in/one.zip")));
                Assert.Equal(1, Run(FileUtilMain));
                Assert.Equal(1, Run(FileUtilMain, "-unzip", dir.File("missing.zip"), dir.File("out")));
                // Failures are reported on standard error in the form of an uncaught Java
                // exception.
                Assert.Contains("Exception in thread \"main\" java.io.FileNotFoundException", console.Err.ToString());
            }
        }

        [Fact]
        public void SystemUtilPrintsFooToStandardError()
        {
            using (ConsoleCapture console = new ConsoleCapture())
            {
                // This class takes no arguments and only writes to standard error.
                Assert.Equal(0, Run("com.intuit.cg.fs.common.SystemUtil"));
                Assert.Contains("foo\n", console.Err.ToString());
            }
        }
    }
}
