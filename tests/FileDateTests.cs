/*
 * Drives the file date dialog end to end with real files in a private temporary folder. Open
 * resets every dialog parameter, then shows the dialog modally through UfFileDate.ShowDialog. Two
 * WinForms timers tick inside that modal loop. One timer runs the test's action once on the
 * visible dialog. The other answers every other visible form: it fills in the target dialog, types
 * queued Input and presses the button Ans picks. Tests check file timestamps and Boxes, the text
 * of each answered box, which keeps growing across all Open calls of one test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NsFindFile;
using Xunit;
using P = NsFindFile.UfFileDate.Param;

// ファイル日時設定ダイアログ（UfFileDate）を利用者と同じく ShowDialog で開き、タイマーから操作する。
// Mono/Linux では作成日時を設定できない（設定するとアクセス日時が変わる）ため、更新日時とアクセス日時だけを確かめる。
[Collection("Forms")]
public class FileDateTests : IDisposable
{
	/// <summary>
	/// Fixed local timestamp; its date, 2020/01/02, is the text CopyToClipboard expects to find on
	/// the clipboard.
	/// </summary>
	static readonly DateTime D1 = new DateTime(2020, 1, 2, 3, 4, 5);
	/// <summary>
	/// A random eight-hex-digit suffix gives each test instance its own folder, which Dispose
	/// deletes recursively.
	/// </summary>
	readonly string Dir = Path.Combine(Path.GetTempPath(), "fdt" + Guid.NewGuid().ToString("N").Substring(0, 8));
	readonly List<string> Boxes = new List<string>();			// 表示されたメッセージ・ボックスの内容
	/// <summary>
	/// Maps a box's text to part of the caption of the button to press; null falls back to an OK or
	/// 閉じる button, or else the first visible button.
	/// </summary>
	Func<string, string> Ans = t => null;						// 内容 → 押すボタンの表示（null は既定）
	/// <summary>
	/// The box handler takes the text before the first '|' and keeps the rest. Once no '|' is left,
	/// IndexOf gives -1, so Substring(0) keeps the last piece. With "7|x|3", the boxes get 7, then
	/// x, then 3, and any later box gets 3 again.
	/// </summary>
	string Input;												// 入力ボックスへの入力（| で区切って順に）
	/// <summary>
	/// Read only when a UfFileDateTarget form appears: the radio button to check by name, and the
	/// state of its CxSubFolder box.
	/// </summary>
	string TgtRb = "RbFiles"; bool TgtSub = true;				// 対象選択ダイアログ
	/// <summary>
	/// Passed as the first string argument of ShowDialog; only SeveralTargets sets it, for the
	/// AllFile mode.
	/// </summary>
	string Tgt;													// 本体からの対象の表示（全ファイル設定）

	public FileDateTests()
	{
		Directory.CreateDirectory(Dir);
		Shared.Home(Dir);
		P.Read(Path.Combine(Dir, "FindFileDate.ini"), false, out _);
	}
	/// <summary>
	/// TestModeAndQuestions leaves a.txt read-only, so every file is reset to Normal before the
	/// folder is removed.
	/// </summary>
	public void Dispose() { Shared.Reset(); foreach (var f in Directory.GetFiles(Dir, "*", SearchOption.AllDirectories)) File.SetAttributes(f, FileAttributes.Normal); Directory.Delete(Dir, true); }

	/// <summary>
	/// Creates a one-character file, or a folder when dir is set. A given date goes to the write
	/// time and the access time only; the creation time is left alone, as the class note requires.
	/// </summary>
	string Mk(string name, DateTime? dt = null, bool dir = false)
	{
		string p = Path.Combine(Dir, name);
		if (dir) Directory.CreateDirectory(p); else File.WriteAllText(p, "x");
		if (dt != null) { File.SetLastWriteTime(p, dt.Value); File.SetLastAccessTime(p, dt.Value); }
		return p;
	}
	/// <summary>
	/// F and Call reach non-public instance members by name. After a rename, GetField or GetMethod
	/// returns null and the test fails with a NullReferenceException.
	/// </summary>
	static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	static void Call(object o, string name, params object[] a) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, a);
	/// <summary>
	/// Runs the menu's click handler directly with the named item, without opening the menu.
	/// </summary>
	static void Menu(UfFileDate uf, string item) => Call(uf, "CmsItemClicked", uf.Cms, new ToolStripItemClickedEventArgs(F<ToolStripItem>(uf, item)));
	/// <summary>
	/// Flattens every descendant control depth first; the control passed in is not included.
	/// </summary>
	static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
	static void Tab(UfFileDate uf, string tp) { var tc = F<TabControl>(uf, "TcFileDate"); tc.SelectedTab = F<TabPage>(uf, tp); }
	static void Ok(UfFileDate uf) => F<Button>(uf, "BtOk").PerformClick();
	static void Date(UfFileDate uf, DateTime dt) => uf.DtpDate.Value = dt;

	/// <summary>ダイアログを開き、表示されたら act で操作する。以降のボックスには Ans で答える。</summary>
	void Open(Action<UfFileDate> act, FileDateMode mode, string top, params string[] files)
	{
		// Disposes any dialog left by a previous Open, so that the static This the timers poll can
		// only be the new instance.
		UfFileDate.This?.Dispose(); UfFileDateTarget.This?.Dispose(); UfFileDate.This = null; UfFileDateTarget.This = null;
		// Every persisted parameter is reset here, because the dialog writes its settings to the
		// ini even when closed without OK (see SettingsPersist). Without this, one Open's choices
		// would carry into the next.
		P.IniRead = true; P.Date = new DateTime(2000, 1, 1); P.Simple = false; P.Utc = false; P.TextBox = false; P.FileTime = false; P.Test = false; P.OkToClose = true; P.PageIndex = 0;
		P.SetModify = P.SetCreate = P.SetAccess = true; P.Zero = CheckState.Unchecked; P.Current = false; P.CopyFrom = "";
		P.ExifDate = UfFileDate.EExif.Manual; P.ExifShow = false; P.OfsDay = P.OfsHour = P.OfsMin = P.OfsSec = P.OfsMSec = P.OfsMicro = 0;
		P.FoMatch = 0; P.FoWithFolder = P.FoSubFolder = P.FoCreate = false; P.FoNewest = true; P.FName = P.FNameDefault(); P.FNameShow = false;
		// tmAct keeps ticking until Stop, so done makes sure the action runs once.
		bool done = false;
		// Keyed by form and full text. A box shown again with the same text is not answered twice,
		// but a box whose text changed, such as after invalid input, is answered again.
		var seen = new HashSet<(Form, string)>();
		var tmAct = new Timer { Interval = 20 };
		var tmBox = new Timer { Interval = 20 };
		// This runs inside ShowDialog's own message loop. It waits until the dialog is visible,
		// and it closes the dialog when the action left it open, for example when no OK was
		// pressed.
		tmAct.Tick += (s, e) => {
			var uf = UfFileDate.This;
			if (done || uf == null || !uf.Visible) return;
			done = true; tmAct.Stop();
			act(uf);
			if (uf.Visible) uf.Close();
		};
		tmBox.Tick += (s, e) => {
			// The form list is copied first, because pressing a button closes a form and changes
			// OpenForms.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) {
				if (!f.Visible || f is UfFileDate) continue;
				// The caption and every descendant control's text, joined by newlines. This string
				// is what Ans, Boxes and seen all work from.
				string txt = f.Text + "\n" + string.Join("\n", All(f).Select(c => c.Text));
				if (!seen.Add((f, txt))) continue;						// 入力が無効で残ったボックスは表示が変わる
				// The target selection dialog is answered from TgtRb and TgtSub and is not
				// recorded in Boxes.
				if (f is UfFileDateTarget) {
					((RadioButton)All(f).First(c => c.Name == TgtRb)).Checked = true;
					((CheckBox)All(f).First(c => c.Name == "CxSubFolder")).Checked = TgtSub;
					((Button)All(f).First(c => c.Name == "BtOk")).PerformClick();
					continue;
				}
				Boxes.Add(txt);
				// Only the first visible, editable TextBox receives the next Input piece.
				var tb = All(f).OfType<TextBox>().FirstOrDefault(t => !t.ReadOnly && t.Visible);
				if (Input != null && tb != null) { tb.Text = Input.Split('|')[0]; Input = Input.Substring(Input.IndexOf('|') + 1); }
				var bts = All(f).OfType<Button>().Where(b => b.Visible).ToList();
				// Button choice in order: one whose text contains Ans's answer, then one
				// containing OK or 閉じる, then the first visible button. First throws if the form
				// has no visible button.
				string want = Ans(txt);
				(bts.FirstOrDefault(b => want != null && b.Text.Contains(want)) ?? bts.FirstOrDefault(b => b.Text.Contains("OK") || b.Text.Contains("閉じる")) ?? bts.First()).PerformClick();
			}
		};
		// Both timers start before ShowDialog blocks; their ticks then run inside its modal loop.
		tmAct.Start(); tmBox.Start();
		try { UfFileDate.ShowDialog(mode, Tgt, top, files); }
		finally { tmAct.Dispose(); tmBox.Dispose(); }
		// done is still false when the dialog never became visible, for example when ShowDialog
		// returned after a box. The message lists those boxes.
		Assert.True(done, "日時設定が開かなかった: " + string.Join(" / ", Boxes));
	}

	// 1. 入力した日時をファイル/フォルダに設定（簡易/詳細、テキスト/バイナリ/Ticks、UTC）
	[Fact]
	public void SetTypedDate()
	{
		// Simple mode with the date picker sets a file. The text field sets a folder; its seven
		// fraction digits ".1230000" give 123 ms.
		string f = Mk("a.txt"), d = Mk("d", null, true);
		Open(uf => { uf.CxSimple.Checked = true; Date(uf, D1); Ok(uf); }, FileDateMode.Single, null, f);
		Assert.Equal(D1, File.GetLastWriteTime(f));

		var d2 = new DateTime(2019, 5, 6, 7, 8, 9, 123);
		Open(uf => { F<TextBox>(uf, "TbDate").Text = "2019/05/06 07:08:09.1230000"; Ok(uf); }, FileDateMode.Single, null, d);
		Assert.Equal(d2, Directory.GetLastWriteTime(d));
		Assert.Equal(d2, Directory.GetLastAccessTime(d));

		var u = new DateTime(2018, 3, 4, 5, 6, 7, DateTimeKind.Utc);
		// After the UTC menu item, the Ticks field is read as UTC, so the UTC write time matches
		// exactly.
		Open(uf => { Menu(uf, "TsmiUtc"); F<NumericUpDown>(uf, "NudTicks").Value = u.Ticks; Ok(uf); }, FileDateMode.Single, null, f);
		Assert.Equal(u, File.GetLastWriteTimeUtc(f));

		// The binary field takes DateTime.ToBinary of a local time; the access time shows that
		// more than the write time was set.
		Open(uf => { F<NumericUpDown>(uf, "NudBinary").Value = D1.AddDays(1).ToBinary(); Ok(uf); }, FileDateMode.Single, null, f);
		Assert.Equal(D1.AddDays(1), File.GetLastAccessTime(f));
	}

	// 2. 他のファイル/フォルダの日時をコピー
	[Fact]
	public void CopyDates()
	{
		// src is a folder and sf a file, so the copy is tried folder to file, then file to folder.
		string src = Mk("src", D1, true), f = Mk("a.txt"), d = Mk("d", null, true), sf = Mk("s.txt", D1.AddDays(3));
		Open(uf => { Tab(uf, "TpCopy"); uf.TbCopy.Text = src; Ok(uf); }, FileDateMode.Single, null, f);
		Assert.Equal(D1, File.GetLastWriteTime(f));
		Assert.Equal(D1, File.GetLastAccessTime(f));
		Open(uf => { Tab(uf, "TpCopy"); uf.TbCopy.Text = sf; Ok(uf); }, FileDateMode.Single, null, d);
		Assert.Equal(D1.AddDays(3), Directory.GetLastWriteTime(d));
	}

	/// <summary>
	/// Builds a little-endian TIFF block: an 8-byte header, then two 30-byte directories (2-byte
	/// count, two 12-byte entries, 4-byte next offset). The first directory starts at 8 and the
	/// second at 38, so the strings start at 68. Each string is 19 characters plus a null, 20
	/// bytes. That puts mod at 68, org at 88 and dig at 108, matching the offsets in the entries.
	/// </summary>
	static byte[] Jpeg(string mod, string org, string dig)
	{
		var t = new MemoryStream(); var w = new BinaryWriter(t);
		void E(ushort tag, ushort type, uint n, uint v) { w.Write(tag); w.Write(type); w.Write(n); w.Write(v); }
		w.Write(new byte[] { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0 });
		// The first directory points at mod (68) and, with its type-4 entry, at the second
		// directory (38). The second directory points at org (88) and dig (108).
		w.Write((ushort)2); E(306, 2, 20, 68); E(0x8769, 4, 1, 38); w.Write(0u);
		w.Write((ushort)2); E(36867, 2, 20, 88); E(36868, 2, 20, 108); w.Write(0u);
		foreach (var s in new[] { mod, org, dig }) w.Write(Encoding.ASCII.GetBytes(s + "\0"));
		var app1 = Encoding.ASCII.GetBytes("Exif\0\0").Concat(t.ToArray()).ToArray();
		var jpg = new MemoryStream();
		// An 8x8 bitmap is encoded so that the result is a real JPEG image.
		using (var bmp = new System.Drawing.Bitmap(8, 8)) bmp.Save(jpg, System.Drawing.Imaging.ImageFormat.Jpeg);
		byte[] b = jpg.ToArray();
		// Inserts the APP1 segment right after the first two bytes of the JPEG. Its big-endian
		// length counts its own two bytes, hence app1.Length + 2.
		return b.Take(2).Concat(new byte[] { 0xFF, 0xE1, (byte)((app1.Length + 2) >> 8), (byte)(app1.Length + 2) }).Concat(app1).Concat(b.Skip(2)).ToArray();
	}

	// 3. EXIF の日時（デジタル・データ作成、自動、番号入力）
	[Fact]
	public void ExifDates()
	{
		string j = Path.Combine(Dir, "p.jpg");
		File.WriteAllBytes(j, Jpeg("2011:01:01 01:01:01", "2012:02:02 02:02:02", "2013:03:03 03:03:03"));
		string n = Mk("n.txt");
		Open(uf => { Tab(uf, "TpExif"); F<RadioButton>(uf, "RbDigitized").Checked = true; Ok(uf); }, FileDateMode.Single, null, j);
		Assert.Equal(new DateTime(2013, 3, 3, 3, 3, 3), File.GetLastWriteTime(j));
		// 7 and x are each rejected with an invalid-number box, and 3 is accepted; the assertions
		// show that 3 selects the 2012 string.
		Input = "7|x|3";
		Open(uf => { Tab(uf, "TpExif"); Ok(uf); }, FileDateMode.Single, null, j);
		Assert.Equal(new DateTime(2012, 2, 2, 2, 2, 2), File.GetLastWriteTime(j));
		Assert.Equal(2, Boxes.Count(b => b.Contains("無効な番号です。")));
		File.SetLastWriteTime(j, D1); Input = "0";								// 日時のない番号では設定しない
		Open(uf => { Tab(uf, "TpExif"); Ok(uf); }, FileDateMode.Single, null, j);
		Assert.Equal(D1, File.GetLastWriteTime(j));
		Input = null;
		// In CmdLine mode with an image and a text file, Auto takes the 2011 string for the image
		// and reports n as a non-image file.
		Open(uf => { Tab(uf, "TpExif"); F<RadioButton>(uf, "RbAuto").Checked = true; Ok(uf); }, FileDateMode.CmdLine, Dir, j, n);
		Assert.Equal(new DateTime(2011, 1, 1, 1, 1, 1), File.GetLastWriteTime(j));
		Assert.Contains(Boxes, b => b.Contains("非画像ファイル"));
	}

	// 4. ファイル名の日時（位置、文字数、書式、UTC）
	[Fact]
	public void FileNameDate()
	{
		// In the 1-based numbering, position 5 skips "IMG_", and length 15 covers
		// "20200102_030405", which the format parses as UTC.
		string f = Mk("IMG_20200102_030405.txt");
		Open(uf => {
			Tab(uf, "TpFName");
			F<NumericUpDown>(uf, "NudFName").Value = 5; F<ComboBox>(uf, "CmFName").SelectedIndex = 1; F<NumericUpDown>(uf, "NudFNameL").Value = 15;
			F<TextBox>(uf, "TbFName").Text = "yyyyMMdd_HHmmss"; F<CheckBox>(uf, "CxFNameUtc").Checked = true;
			Ok(uf);
		}, FileDateMode.Single, null, f);
		Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc), File.GetLastWriteTimeUtc(f));
	}

	// 5. オフセットの加算/減算（ファイルとフォルダ）
	[Fact]
	public void OffsetDates()
	{
		// The manual date equals D1, yet the offset of one day is still applied to both the file
		// and the folder.
		string f = Mk("a.txt", D1), d = Mk("d", D1, true);
		Open(uf => { Date(uf, D1); F<CheckBox>(uf, "CxCreate").Checked = false; Tab(uf, "TpOffset"); F<NumericUpDown>(uf, "NudOfsDay").Value = 1; Ok(uf); }, FileDateMode.CmdLine, Dir, f, d);	// 手動の日時と同じでも
		Assert.Equal(D1.AddDays(1), File.GetLastWriteTime(f));
		Assert.Equal(D1.AddDays(1), Directory.GetLastWriteTime(d));
		// The 2030 manual date lies in the future, but no future-date box appears, because the
		// offset mode ignores it.
		Open(uf => { Date(uf, new DateTime(2030, 1, 1)); Tab(uf, "TpOffset"); F<RadioButton>(uf, "RbOfsSub").Checked = true; F<NumericUpDown>(uf, "NudOfsHour").Value = 2; Ok(uf); }, FileDateMode.Single, null, d);
		Assert.DoesNotContain(Boxes, b => b.Contains("未来"));				// 手動の日時は問わない
		Assert.Equal(D1.AddDays(1).AddHours(-2), Directory.GetLastWriteTime(d));
		Assert.Equal(D1.AddDays(1).AddHours(-2), Directory.GetLastAccessTime(d));
	}

	// 6. フォルダの日時を中身の最新/最古の日時に（フォルダを含む、サブフォルダ、名前フィルタ）
	[Fact]
	public void FolderFromContents()
	{
		// Layout: a.txt at D1, b.txt at D1+4y, and sub holding c.txt at D1+9y. Sub's write time is
		// set to D1-2y after c.txt is created, because creating c.txt changes it.
		string top = Mk("top", null, true);
		Mk("top/a.txt", D1); Mk("top/b.txt", D1.AddYears(4)); Mk("top/sub", null, true); Mk("top/sub/c.txt", D1.AddYears(9));
		Directory.SetLastWriteTime(Path.Combine(top, "sub"), D1.AddYears(-2));
		void Run(Action<UfFileDate> a) => Open(uf => { Tab(uf, "TpFolder"); a(uf); Ok(uf); }, FileDateMode.Single, null, top);
		// By default the newest direct file wins (b.txt). Adding subfolders reaches c.txt. Oldest
		// with folders included picks sub itself. The ^b filter leaves only b.txt.
		Run(uf => { });
		Assert.Equal(D1.AddYears(4), Directory.GetLastWriteTime(top));
		Run(uf => F<CheckBox>(uf, "CxFoSub").Checked = true);
		Assert.Equal(D1.AddYears(9), Directory.GetLastWriteTime(top));
		Run(uf => { F<RadioButton>(uf, "RbFoOldest").Checked = true; F<CheckBox>(uf, "CxFoWithFolder").Checked = true; });
		Assert.Equal(D1.AddYears(-2), Directory.GetLastWriteTime(top));
		Run(uf => { F<RadioButton>(uf, "RbFoOldest").Checked = true; F<ComboBox>(uf, "CmFoMatch").SelectedIndex = 1; F<TextBox>(uf, "TbFoMatch").Text = "^b"; });
		Assert.Equal(D1.AddYears(4), Directory.GetLastWriteTime(top));
	}

	// 7. 複数の対象：フォルダの中身（サブを含む）、ドロップ、本体の全ファイル設定
	[Fact]
	public void SeveralTargets()
	{
		string top = Mk("top", null, true), s1 = Mk("top/s1", null, true), s2 = Mk("top/s1/s2", null, true);
		string a = Mk("top/a.txt", D1), b = Mk("top/s1/s2/b.txt", D1);
		// Folder times are set after the files are made, because creating the files changes the
		// folders' write times.
		foreach (var d in new[] { s2, s1, top }) Directory.SetLastWriteTime(d, D1);
		var d2 = D1.AddDays(-10);
		// A folder given in CmdLine mode dates every file at any depth but leaves the folders at
		// D1.
		Open(uf => { Date(uf, d2); Ok(uf); }, FileDateMode.CmdLine, null, top);		// -fd フォルダ
		Assert.Equal(d2, File.GetLastWriteTime(a));
		Assert.Equal(d2, File.GetLastWriteTime(b));
		Assert.Equal(D1, Directory.GetLastWriteTime(s2));								// フォルダは対象外
		Assert.Equal(D1, Directory.GetLastWriteTime(top));

		Open(uf => {
			// The drop replaces the initial target b, which keeps d2, with a and s1. The handler
			// is called directly with a null sender.
			var data = new DataObject(DataFormats.FileDrop, new[] { a, s1 });
			Call(uf, "LaDirLaFileDragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			Date(uf, D1); Ok(uf);
		}, FileDateMode.Single, null, b);
		Assert.Equal(D1, File.GetLastWriteTime(a));
		Assert.Equal(D1, Directory.GetLastWriteTime(s1));
		Assert.Equal(d2, File.GetLastWriteTime(b));

		Tgt = "ファイル";
		Open(uf => { Date(uf, d2); Ok(uf); }, FileDateMode.AllFile, top, a, b);
		Assert.Equal(d2, File.GetLastWriteTime(a));
		Assert.Contains(Boxes, x => x.Contains("2 ファイルを設定しました"));
	}

	// 8. テスト・モードと確認（未来の日時、対象なし、読み取り専用）
	[Fact]
	public void TestModeAndQuestions()
	{
		string f = Mk("a.txt", D1);
		// Test mode reports the result in a box and leaves the file unchanged.
		Open(uf => { F<CheckBox>(uf, "CxTest").Checked = true; Date(uf, D1.AddDays(5)); Ok(uf); }, FileDateMode.Single, null, f);
		Assert.Equal(D1, File.GetLastWriteTime(f));
		Assert.Contains(Boxes, b => b.Contains("日時設定 テスト結果") && b.Contains("成功・ファイル"));

		Ans = t => t.Contains("未来") ? "いいえ" : null;
		Open(uf => { Date(uf, DateTime.Now.AddYears(1)); Ok(uf); }, FileDateMode.Single, null, f);
		Assert.Equal(D1, File.GetLastWriteTime(f));

		// For a read-only file the answer clears the attribute, sets the date and restores the
		// attribute. The next Open shows that the attribute is restored even when the date is
		// already equal.
		Ans = t => t.Contains("読み取り専用") ? "解除し戻す" : null;
		File.SetAttributes(f, FileAttributes.ReadOnly);
		Open(uf => { Date(uf, D1.AddDays(1)); Ok(uf); }, FileDateMode.Single, null, f);
		Assert.Equal(D1.AddDays(1), File.GetLastWriteTime(f));
		Assert.True(File.GetAttributes(f).HasFlag(FileAttributes.ReadOnly));
		Open(uf => { Date(uf, D1.AddDays(1)); F<CheckBox>(uf, "CxCreate").Checked = false; Ok(uf); }, FileDateMode.Single, null, f);	// 既に同じ日時でも戻す
		Assert.True(File.GetAttributes(f).HasFlag(FileAttributes.ReadOnly));

		Ans = t => t.Contains("対象がなくなりました") ? "はい" : null;
		string g = Mk("g.txt");
		// The target is deleted inside the action, before OK, so the dialog reports that the
		// target is gone.
		Open(uf => { File.Delete(g); Ok(uf); }, FileDateMode.Single, null, g);
		Assert.Contains(Boxes, b => b.Contains("対象がなくなりました"));
	}

	// 9. 現在値とコピー元の日時をクリップボードへ
	[Fact]
	public void CopyToClipboard()
	{
		string f = Mk("a.txt", D1), src = Mk("s.txt", D1.AddDays(1));
		string cur = null, from = null;
		Open(uf => {
			Menu(uf, "TsmiCopy"); cur = Clipboard.GetText();
			Tab(uf, "TpCopy"); uf.TbCopy.Text = src; Menu(uf, "TsmiCopyFrom"); from = Clipboard.GetText();
		}, FileDateMode.Single, null, f);
		Assert.StartsWith(f + "\r\n更新日時 2020/01/02 ", cur);
		Assert.Contains("アクセス日時 2020/01/02 ", cur);
		Assert.StartsWith(src + "\r\n更新日時 2020/01/03 ", from);
	}

	// 10. 設定は自身の ini（<ini 名>Date.ini）に保存され、次回に戻る
	[Fact]
	public void SettingsPersist()
	{
		string f = Mk("a.txt");
		// The dialog closes without OK, yet the settings still reach the ini. PageIndex ends at 4
		// because TpOffset was the last tab chosen. The regex allows 3 to be written with
		// decimals.
		Open(uf => { Tab(uf, "TpExif"); F<RadioButton>(uf, "RbOriginal").Checked = true; Tab(uf, "TpOffset"); F<NumericUpDown>(uf, "NudOfsDay").Value = 3; }, FileDateMode.Single, null, f);
		Assert.Matches(@"Offset=False,True,Indeterminate,3(\.0+)?,", File.ReadAllText(P.PathIni));
		// The values are cleared before re-reading, so the assertions prove that they came from
		// the file.
		P.ExifDate = UfFileDate.EExif.Manual; P.OfsDay = 0; P.PageIndex = 0;
		P.Read(P.PathIni, false, out string err);
		Assert.Null(err);
		Assert.Equal(UfFileDate.EExif.Original, P.ExifDate);
		Assert.Equal(3m, P.OfsDay);
		Assert.Equal(4, P.PageIndex);
		// IniPath derives from Param.sIni plus "Date.ini". The old value is restored, so later
		// tests are not affected.
		string old = NsFindFile.Param.sIni;
		NsFindFile.Param.sIni = "X";
		Assert.EndsWith("XDate.ini", UfFileDate.IniPath());
		NsFindFile.Param.sIni = old;
	}
}
