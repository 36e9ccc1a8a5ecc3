/*
 * Tests Param's ini reading and writing, its command-line parsing, and some start-up paths of
 * FindFile. Prepare sets defaults, fills the list-view column info through reflection, points
 * Param at this test's ini and reads it. Open then shows a search window, and Answer dismisses one
 * message box. Some tests start the built assembly under mono as a separate process, with HOME set
 * to the test folder, and judge the result by the trash folder or a viewer log. Dispose resets the
 * statics and removes the folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Library;
using NsFindFile;
using Xunit;

// 設定（ini）と起動時引数：Program.Main と同じ順で Param を準備し、検索ウィンドウを開いて閉じる。
[Collection("Forms")]
public class ParamTests : IDisposable {
    /// <summary>
    /// The constructor makes this unique folder HOME through Shared.Home, so ini files are written
    /// under it.
    /// </summary>
    readonly string Dir = Path.Combine(Path.GetTempPath(), "prt" + Guid.NewGuid().ToString("N").Substring(0, 8));
    string Ini => Path.Combine(Dir, "FindFile.ini");

    public ParamTests() {
        Directory.CreateDirectory(Dir);
        Shared.Home(Dir);
    }
    public void Dispose() {
        Shared.Reset();
        Param.SetDefault();
        // Removes the whole folder, including any .config and trash contents written during the
        // test.
        Process.Start(new ProcessStartInfo("rm", "-rf " + Dir) { UseShellExecute = false }).WaitForExit();
    }

    // Program.Main の準備：既定値、一覧の列、ini の読み込み
    void Start() => Assert.True(Prepare(out string err), err);
    /// <summary>
    /// Returns false with the error text when the ini can't be read; Start turns that into a failed
    /// assert that shows err.
    /// </summary>
    bool Prepare(out string err) {
        Param.SetDefault();
        // InitLvInfo is private and static, so it is called through reflection. Its result comes
        // back through the first argument, which Invoke copies into a[0].
        var init = typeof(FindFile).GetMethod("InitLvInfo", BindingFlags.NonPublic | BindingFlags.Static);
        // Each tuple gives a Param field name and the column count passed for that list.
        foreach (var (f, n) in new[] { ("LvFile", 6), ("LvDir", 7), ("LvUpdate", 9), ("LvError", 4) }) {
            var a = new object[] { null, n };
            init.Invoke(null, a);
            typeof(Param).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, a[0]);
        }
        Param.sPathIni = Ini;
        // With no ini file present, this still succeeds but leaves bIniRead false, as the first
        // Start in SecondStartRestoresWhatTheFirstLeft shows.
        return Param.bReadIniFile(out err);
    }
    static UfFindFile Open() {
        var uf = new UfFindFile(out bool bErr);
        Assert.False(bErr);
        FindFile.oUfFindFile = uf;
        uf.Show();
        // Pending messages are processed so the window's load-time handlers run before the test
        // reads or sets its controls.
        Application.DoEvents();
        return uf;
    }
    /// <summary>
    /// This is a single-step variant of Answer: at the first visible box it disposes the timer,
    /// then runs the step.
    /// </summary>
    static void Answer(Action<MsgBoxA.MBForm> step) {
        var tm = new System.Windows.Forms.Timer { Interval = 50 };
        tm.Tick += (s, e) => {
            var mb = MsgBoxA.LastBox;
            if (mb == null || mb.IsDisposed || !mb.Visible) return;
            tm.Dispose();
            step(mb);
        };
        tm.Start();
    }

    [Fact]
    public void SecondStartRestoresWhatTheFirstLeft() {
        Start();
        Assert.False(Param.bIniRead);
        var uf = Open();
        uf.Size = new Size(820, 600);
        uf.lvFile.Columns[1].Width = 333;
        uf.oFileSorter.SetParam(2, false);
        // The name and folder contain commas and a literal %2C, so the round trip also checks
        // separators inside stored values.
        uf.cmFileName.Items.Insert(0, new FindHistory(new DateTime(2024, 5, 6, 7, 8, 9), "a,b%2C", "c", "/tmp/x,y", true, "",
            true, false, true, new DateTime(2024, 1, 1), false, new DateTime(2023, 1, 1), 2, 100, -1,
            EFindAttr.And, FileAttributes.Hidden | FileAttributes.ReadOnly, FileAttributes.Archive, EExecute.SetDate));
        uf.cxAbsPath.Checked = true;
        uf.cmDateFmt.SelectedIndex = 3;
        uf.cmStatus.SelectedIndex = 2;
        uf.Close();                 // FormClosing が ini を書く
        uf.Dispose();

        // The second start reads the ini that the first window's closing wrote, so bIniRead is now
        // true.
        Start();
        Assert.True(Param.bIniRead);
        uf = Open();
        try {
            Assert.Equal(new Size(820, 600), uf.Size);
            Assert.Equal(333, uf.lvFile.Columns[1].Width);
            Assert.Equal(2, uf.oFileSorter.Column);
            Assert.False(uf.oFileSorter.Ascending);
            var h = (FindHistory)uf.cmFileName.Items[0];
            Assert.Equal(("a,b%2C", "c", "/tmp/x,y", new DateTime(2024, 1, 1)), (h.sName, h.sExcept, h.sDir, h.dtBefore));
            Assert.Equal((EFindAttr.And, FileAttributes.Hidden | FileAttributes.ReadOnly, EExecute.SetDate), (h.eAttr, h.eAttrSet, h.eExecute));
            Assert.True(uf.cxAbsPath.Checked);
            Assert.Equal(3, uf.cmDateFmt.SelectedIndex);
            Assert.Equal(2, uf.cmStatus.SelectedIndex);
        } finally {
            uf.Close();
            uf.Dispose();
        }
    }

    [Theory]
    [InlineData("-ini:sub/x", "フォルダは指定はできません")]
    [InlineData("-ini:MyDate", "Date.ini となる値は指定できません")]
    public void IniNameWithFolderOrDateEndIsRefused(string arg, string part) {
        string msg = null;
        // The error box is dismissed with its first button after its label text is captured; Main
        // then returns ArgError.
        Answer(mb => { msg = mb.laMsg.Text; mb.Controls.OfType<Button>().First().PerformClick(); });
        Assert.Equal((int)FindFile.RetCode.ArgError, FindFile.Main(new[] { arg }));
        Assert.Contains(part, msg);
    }

    [Fact]
    public void BrokenIniValueNamesKeyAndIndex() {
        // xx stands at index 1 of the Setgs values; the error must name both the key and that
        // zero-based index.
        File.WriteAllLines(Ini, new[] { "Setgs=False,xx,True,True,False,True,True,True,False,False,Top,5,1000,Japanese,0" });
        Assert.False(Prepare(out string err));
        Assert.Contains("キー Setgs、インデックス 1 値 xx", err);
    }

    [Fact]
    public void LatestArgumentsSetTheLatestMode() {
        Param.SetDefault();
        // Element 0 is the program name. -l:create selects Latest mode with DateCreate, and
        // -pos:10,20 both sets the location and fixes it.
        Assert.True(Param.bReadArgument(out string err, new[] { "FindFile.exe", "-l:create", @"-name:\.txt$", "-dir:/tmp",
            "-sub", "-prog:/bin/cat", "-arg:-n", "-time:-500", "-idle:100", "-pos:10,20" }), err);
        Assert.Equal((Param.EMode.Latest, Param.Latest.DateCreate), (Param.eMode, Param.eLatest));
        Assert.Equal((@"\.txt$", "/tmp", true, "/bin/cat", "-n"), (Param.sObjName, Param.sObjDir, Param.bSubDir, Param.sProg, Param.sOpenArg));
        Assert.Equal((-500, 100, true, new Point(10, 20)), (Param.iDispTime, Param.iWaitIdleMax, Param.bLatestLocFix, Param.oLatestLoc));
    }

    [Fact]
    public void FileDateArgumentsCollectFullPaths() {
        Param.SetDefault();
        Environment.CurrentDirectory = Dir;
        // The relative a.txt is resolved against the current directory, which is Dir. An absolute
        // path is kept as given, and -fd with no files fails.
        Assert.True(Param.bReadArgument(out string err, new[] { "FindFile.exe", "-fd", "a.txt", "/tmp/b c.txt" }), err);
        Assert.Equal(Param.EMode.FileDate, Param.eMode);
        Assert.Equal(new[] { Path.Combine(Dir, "a.txt"), "/tmp/b c.txt" }, Param.saFiles);
        Assert.False(Param.bReadArgument(out err, new[] { "FindFile.exe", "-fd" }));
    }

    [Theory]
    [InlineData("-foo:1")]
    [InlineData("-page:9")]
    [InlineData("-error:never")]
    [InlineData("stray.txt")]
    public void UnknownOptionOrBadValueIsNamed(string arg) {
        Param.SetDefault();
        // Each bad argument yields the same message, ending with the argument exactly as given.
        Assert.False(Param.bReadArgument(out string err, new[] { "FindFile.exe", "-run", arg }));
        Assert.Equal("起動時のオプション指定に誤りがあります。\nオプション: " + arg, err);
    }

    [Fact]
    public void SearchWindowArgumentsSetStartValues() {
        Param.SetDefault();
        Assert.True(Param.bReadArgument(out string err, new[] { "FindFile.exe", "-page:1", "-name:abc", "-exclude:old",
            "-run", "-copy", "-export:/tmp/r.txt", "-exit", "-error:cancel" }), err);
        var r = Param.oRun;
        Assert.Equal((1, "abc", "old"), (Param.iFindPage, Param.sObjName, Param.sExclude));
        // The run, copy, export, exit and error options are collected in Param.oRun rather than in
        // separate Param fields.
        Assert.Equal((true, true, "/tmp/r.txt", true, Param.AtError.Cancel), (r.bRun, r.bCopyTopLine, r.sExportTo, r.bExitEnd, r.eAtError));
    }

    // 利用者と同じく別プロセスで -r を付けて起動する：両方の ini がごみ箱へ移り、既定値の画面になる。
    [Fact]
    public void ResetMovesBothIniFilesToTheTrash() {
        // This is where the test expects the child process to find its ini files when HOME is Dir
        // and no XDG variables are set.
        string app = Path.Combine(Dir, ".config", "FindFile");
        Directory.CreateDirectory(app);
        File.WriteAllText(Path.Combine(app, "FindFile.ini"), "Setgs=broken\r\n");
        File.WriteAllText(Path.Combine(app, "FindFileDate.ini"), "Stgs0=broken\r\n");
        var psi = new ProcessStartInfo("mono", "\"" + typeof(FindFile).Assembly.Location + "\" -r") { UseShellExecute = false };
        psi.EnvironmentVariables["HOME"] = Dir;
        // Removing these makes the child fall back to HOME-based locations, so its trash is
        // Dir/.local/share/Trash.
        psi.EnvironmentVariables.Remove("XDG_DATA_HOME");
        psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
        string trash = Path.Combine(Dir, ".local", "share", "Trash", "files");
        using (var prc = Process.Start(psi)) {
            try {
                var sw = Stopwatch.StartNew();
                // Polls for up to 30 s until both ini files are in the trash, or until the child
                // exits.
                while (!(File.Exists(Path.Combine(trash, "FindFile.ini")) && File.Exists(Path.Combine(trash, "FindFileDate.ini")))
                        && sw.ElapsedMilliseconds < 30000 && !prc.HasExited) {
                    Thread.Sleep(100);
                }
                // Waiting longer confirms the child keeps running with its window open instead of
                // exiting. The finally block kills it.
                Thread.Sleep(2000);         // その後、画面を開いて待つ
                Assert.False(prc.HasExited, "exited " + (prc.HasExited ? prc.ExitCode : 0));
                // The trashed FindFile.ini keeps its original content.
                Assert.Equal("Setgs=broken\r\n", File.ReadAllText(Path.Combine(trash, "FindFile.ini")));
                Assert.True(File.Exists(Path.Combine(trash, "FindFileDate.ini")));
                Assert.False(File.Exists(Path.Combine(app, "FindFile.ini")));
            } finally {
                if (!prc.HasExited) prc.Kill();
            }
        }
    }

    // 利用者と同じく別プロセスで -h を付けて起動する：ShowHelp が .pdf に関連付けられたビューアで exe と並ぶ FindFile.pdf の Top を開き、成功で終わる。
    [Fact]
    public void HelpOpensThePdfAtTop() {
        string log = Path.Combine(Dir, "viewer.log"), exe = typeof(FindFile).Assembly.Location;
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" -h") { UseShellExecute = false };
        psi.EnvironmentVariables["FINDFILE_PDFVIEWER_LOG"] = log;
        using (var prc = Process.Start(psi)) {
            Assert.True(prc.WaitForExit(30000));
            Assert.Equal((int)FindFile.RetCode.Success, prc.ExitCode);
        }
        // The viewer writes the log on its own, so it is polled for up to 10 s after the child has
        // exited.
        for (var sw = Stopwatch.StartNew(); !File.Exists(log) && sw.ElapsedMilliseconds < 10000;) Thread.Sleep(100);
        // The PDF looked up sits next to the assembly with the .pdf extension.
        Assert.Equal("nameddest Top found in " + Path.ChangeExtension(exe, ".pdf") + "\n", File.ReadAllText(log));
    }

    // 最新を開く（-l）：Program.Main と同じく ufOpenFile を表示すると、名前が一致するうち更新日時が最新のファイル（サブフォルダ内も）を開きに行く。
    // Mono では引用符付きのプログラム名を Process.Start が拒むため、bOpenFile の失敗をそのファイル名付きのボックスで確かめる。
    [Fact]
    public void LatestOpensTheNewestMatchingFile() {
        string data = Path.Combine(Dir, "data");
        Directory.CreateDirectory(Path.Combine(data, "sub"));
        // The files get hour offsets a.log -3, sub/b.log -1, sub/c.txt 0 and d.log -2. The newest
        // file is c.txt, but it doesn't match .log, so of the three .log candidates sub/b.log is
        // newest.
        foreach (var (f, h) in new[] { ("a.log", -3), ("sub/b.log", -1), ("sub/c.txt", 0), ("d.log", -2) }) {
            File.WriteAllText(Path.Combine(data, f), f);
            File.SetLastWriteTime(Path.Combine(data, f), DateTime.Now.AddHours(h));
        }
        // Collects the text of the control and all its descendants, one per line.
        string Texts(Control c) => c.Text + "\n" + string.Join("\n", c.Controls.Cast<Control>().Select(Texts));
        string Run(string name, bool box) {
            Param.SetDefault();
            Assert.True(Param.bReadArgument(out string err, new[] { "FindFile.exe", "-l:write", "-name:" + name, "-dir:" + data, "-sub" }), err);
            var uf = new ufOpenFile(out bool bErr);
            Assert.False(bErr);
            string seen = null;
            // A box is expected only when opening fails; its step records the window's texts
            // together with the box message.
            if (box) Answer(mb => { seen = Texts(uf) + "\n" + mb.laMsg.Text; mb.Controls.OfType<Button>().First().PerformClick(); });
            uf.Show();
            // Pumps messages until the form is disposed, an &OK button appears, or 20 s pass.
            for (var sw = Stopwatch.StartNew(); !uf.IsDisposed && !Texts(uf).Contains("&OK") && sw.ElapsedMilliseconds < 20000;) Application.DoEvents();
            // When no box was captured, the window's own texts are the result.
            seen = seen ?? Texts(uf);
            uf.Dispose();
            return seen;
        }
        string s = Run(@"\.log$", true);
        Assert.Contains("\n3 ファイルの候補から次の最新を開きます。\n", s);
        Assert.Contains("\nsub/b.log\n", s);           // 2 行目のラベル
        Assert.Contains("ファイルを開けません。\n" + Path.Combine(data, "sub/b.log"), s);
        Assert.Contains("対象のファイルはありませんでした。", Run(@"\.none$", false));
    }
}
