/*
 * Exercises the search window end to end. Each test creates files under a private temporary folder
 * and prepares settings as Start does. It then opens UfFindFile without blocking and drives its
 * controls, private handlers and menus through reflection. One timer, created in the constructor,
 * runs the whole time. On each tick it first lets OnTick work a modal window, then answers the
 * newest MsgBoxA box once with the button Ans picks, recording the message in Boxes. Pump and
 * Until keep the message loop running while the test waits, for example for a search to finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Library;
using NsFindFile;
using Xunit;

// 検索ウィンドウ（UfFindFile）をプログラムと同じく作って表示し、コントロールを設定してボタンを押す。
// 表示されたメッセージ・ボックスには Ans で答える（内容 → 押すボタンの番号、-1 は閉じない）。
[Collection("Forms")]
public class MainWindowTests : IDisposable {
    readonly string Dir = Path.Combine(Path.GetTempPath(), "mwt" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly List<string> Boxes = new List<string>();
    /// <summary>
    /// The default presses the first button of every box.
    /// </summary>
    Func<string, int> Ans = m => 0;
    /// <summary>
    /// Runs just before the button is pressed, for example to type into the box's text field.
    /// </summary>
    Action<MsgBoxA.MBForm> OnBox;
    Func<bool> OnTick;                                   // モーダルの画面などを操作する（true で済み）
    /// <summary>
    /// A WinForms timer, so its ticks run on the UI thread during DoEvents and during modal loops.
    /// </summary>
    readonly System.Windows.Forms.Timer Tm = new System.Windows.Forms.Timer { Interval = 30 };
    UfFindFile Uf;

    public MainWindowTests() {
        Directory.CreateDirectory(Dir);
        Shared.Home(Dir);
        Start();
        // The last box answered. A return of -1 leaves mbLast unchanged, so the same box is asked
        // again on the next tick.
        MsgBoxA.MBForm mbLast = null;
        Tm.Tick += (s, e) => {
            if (OnTick != null && OnTick()) OnTick = null;
            var mb = MsgBoxA.LastBox;
            if (mb == null || mb.IsDisposed || !mb.Visible || mb == mbLast) return;
            string msg = mb.laMsg.Text + mb.tbMsg.Text;
            int i = Ans(msg);
            if (i < 0) return;
            mbLast = mb;
            Boxes.Add(mb.laMsg.Text);
            OnBox?.Invoke(mb);
            // The index counts Button controls in the form's Controls order.
            Bts(mb)[i].PerformClick();
        };
        Tm.Start();
    }
    // Program.Main と同じ準備（ini は一時フォルダ）
    void Start() {
        AboutC.Prepare(null, 60d, null);
        Param.SetDefault();
        // InitLvInfo fills its first parameter by reference. Invoke writes that value back into
        // a[0], which is then stored in the matching private static field of Param.
        var init = typeof(FindFile).GetMethod("InitLvInfo", BindingFlags.NonPublic | BindingFlags.Static);
        foreach (var (f, n) in new[] { ("LvFile", 6), ("LvDir", 7), ("LvUpdate", 9), ("LvError", 4) }) {
            var a = new object[] { null, n };
            init.Invoke(null, a);
            typeof(Param).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, a[0]);
        }
        // The ini path is moved into the test folder before reading; any error text becomes the
        // assertion message.
        Param.sPathIni = Path.Combine(Dir, Param.sIniFile);
        Assert.True(Param.bReadIniFile(out string err), err);
    }
    public void Dispose() {
        Tm.Dispose();
        if (Uf != null && !Uf.IsDisposed) { Uf.Close(); Uf.Dispose(); }
        Shared.Reset();
        // Deep leaves folder chains too long for the path APIs, so the folder is removed by
        // running rm -rf.
        Process.Start(new ProcessStartInfo("rm", "-rf " + Dir) { UseShellExecute = false }).WaitForExit();
    }

    static Button[] Bts(Form f) => f.Controls.OfType<Button>().ToArray();
    T F<T>(string name) => (T)typeof(UfFindFile).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Uf);
    object Call(string name, params object[] a) => typeof(UfFindFile).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Uf, a);
    /// <summary>
    /// Calls the protected OnClick to raise Click as a user click would.
    /// </summary>
    static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
    /// <summary>
    /// Processes messages for ms milliseconds, 50 by default, sleeping 5 ms between rounds.
    /// </summary>
    static void Pump(int ms = 50) { var sw = Stopwatch.StartNew(); while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(5); } }
    /// <summary>
    /// Keeps the message loop running until done returns true, and fails with "timeout" after 20
    /// seconds by default.
    /// </summary>
    static void Until(Func<bool> done, int ms = 20000) {
        var sw = Stopwatch.StartNew();
        while (!done()) { Assert.True(sw.ElapsedMilliseconds < ms, "timeout"); Application.DoEvents(); Thread.Sleep(5); }
    }

    string Mk(string rel, int size = 1, DateTime? dt = null) {
        string p = Path.Combine(Dir, rel);
        Directory.CreateDirectory(Path.GetDirectoryName(p));
        File.WriteAllText(p, new string('x', size));
        if (dt != null) File.SetLastWriteTime(p, dt.Value);
        return p;
    }
    UfFindFile Open() {
        // Stores the window both in the static FindFile.oUfFindFile and in Uf.
        FindFile.oUfFindFile = Uf = new UfFindFile(out bool bErr);
        Assert.False(bErr);
        Uf.Show();
        Pump();
        return Uf;
    }
    // 検索ボタンを押して検索スレッドの終了を待つ
    void Find_(string bt, string name, string dir) {
        // btFileStart selects the file page and btDirStart the folder page; any other button
        // selects the update page and its fields.
        Uf.taFind.SelectedTab = F<TabPage>(bt == "btFileStart" ? "pgFile" : bt == "btDirStart" ? "pgDir" : "pgUpdate");
        F<ComboBox>(bt == "btFileStart" ? "cmFileName" : bt == "btDirStart" ? "cmDirName" : "cmUpdateName").Text = name;
        F<TextBox>(bt == "btFileStart" ? "tbFileDir" : bt == "btDirStart" ? "tbDirDir" : "tbUpdateDir").Text = dir;
        var b = F<Button>(bt);
        b.PerformClick();
        // Pump lets the click's queued work run before Until starts waiting for the button to be
        // enabled again, which marks the end of the search.
        Pump();
        Until(() => b.Enabled);
    }
    static void Select(ListView lv, string name) {
        // Selects every item with that exact text and deselects all the others.
        foreach (ListViewItem i in lv.Items) i.Selected = i.Text == name;
    }
    /// <summary>
    /// Runs CtExecute's click handler with the named item, which sets the action of the open button
    /// and of a double-click.
    /// </summary>
    void Choose(string tsmi) => Call("CtExecuteItemClicked", F<ContextMenuStrip>("CtExecute"), new ToolStripItemClickedEventArgs(F<ToolStripItem>(tsmi)));
    // ctMenuStrip を開いて（Opening が項目を作る）項目またはサブ項目を選ぶ
    void Menu(string text, string sub = null, Control src = null) {
        var cm = F<ContextMenuStrip>("ctMenuStrip");
        Cursor.Position = new System.Drawing.Point(0, 0);
        typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(cm, new object[] { src ?? Uf.taFind });                     // Mono では右クリックで設定される
        // Showing the menu raises Opening, which builds the items. The menu is closed at once, and
        // the handler is then called directly: with cm as the sender for a top-level item, or with
        // the parent item for a sub-item.
        cm.Show(src ?? Uf.taFind, new System.Drawing.Point(5, 5));
        var it = cm.Items.OfType<ToolStripMenuItem>().First(i => i.Text.StartsWith(text));
        cm.Close();
        if (sub == null) Call("ctMenuStrip_ItemClicked", cm, new ToolStripItemClickedEventArgs(it));
        else Call("ctMenuStrip_ItemClicked", it, new ToolStripItemClickedEventArgs(it.DropDownItems.OfType<ToolStripItem>().First(i => i.Text.StartsWith(sub))));
        Pump();
    }
    // 日時設定ダイアログ（モーダル）が開いたら題名を控えて閉じる
    string FileDateTitle;
    /// <summary>
    /// Used as OnTick. It returns false until the dialog is visible, so the timer keeps trying, and
    /// true to clear OnTick once it has closed the dialog.
    /// </summary>
    bool CloseFileDate() {
        var f = UfFileDate.This;
        if (f == null || !f.Visible) return false;
        FileDateTitle = f.Text;
        f.Close();
        return true;
    }
    static string[] Rows(ListView lv, int col) => lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[col].Text).ToArray();

    // ---- 1. ファイル検索 ----
    [Fact]
    public void FileSearchAppliesNameExclusionDateSizeAndAttributes() {
        // a.txt and the hidden .h.txt match. b.txt is excluded by ^b after the semicolon, big.txt
        // is over 1 KB, new.txt is dated after 2021, and a.log does not match. sub/c.txt is found
        // through the subfolder option. The status counts two folders (Dir and sub) and seven
        // files.
        var old = new DateTime(2020, 5, 6, 7, 8, 9);
        Mk("a.txt", 10, old); Mk("b.txt", 10, old); Mk("big.txt", 3000, old); Mk("new.txt", 10); Mk("a.log", 10, old);
        Mk(@"sub/c.txt", 20, old); Mk(".h.txt", 5, old);
        Open();
        F<CheckBox>("cxFileSubDir").Checked = true;
        Click(F<CheckBox>("cxFileWrite"));                          // 更新日時 2021/1/1 以前
        F<CheckBox>("cxFileBefore").Checked = true;
        F<DateTimePicker>("dtpFileBefore").Value = new DateTime(2021, 1, 1);
        F<CheckBox>("cxFileSize").Checked = true;                           // 1 KB 以下
        F<ComboBox>("cmFileSize").SelectedIndex = (int)ESizeUnit.KB;
        F<CheckBox>("cxFileSizeLe").Checked = true;
        F<NumericUpDownB>("nudFileSizeLe").Value = 1;
        Find_("btFileStart", @"\.txt$;^b", Dir);                             // ";" の後は除外
        var lv = Uf.lvFile;
        // Ordinal order sorts ".h.txt" before the letters.
        Assert.Equal(new[] { ".h.txt", "a.txt", "c.txt" }, Rows(lv, 0).OrderBy(s => s, StringComparer.Ordinal));
        var c = lv.Items.Cast<ListViewItem>().First(i => i.Text == "c.txt");
        Assert.Equal("sub", c.SubItems[1].Text);
        Assert.Equal(old.ToString(Find.sDateFmt), c.SubItems[2].Text);
        Assert.Equal("20", c.SubItems[4].Text);
        Assert.StartsWith("見つけたファイル：3、検索対象フォルダ：2、ファイル：7", F<Label>("laFileSts").Text);

        // 属性 AND：隠し属性が設定されたものだけ
        Uf.cxFileAttr.CheckState = CheckState.Indeterminate;
        // Only .h.txt, the one dot-prefixed file, is reported hidden.
        Uf.cxFileH.CheckState = CheckState.Checked;
        Find_("btFileStart", @"\.txt$", Dir);
        Assert.Equal(new[] { ".h.txt" }, Rows(lv, 0));
        Assert.Equal("隠し", lv.Items[0].SubItems[5].Text);
        Uf.cxAddMatch.Checked = false;                                          // 条件を追加しない検索でも条件は残る
        Find_("btFileStart", @"\.txt$", Dir);
        Assert.True(Uf.cxFileSize.Checked);

        // 状況ダイアログ：一時停止中は検索が進まず、中止で終わる
        var st = Find.oUfStatus;
        typeof(ufStatus).GetMethod("btPause_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(st, new object[] { null, EventArgs.Empty });
        var btStart = F<Button>("btFileStart");
        btStart.PerformClick();
        Pump(500);
        Assert.False(btStart.Enabled);
        Assert.Empty(lv.Items);
        typeof(ufStatus).GetMethod("btCancel_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(st, new object[] { null, EventArgs.Empty });
        Until(() => btStart.Enabled);
        Assert.Contains("検索中止", F<Label>("laFileSts").Text);
    }

    // ---- 2. フォルダ検索（項目数） ----
    [Fact]
    public void FolderSearchCountsItems() {
        // a holds two files and one folder, and b one of each. x and y are empty, so only a and b
        // pass "at least one file". The totals count 3 files and the four folders a, b, x and y.
        Mk("t/a/1.txt"); Mk("t/a/2.txt"); Directory.CreateDirectory(Path.Combine(Dir, "t/a/x"));
        Mk("t/b/3.txt"); Directory.CreateDirectory(Path.Combine(Dir, "t/b/y"));
        Open();
        F<CheckBox>("cxDirSubDir").Checked = true;
        Uf.cxDirItems.Checked = true;
        F<ComboBox>("cmDirItems").SelectedIndex = 0;                        // ファイル 1 以上
        Uf.cxDirGe.Checked = true;
        F<NumericUpDownB>("nudDirGe").Value = 1;
        Find_("btDirStart", ".", Path.Combine(Dir, "t"));
        var lv = Uf.lvDir;
        Assert.Equal(new[] { "a\t\t1\t2", "b\t\t1\t1" }, lv.Items.Cast<ListViewItem>()
            .Select(i => string.Join("\t", Enumerable.Range(0, 4).Select(k => i.SubItems[k].Text))).OrderBy(x => x));
        Assert.StartsWith("見つけたフォルダ：2、ファイル計：3、フォルダ計：4", F<Label>("laDirSts").Text);

        // "At most 0 folders" leaves x and y, whose second column holds their parent folders.
        F<ComboBox>("cmDirItems").SelectedIndex = 1;                        // フォルダ 0 以下
        Uf.cxDirGe.Checked = false; Uf.cxDirLe.Checked = true;
        F<NumericUpDownB>("nudDirLe").Value = 0;
        Find_("btDirStart", ".", Path.Combine(Dir, "t"));
        Assert.Equal(new[] { "x", "y" }, Rows(lv, 0).OrderBy(x => x));
        Assert.Equal(new[] { "a", "b" }, Rows(lv, 1).OrderBy(x => x));
        // x has no subfolders, yet the search completes and its folder becomes the first history
        // entry.
        Find_("btDirStart", ".", Path.Combine(Dir, "t/a/x"));                  // サブフォルダがなくても検索は成功
        Assert.Equal(Path.Combine(Dir, "t/a/x"), ((FindHistory)Uf.cmDirName.Items[0]).sDir);
    }

    // ---- 3. 更新検索 ----
    [Fact]
    public void UpdateSearchFindsNewestPerSubFolder() {
        // The exclusion removes g.log and the folder d, whose 2030 date and f3 would otherwise
        // count. other fails ^s. So s1's newest file is f2 and s2's is g.txt.
        Mk("t/s1/f1.txt", 1, new DateTime(2020, 1, 1)); Mk("t/s1/f2.txt", 1, new DateTime(2023, 3, 4));
        Mk("t/s1/d/f3.txt", 1, new DateTime(2021, 1, 1));
        Mk("t/s2/g.txt", 1, new DateTime(2021, 1, 1)); Mk("t/s2/g.log", 1, new DateTime(2022, 1, 1));
        Mk("t/other/h.txt"); Mk("t/s1/e/f4.txt", 1, new DateTime(2020, 1, 1));
        Directory.SetLastWriteTime(Path.Combine(Dir, "t/s1/d"), new DateTime(2030, 1, 1));
        Open();
        F<CheckBox>("cxUpdateSubDir").Checked = true;
        F<TextBox>("tbExclude").Text = @"\.log$|^d$";                      // フォルダも名前で除外する
        Find_("btUpdateStart", "^s", Path.Combine(Dir, "t"));
        var rows = Uf.lvUpdate.Items.Cast<ListViewItem>().OrderBy(i => i.Text).ToArray();
        Assert.Equal(new[] { "s1", "s2" }, rows.Select(i => i.Text));
        Assert.Equal("f2.txt", rows[0].SubItems[1].Text);
        Assert.Equal(new DateTime(2023, 3, 4).ToString(Find.sDateFmt), rows[0].SubItems[2].Text);
        Assert.Equal("e", rows[0].SubItems[5].Text);
        Assert.Equal("g.txt", rows[1].SubItems[1].Text);
        Assert.Equal("", rows[1].SubItems[5].Text);
        Uf.cxAbsPath.Checked = true;                                            // 絶対パスでもサブフォルダのパス
        // The path copy for a subfolder gives the absolute path of s1.
        Find_("btUpdateStart", "^s1", Path.Combine(Dir, "t"));
        Uf.lvUpdate.Items[0].Selected = true;
        Menu("パスをコピーする", "サブフォルダ");
        Assert.Equal(Path.Combine(Dir, "t", "s1"), Clipboard.GetText());
    }

    // ---- 4. 検索エラー ----
    // root はどのフォルダも読めるので、パスが長すぎるフォルダ（PathTooLongException）でエラーにする
    string Deep(string top) {
        // Creates 22 nested folders, each with a 200-character name, so their full paths run past
        // 4,400 characters and cannot be read.
        Directory.CreateDirectory(Path.Combine(Dir, top));
        var p = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"cd '" + Path.Combine(Dir, top) +
            "' && for i in $(seq 22); do mkdir " + new string('d', 200) + " && cd " + new string('d', 200) + "; done\"") { UseShellExecute = false });
        p.WaitForExit();
        return top;
    }
    [Fact]
    public void SearchErrorsAreListedAndAskedAsSet() {
        // The first run cancels at the single error box. The second answer skips and asks no more,
        // so one box covers both errors and the search finishes. With the error action set at
        // start-up to cancel, no box appears, and the error list shows one entry again.
        Deep("e/1"); Deep("e/2"); Mk("e/ok.txt");
        Open();
        F<CheckBox>("cxFileSubDir").Checked = true;
        var lvE = Uf.lvError;
        Ans = m => m.Contains("フォルダ内のファイル名取得でエラー") ? 2 : 0;     // キャンセル：中止
        Find_("btFileStart", "", Path.Combine(Dir, "e"));
        Assert.Single(Boxes);
        Assert.Single(lvE.Items);
        Assert.Matches(@"^\d\d:\d\d:\d\d$", lvE.Items[0].Text);
        Assert.StartsWith(Path.Combine(Dir, "e"), lvE.Items[0].SubItems[1].Text);
        Assert.Contains("too long", lvE.Items[0].SubItems[2].Text);
        Assert.Equal("ファイル検索： 1 件のエラーを検出しました。", Uf.laError.Text);
        Assert.Equal(Uf.laError.Text, F<TabPage>("pgError").ToolTipText);
        Assert.Contains("検索中止", F<Label>("laFileSts").Text);

        Ans = m => 0;                                                           // はい：スキップして以降確認しない
        Find_("btFileStart", "", Path.Combine(Dir, "e"));
        Assert.Equal(2, Boxes.Count);
        Assert.Equal(2, lvE.Items.Count);
        Assert.Contains("検索終了", F<Label>("laFileSts").Text);
        Assert.Contains("検索対象フォルダ：45 (2)", F<Label>("laFileSts").Text);

        Param.oRun.eAtError = Param.AtError.Cancel;                             // 起動時指定：中止
        Find_("btFileStart", "", Path.Combine(Dir, "e"));
        Assert.Equal(2, Boxes.Count);
        Assert.Single(lvE.Items);
        Assert.Contains("検索中止", F<Label>("laFileSts").Text);
    }

    // ---- 5. 結果：並べ替えと開くボタンの実行 ----
    [Fact]
    public void ResultsSortAndRunTheChosenAction() {
        string a = Mk("f/a.txt", 30); Mk("f/b.txt", 10); Mk("f/c.txt", 20);
        Open();
        Find_("btFileStart", @"\.txt$", Path.Combine(Dir, "f"));
        var lv = Uf.lvFile;
        // The first click on the size column sorts ascending and the second descending. The menu
        // item restores search order, seen in the Tag indexes 0, 1, 2.
        Call("lvFile_ColumnClick", lv, new ColumnClickEventArgs(4));
        Assert.Equal(new[] { "10", "20", "30" }, Rows(lv, 4));
        Call("lvFile_ColumnClick", lv, new ColumnClickEventArgs(4));
        Assert.Equal(new[] { "30", "20", "10" }, Rows(lv, 4));
        Menu("リストを検索順にする");
        Assert.Equal(new[] { 0, 1, 2 }, lv.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));

        Select(lv, "a.txt");
        var bt = F<Button>("btFileOpen");
        // The action chosen in CtExecute also runs on a double-click; TsmiPath copies the full
        // path.
        Choose("TsmiPath");
        Call("ListView_DoubleClick", lv, EventArgs.Empty);
        Assert.Equal(a, Clipboard.GetText());
        Choose("TsmiLine");
        bt.PerformClick();
        Assert.StartsWith("a.txt\t\t", Clipboard.GetText());
        Choose("TsmiShell");                                                    // Windows のシェルがない
        bt.PerformClick();
        Assert.StartsWith("シェル・メニューを表示できません。", Boxes.Last());
        Choose("TsmiSetDate");
        OnTick = CloseFileDate;
        bt.PerformClick();
        Assert.Contains("a.txt", FileDateTitle);

        Choose("TsmiExeA");                                                     // 未設定 → 設定して実行
        // The command text has the form "caption, , command". The first click stores the command
        // and sets the button text; the second runs cp, with $FILE$, $DIR$ and $NAME$ replaced
        // from a.txt.
        OnBox = mb => { if (mb.laMsg.Text.StartsWith("実行するコマンドを入力")) mb.tbMsg.Text = "複写(&K), , /bin/cp \"$FILE$\" \"$DIR$/copy of $NAME$\""; };
        bt.PerformClick();
        Assert.Equal("複写(&K)", bt.Text);
        bt.PerformClick();
        Until(() => File.Exists(Path.Combine(Dir, "f/copy of a.txt")));     // 引数の "" はそのまま渡る

        Choose("TsmiDelete");                                                   // ［はい］ごみ箱へ
        bt.PerformClick();
        Assert.False(File.Exists(a));
        // The trash folder lies under the test folder, which the constructor passed to
        // Shared.Home.
        Assert.True(File.Exists(Path.Combine(Dir, ".local/share/Trash/files/a.txt")));
    }

    // ---- 6. コンテキストメニュー、10. バージョン情報 ----
    [Fact]
    public void ContextMenuRunsItsCommands() {
        Mk("f/a.txt", 1); Mk("f/b.txt", 2); Mk("f/c.txt", 3);
        Open();
        // Two searches leave two history entries, "\.txt$" and "^a", for the removal checked
        // further down.
        Find_("btFileStart", "^a", Path.Combine(Dir, "f"));
        Find_("btFileStart", @"\.txt$", Path.Combine(Dir, "f"));
        var lv = Uf.lvFile;
        Select(lv, "b.txt");
        Menu("行を消去する");
        Assert.Equal(2, lv.Items.Count);
        Menu("消去行を全て戻す");
        Assert.Equal(3, lv.Items.Count);

        string sOut = Path.Combine(Dir, "out.txt");                            // 結果をファイルに出力（条件も）
        // Fills in the file dialog through its private form, fileNameComboBox and openSaveButton
        // fields, once the form is visible.
        OnTick = () => {
            var fd = F<OpenFileDialog>("oExportFileDialog");
            T G<T>(string n) => (T)typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fd);
            if (!G<Form>("form").Visible) return false;
            G<ComboBox>("fileNameComboBox").Text = sOut;
            G<Button>("openSaveButton").PerformClick();
            return true;
        };
        Menu("結果をファイルに出力する");
        var lines = File.ReadAllLines(sOut);
        Assert.Contains(@" \.txt$", lines[0]);
        Assert.Equal("☐ " + Path.Combine(Dir, "f"), lines[1]);
        Assert.StartsWith("見つけたファイル：3", lines[2]);
        Assert.Equal("名前\t場所\t更新日時\t作成日時\tサイズ\t属性", lines[5]);
        Assert.Equal(3, lines.Count(l => l.StartsWith("b.txt\t\t") || l.StartsWith("a.txt\t\t") || l.StartsWith("c.txt\t\t")));

        OnTick = CloseFileDate;
        Menu("全てのファイル日時を設定する");
        Assert.Contains("ファイル 3 項目", FileDateTitle);

        Uf.cmFileName.SelectedIndex = 1;
        Menu("この履歴項目を消す");
        Assert.Equal(new[] { @"\.txt$" }, Uf.cmFileName.Items.Cast<object>().Select(o => o.ToString()));
        Menu("設定", "絶対パスで表示する");
        Assert.True(Uf.cxAbsPath.Checked);

        string log = Path.Combine(Dir, "viewer.log");                          // 名前欄では正規表現の説明、他はタブの説明
        Environment.SetEnvironmentVariable("FINDFILE_PDFVIEWER_LOG", log);
        var fPath = typeof(FindFile).Assembly.GetType("NsFindFile.CMy").GetField("Path", BindingFlags.NonPublic | BindingFlags.Static);
        string sHost = (string)fPath.GetValue(null);
        // CMy.Path is pointed at the assembly, so the manual is looked up as FindFile.pdf beside
        // it. The name field yields the Regex destination, and the file tab the File destination.
        fPath.SetValue(null, typeof(FindFile).Assembly.Location);              // ヘルプは exe と並ぶ FindFile.pdf
        Menu("ヘルプ", "説明書を開く", Uf.cmFileName);
        Until(() => File.Exists(log));
        Menu("ヘルプ", "説明書を開く");
        Until(() => File.ReadAllLines(log).Length == 2);
        Environment.SetEnvironmentVariable("FINDFILE_PDFVIEWER_LOG", null);
        fPath.SetValue(null, sHost);
        string pdf = Path.ChangeExtension(typeof(FindFile).Assembly.Location, ".pdf");
        Assert.Equal(new[] { "nameddest Regex found in " + pdf, "nameddest File found in " + pdf }, File.ReadAllLines(log));
        Menu("ヘルプ", "このアプリについて");
        Until(() => AboutC.About != null && AboutC.About.Visible);
        Assert.Contains("バージョン 2.5.0.3", AboutC.About.LaInfo.Text);
        AboutC.About.Close();
    }

    // ---- 7. 名前の履歴 ----
    [Fact]
    public void HistoryRestoresAPastSearchsConditions() {
        Mk("f/a.txt", 10, new DateTime(2020, 1, 1));
        Open();
        F<CheckBox>("cxFileSubDir").Checked = true;
        Click(Uf.cxFileWrite); Uf.cxFileBefore.Checked = true; Uf.dtpFileBefore.Value = new DateTime(2021, 1, 1);
        // The first search stores rich conditions and the second clears them. Choosing history
        // index 1 brings back every condition of the first, including Param.FileSizeGe.
        Uf.cxFileSize.Checked = true; F<ComboBox>("cmFileSize").SelectedIndex = 0;
        Uf.cxFileSizeGe.Checked = true; F<NumericUpDownB>("nudFileSizeGe").Value = 5;
        Uf.cxFileAttr.CheckState = CheckState.Checked; Uf.cxFileH.CheckState = CheckState.Checked;
        Find_("btFileStart", "a;b", Path.Combine(Dir, "f"));
        F<CheckBox>("cxFileSubDir").Checked = false;
        Click(Uf.cxFileWrite); Uf.cxFileSize.Checked = false; Uf.cxFileAttr.CheckState = CheckState.Unchecked;
        Find_("btFileStart", "x", Dir);

        Uf.cmFileName.SelectedIndex = 1;
        Pump();
        Assert.Equal("a;b", Uf.cmFileName.Text);
        Assert.Equal(Path.Combine(Dir, "f"), F<TextBox>("tbFileDir").Text);
        Assert.True(F<CheckBox>("cxFileSubDir").Checked);
        Assert.True(Uf.cxFileWrite.Checked && Uf.cxFileBefore.Checked && Uf.dtpFileBefore.Enabled);
        Assert.Equal(new DateTime(2021, 1, 1), Uf.dtpFileBefore.Value);
        Assert.True(Uf.cxFileSize.Checked && Uf.cxFileSizeGe.Checked && !Uf.cxFileSizeLe.Checked);
        Assert.Equal(5, F<NumericUpDownB>("nudFileSizeGe").Value);
        Assert.Equal(5, Param.FileSizeGe);
        Assert.Equal(CheckState.Checked, Uf.cxFileAttr.CheckState);
        Assert.Equal(CheckState.Checked, Uf.cxFileH.CheckState);

        Uf.Close(); Uf.Dispose();                                               // 次の起動では最後の検索
        // Start re-reads the ini, so the history and the last search, "x", survive a restart.
        Start(); Open();
        Assert.Equal(2, Uf.cmFileName.Items.Count);
        Assert.Equal("x", Uf.cmFileName.Text);
        Assert.False(F<CheckBox>("cxFileSubDir").Checked);
    }

    // ---- 8. 設定 ----
    [Fact]
    public void SettingsTakeEffectPersistAndReset() {
        var dt = new DateTime(2020, 1, 2, 3, 4, 5);
        Mk("f/.h.txt", 1, dt);
        Open();
        Find_("btFileStart", "", Path.Combine(Dir, "f"));
        var lv = Uf.lvFile;
        // Date format index 2 shows the date only, and the weekday option adds ddd. Attribute
        // format index 2 shows a letter. Exclusion style index 1 splits name and exclusion at ':'.
        Uf.cmDateFmt.SelectedIndex = 2;
        Assert.Equal("2020/01/02", lv.Items[0].SubItems[2].Text);
        Uf.cxDayWeek.Checked = true;
        Assert.Equal(dt.ToString("yyyy/MM/dd ddd"), lv.Items[0].SubItems[2].Text);
        Uf.cmAttribute.SelectedIndex = 2;
        Assert.Equal("H", lv.Items[0].SubItems[5].Text);
        Uf.cmExcept.SelectedIndex = 1;
        UfFindFile.SplitNameAndExcept("a:b", out string n, out string x);
        Assert.Equal(("a", "b"), (n, x));
        Assert.Contains("対象[:除外]", Uf.ttRegex.GetToolTip(F<Label>("laFileName")));
        Uf.nudListUpdate.Value = 500;
        Uf.cxAbsPath.Checked = true;
        Uf.Close(); Uf.Dispose();

        Start(); Open();
        Assert.Equal(2, Uf.cmDateFmt.SelectedIndex);
        Assert.True(Uf.cxDayWeek.Checked);
        Assert.Equal(2, Uf.cmAttribute.SelectedIndex);
        Assert.Equal(1, Uf.cmExcept.SelectedIndex);
        Assert.Equal(500, Uf.nudListUpdate.Value);
        Assert.True(Uf.cxAbsPath.Checked);

        // The reset answers the first box, sends the ini away, asks for a restart and disposes the
        // window.
        Uf.taFind.SelectedTab = F<TabPage>("pgSettings");                     // リセット：ini をごみ箱へ、再起動
        F<Button>("btReset").PerformClick();
        Pump();
        Assert.StartsWith("検索の設定と履歴を初期化", Boxes.Last());
        Assert.False(File.Exists(Param.sPathIni));
        Assert.True(FindFile.bRestart);
        Assert.True(Uf.IsDisposed);
    }

    // ---- 9. 起動時引数による一括実行 ----
    [Fact]
    public void BatchRunExportsCopiesTopLineAndExits() {
        Mk("t/s1/f.txt", 1, new DateTime(2023, 1, 1)); Mk("t/s1/g.log", 1, new DateTime(2024, 1, 1)); Mk("t/x/h.txt");
        string sOut = Path.Combine(Dir, "out.tsv");
        // Page 2 is the update search, as the exported header shows. g.log is excluded, so f.txt
        // (2023) beats g.log (2024). Exporting, copying the top line and exiting end with the
        // window disposed and a success code.
        Param.iFindPage = 2; Param.sObjName = "^s"; Param.sObjDir = Path.Combine(Dir, "t"); Param.sExclude = @"\.log$";
        Param.oRun.bRun = true; Param.oRun.bCopyTopLine = true; Param.oRun.sExportTo = sOut; Param.oRun.bExitEnd = true;
        Open();
        Until(() => Uf.IsDisposed);
        var lines = File.ReadAllLines(sOut);
        Assert.StartsWith("サブフォルダ\tファイル更新\tファイル更新日時\t", lines[lines.Length - 2]);
        Assert.StartsWith("s1\tf.txt\t2023/01/01", lines.Last());
        Assert.StartsWith("s1\tf.txt\t2023/01/01", Clipboard.GetText());
        Assert.Equal(FindFile.RetCode.Success, FindFile.eRetCode);
    }
}
