/*
 * Checks that Windows DLL calls made through NativeMethods and Util reach libwin32stub.so and the
 * pdfviewer program. Each test gets its own temporary folder, which is set as HOME and as the
 * parent of XDG_DATA_HOME, so recycled items land in Dir/data/Trash/files. Dispose clears the
 * variables it set and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Library;
using Xunit;

// Windows の DLL 呼び出しが stubs/ の代役（libwin32stub.so、pdfviewer）に届くこと。
[Collection("Forms")]
public class NativeTests : IDisposable {
    /// <summary>
    /// An eight-hex-digit suffix from a new Guid gives every test instance its own folder.
    /// </summary>
    readonly string Dir = Path.Combine(Path.GetTempPath(), "nat" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly string Trash;

    public NativeTests() {
        Directory.CreateDirectory(Dir);
        Environment.SetEnvironmentVariable("HOME", Dir);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dir, "data"));
        // This follows the freedesktop trash layout, where recycled items go to Trash/files under
        // XDG_DATA_HOME.
        Trash = Path.Combine(Dir, "data", "Trash", "files");
    }
    public void Dispose() {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        Environment.SetEnvironmentVariable("FINDFILE_PDFVIEWER_LOG", null);
        Directory.Delete(Dir, true);
    }

    [Fact]
    public void ProcessIdComesFromTheStandIn() {
        Assert.Equal(Process.GetCurrentProcess().Id, (int)NativeMethods.GetCurrentProcessId());
    }

    [Fact]
    public void DeleteFileRecyclesOrDeletes() {
        string a = Path.Combine(Dir, "a.ini"), b = Path.Combine(Dir, "b");
        File.WriteAllText(a, "x");
        Directory.CreateDirectory(b);
        File.WriteAllText(Path.Combine(b, "c.txt"), "y");

        // With the third argument true, the item is recycled, so its content shows up in the
        // trash. With false, the folder is removed without going to the trash.
        Assert.True(Util.DeleteFile(a, null, true, null));
        Assert.False(File.Exists(a));
        Assert.Equal("x", File.ReadAllText(Path.Combine(Trash, "a.ini")));

        Assert.True(Util.DeleteFile(b, null, false, null));
        Assert.False(Directory.Exists(b));
        Assert.False(Directory.Exists(Path.Combine(Trash, "b")));

        // Deleting a path that no longer exists returns false.
        Assert.False(Util.DeleteFile(a, null, true, null));     // もう無い
    }

    [Fact]
    public void PdfIsAssociatedWithTheViewerThatFindsTheDestination() {
        // An extension with no association returns an empty string.
        Assert.Equal("", Util.AssociatedExecutable(".txt"));
        string sAsc = Util.AssociatedExecutable(".pdf");
        Assert.Equal(Path.Combine(Path.GetDirectoryName(typeof(Util).Assembly.Location), "pdfviewer"), sAsc);

        string pdf = Path.Combine(Dir, "help file.pdf"), log = Path.Combine(Dir, "viewer.log");
        // This minimal PDF declares only the named destination Top, so the About request has
        // nothing to find.
        File.WriteAllText(pdf, "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Dests << /Top [3 0 R /Fit] >> >>\nendobj\n%%EOF\n");
        // The viewer appends one line to this log for each launch.
        Environment.SetEnvironmentVariable("FINDFILE_PDFVIEWER_LOG", log);
        foreach (string dest in new[] { "Top", "About" }) {
            // Program.ShowHelp と同じ起動の仕方
            using (var p = Process.Start(new ProcessStartInfo {
                FileName = sAsc, UseShellExecute = true, Arguments = "/A \"nameddest=" + dest + "\" \"" + pdf + "\""
            })) {
                p.WaitForExit();
            }
        }
        // There is one line per launch, in launch order, and only the failed lookup carries the
        // pdfviewer prefix.
        Assert.Equal(new[] { "nameddest Top found in " + pdf, "pdfviewer: nameddest About not found in " + pdf }, File.ReadAllLines(log));
    }
}
