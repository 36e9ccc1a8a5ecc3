/*
 * Keeps the date-setting form's controls in step with its settings and with the file system. It
 * sets spin-box steps, date formats, the time-zone label, simple or full layout and menu
 * visibility, and saves control state into the static UfFileDate.Param. It also checks that the
 * target still exists, gathers the files and folders to change, and reads a copy-source file's
 * timestamps. SetUtc converts Date, then calls SetDate and GetCopy, so copied times follow the UTC
 * setting. SetFileTime and SetTbDateText set IgnoreEvent while they change controls and then
 * restore the saved value.
 */
using System;
using System.Windows.Forms;
using Drawing = System.Drawing;
using IO = System.IO;
namespace NsFindFile
{
	internal partial class UfFileDate : Form
	{
		// リアルタイム設定 要時間短縮

		private void SetNudIncrement()
		{
			// Steps are measured as tick differences from DateTime.MinValue. Checked gives 60 s =
			// 600,000,000 ticks. Indeterminate gives 1 s = 10,000,000 ticks. The up/down option
			// gives 1 ms = 10,000 ticks.
			var dt = DateTime.MinValue;
			var zero = this.CxZero.CheckState;
			if (zero != CheckState.Unchecked) {
				long inc = dt.AddSeconds(zero == CheckState.Checked ? 60 : 1).Ticks - dt.Ticks;
				this.NudBinary.Increment = inc;
				this.NudTicks.Increment = inc;
			} else if (this.CxUpDown.Checked) {
				long inc = dt.AddMilliseconds(1).Ticks - dt.Ticks;
				this.NudBinary.Increment = inc;
				this.NudTicks.Increment = inc;
			} else {
				// Otherwise each spin step is one unit, which is 100 ns for both Ticks and
				// FileTime.
				this.NudBinary.Increment = Decimal.One;
				this.NudTicks.Increment = Decimal.One;
			}
		}

		// 設定

		internal void FormatChanged()
		{
			// The checked menu item selects the shared Find format; otherwise the form's own
			// constant is used. The file-date labels are then redrawn in the new format.
			this.DtpDate.CustomFormat = Find.DtpFormat(this.TsmiFormat.Checked ? Find.sDateFmt : UfFileDate.csDateFmt);
			this.SetLaFileDateText(null);
		}
		/// <summary>
		/// Static entry point for callers without an instance; it does nothing while no form is
		/// open.
		/// </summary>
		internal static void FormatChangedS()
		{
			if (UfFileDate.This != null) {
				UfFileDate.This.FormatChanged();
			}
		}

		/// <summary>
		/// Returns true only if the target still exists and is still the same kind, file or folder,
		/// as Dir records. In every other case it beeps and asks whether to close. If the user
		/// declines, the form switches to its no-target state, and false is returned.
		/// </summary>
		private bool ExistsTarget()
		{
			if (this.NoTarget) {
				return false;
			}
			// Refresh is needed so the check sees the current file system and not a cached state.
			this.InfoExists.Refresh();	// 存在のみ判定する（プロパティーを取得すると例外になる）
			string path = this.InfoExists.FullName;
			string msg;
			// The code treats Attributes equal to -1 as "path no longer exists".
			if (this.InfoExists.Attributes == (IO.FileAttributes)(-1)) {
				System.Media.SystemSounds.Beep.Play();
				msg = Target(path) + "対象がなくなりました。日時設定を閉じますか？";
				if (Library.MsgBoxA.MBox(this, msg, this.Text, Library.MsgBoxA.MBBtns.YesNo, Library.MsgBoxA.MBIcon.Question) == DialogResult.Yes) {
					this.Close();
				} else {
					this.SetTargetExists(false);
				}
				return false;
			}
			// Info is null once the target has been dropped; then existence alone is enough.
			IO.FileInfo info = this.Info;
			if (info == null) {
				return true;
			}
			bool dir = info.Attributes.HasFlag(IO.FileAttributes.Directory);
			if (dir == this.Dir) {
				return true;
			}
			msg = Target(this.FilePath) + "対象がフォルダ" + (this.Dir ? "でなくなりました。" : "に変わりました。") + "\r\n日時設定を閉じますか？";
			System.Media.SystemSounds.Beep.Play();
			if (Library.MsgBoxA.MBox(this, msg, this.Text, Library.MsgBoxA.MBBtns.YesNo, Library.MsgBoxA.MBIcon.Question) == DialogResult.Yes) {
				this.Close();
			} else {
				this.SetTargetExists(false);
			}
			return false;
		}

		/// <summary>
		/// With false, it clears every target label, disables the info buttons and drops Info. In
		/// both cases it sets the label background, enables or disables the TargetExists controls,
		/// updates NoTarget and re-evaluates the OK button.
		/// </summary>
		private void SetTargetExists(bool exist)
		{
			if (!exist) {       // 直接 LaFile にエラー表示しているため、必要ならTextを戻す
				this.Text = UfFileDate.csThisName;
				this.LaDir.Text = UfFileDate.LaDirText;
				this.LaFile.Text = UfFileDate.LaFileText;
				this.LaModify.ResetText();
				this.LaCreate.ResetText();
				this.LaAccess.ResetText();
				this.LaExifMod.ResetText();
				this.LaExifDig.ResetText();
				this.LaExifOrg.ResetText();
				foreach (var bt in this.BtInfos) {
					bt.Enabled = false;
				}
				this.Info = null;
			}
			var color = exist ? Drawing.Color.Transparent : UfFileDate.LaDirFileBg;
			this.LaDir.BackColor = color;
			this.LaFile.BackColor = color;
			foreach (var cx in UfFileDate.TargetExists) {
				cx.Enabled = exist;
			}
			this.NoTarget = !exist;
			this.SetEnabledBtOk();
		}

		/// <summary>
		/// Adds paths to LsFiles. A null subf means this folder only; true or false means recurse,
		/// and only true also adds the subfolders themselves. A false result means the user chose
		/// to stop, and it propagates up through every level.
		/// </summary>
		private bool EnumFiles(string dir, bool? subf)
		{
			bool sub = subf != null;

			IO.DirectoryInfo di;
			try {
				di = new IO.DirectoryInfo(dir);
			} catch (Exception ex) {
				if (!this.IgnInfoError) {
					string msg = "フォルダ情報を取得できません。\r\n\r\n" + ex.Message;
					if (sub) {
						msg += "\r\n\r\nこのフォルダをスキップして継続しますか？" +
							"\r\n\r\n（Shift+ では以降確認せずに同様に扱います）";
					}
					// For a single folder the box only offers OK, so any error stops the
					// enumeration. Under recursion, Yes skips this folder and No stops everything.
					if (Library.MsgBoxA.MBox(this, msg, this.Text, sub ? Library.MsgBoxA.MBBtns.YesNo : Library.MsgBoxA.MBBtns.OK) != DialogResult.Yes) {
						return false;
					}
					// Holding Shift while answering sets the flag. Later errors of the same kind
					// are then skipped silently.
					this.IgnInfoError = this.ModKeyAll();
				}
				return true;
			}

			// On the folder tab only folders are targets, so files are never listed.
			bool fo = this.TcFileDate.SelectedTab == this.TpFolder;

			if (!fo) {      // フォルダ・タブが表示中なら、設定対象はフォルダのみ
				IO.FileInfo[] fis;
				try {
					fis = di.GetFiles();
				} catch (Exception ex) {
					if (!this.IgnEnumError) {
						string msg = "フォルダ内のファイルを列挙できません。\r\n\r\n" + ex.Message;
						if (sub) {
							msg += "\r\n\r\nこのフォルダをスキップして継続しますか？" +
								"\r\n\r\n（Shift+ では以降確認せずに同様に扱います）";
						}
						if (Library.MsgBoxA.MBox(this, msg, this.Text, sub ? Library.MsgBoxA.MBBtns.YesNo : Library.MsgBoxA.MBBtns.OK) != DialogResult.Yes) {
							return false;
						}
						this.IgnEnumError = this.ModKeyAll();
					}
					return true;
				}
				foreach (IO.FileInfo fi in fis) {
					this.LsFiles.Add(fi.FullName);
				}
				if (!sub) {
					return true;
				}
			}

			string[] dirs;
			try {
				dirs = IO.Directory.GetDirectories(dir);
			} catch (Exception ex) {
				if (!this.IgnEnumSubErr) {
					string msg = "フォルダ内のサブフォルダを列挙できません。\r\n\r\n" + ex.Message;
					if (sub) {
						msg += "\r\n\r\nこのサブフォルダをスキップして継続しますか？" +
							"\r\n\r\n（Shift+ では以降確認せずに同様に扱います）";
					}
					if (Library.MsgBoxA.MBox(this, msg, this.Text, sub ? Library.MsgBoxA.MBBtns.YesNo : Library.MsgBoxA.MBBtns.OK) != DialogResult.Yes) {
						return false;
					}
					this.IgnEnumSubErr = this.ModKeyAll();
				}
				return true;
			}

			if (dirs.Length == 0) {
				return true;
			}

			if (fo) {
				// フォルダ・タブが表示中なら、設定対象はフォルダのみ
				var list = new System.Collections.Generic.List<string>();
				foreach (var d in dirs) {
					// When FoMatchIndex is not 2, every subfolder is kept. When it is 2, a folder
					// is kept only if it matches the include pattern (when one is set) and does
					// not match the exclude pattern (when one is set).
					if (this.FoMatchIndex != 2 ||
						((this.FoPatt == null || this.FoIsMatch(d, true, this.FoPatt)) &&
						(this.FoPattExc == null || !this.FoIsMatch(d, true, this.FoPattExc)))
					) {
						list.Add(d);
					}
				}
				this.LsFiles.AddRange(list);
				// Recursion follows only the kept folders, so an excluded folder's whole subtree
				// is skipped.
				dirs = list.ToArray();
			} else if (subf == true) {
				// When subf is false, subfolders contribute only their files.
				this.LsFiles.AddRange(dirs);
			}

			if (!sub) {
				return true;
			}
			// Depth-first: the first false from any level ends the whole walk.
			foreach (string d in dirs) {
				if (!this.EnumFiles(d, subf)) {
					return false;
				}
			}
			return true;
		}

		// Switch

		private void SetSimple()
		{
			bool sim = this.CxSimple.Checked;
			var tcTp = this.TcFileDate.TabPages;
			if (sim) {
				foreach (TabPage t in this.TpsExManual) {
					if (t != this.TpManual) {
						tcTp.Remove(t);
					}
				}
			} else if (tcTp.Count == 1) {
				// Pages are restored only when just one page remains, so repeated calls don't add
				// them twice.
				tcTp.AddRange(this.TpsExManual);
			}
			bool vis = !sim;
			// The alternate date format is turned off in simple mode, and also when oFindFile is
			// null.
			if (sim || UfFileDate.oFindFile == null) {
				this.TsmiFormat.Checked = false;
			}
			foreach (Control c in this.Simple) {
				if (c is Library.NumericUpDownB nud) {
					nud.Visible = vis;
				} else {
					c.Visible = vis;
				}
			}
			// In simple mode the panel shrinks to the date picker plus equal margins. For example,
			// a picker at Left 8 and width 200 gives a panel width of 216.
			this.PnDate.Size = vis ? this.PnDateFullSize :
				new Drawing.Size(this.DtpDate.Width + this.DtpDate.Left * 2, this.DtpDate.Height + this.DtpDate.Top * 2);
			if (sim) {
				if (UfFileDate.Param.Utc) {
					UfFileDate.Param.Utc = false;
					this.SetUtc();		// 次の [日時] の更新に影響するので必要
				}
				this.CxCurrent.Checked = false;
				this.CxAccess.Checked = false;
			}
			if (this.TbDate.Visible) {
				this.SetTbDateText(this.Date, true);
			}
			// The handler is called directly so that controls depending on CxAccess update after
			// it was changed above.
			this.CxSetCheckedChanged(this.CxAccess, null);
			this.SetLaFileDateText(null);
		}

		private void SetVisibleTsmi()
		{
			// Menu items depend on the selected tab and on simple mode. The file-time, hex and UTC
			// items appear only in full mode.
			bool sim = this.CxSimple.Checked;
			var selTp = this.TcFileDate.SelectedTab;
			bool tpMan = selTp == this.TpManual;
			bool tpCp = selTp == this.TpCopy;
			bool tpFo = selTp == this.TpFolder;
			this.TsmiCopyFrom.Visible = tpCp;
			this.TsmiLoadManual.Visible = tpCp;
			this.TsmiTextBox.Visible = tpMan;
			this.TsmiUtc.Visible = !sim;
			bool vis = !sim && tpMan;
			this.TsmiHex.Visible = vis;
			this.TsmiFileTime.Visible = vis;
			this.TsmiFormat.Visible = !sim && UfFileDate.oFindFile != null;
			this.TsmiFoCase.Visible = !sim && tpFo;
			this.TsmiFoDelim.Visible = !sim && tpFo;
		}

		// 設定 のコピー元

		private void GetCopy(out bool copy, out DateTime mod, out DateTime cre, out DateTime acs, out string err, out string errS)
		{
			// Outputs start at default, so callers get empty times when the copy tab is not
			// selected. err holds the long message and errS the short one.
			err = null;
			errS = null;
			mod = default(DateTime);
			cre = default(DateTime);
			acs = default(DateTime);
			copy = this.TcFileDate.SelectedTab == this.TpCopy;
			if (copy) {
				try {
					var path = this.TbCopy.Text;
					// One pair of matching quotes is removed only when the text is longer than 2
					// characters, so "C:\a" becomes C:\a.
					if (path.Length > 2) {
						if ((path[0] == '"' && path[path.Length - 1] == '"') ||
							(path[0] == '\'' && path[path.Length - 1] == '\'')) {
							path = path.Substring(1, path.Length - 2);
						}
					}
					if (string.IsNullOrEmpty(path)) {
						err = "「" + this.LaCopyFrom.Text + "」が指定されていません。" +
							"\r\n\r\nエクスプローラー等からドラッグしてテキスト・ボックスにドロップするか、［" + this.BtFile.Text + "］［" + this.BtFolder.Text + "］を押して表示するダイアログから選択するか、" +
							"または、パスをテキスト・ボックスに直接入力します。";
						errS = "日時元の指定なし";
						this.SetCopyError("指定がありません。");
						return;
					}
					IO.FileInfo fi;
					try {
						fi = new IO.FileInfo(path);
					} catch (Exception ex) {
						err = "「" + this.LaCopyFrom.Text + "」のファイル情報を取得できません。\r\n\r\n" + ex.Message;
						errS = "日時元の指定不正";
						this.SetCopyError("ファイル情報を取得できません。" + ex.Message);
						return;
					}
					if (fi.Attributes == (IO.FileAttributes)(-1)) {
						err = "「" + this.LaCopyFrom.Text + "」が見つかりません。";
						errS = "日時元が見つからない";
						this.SetCopyError("ファイル/フォルダが見つかりません。");
						return;
					}
					// In these modes the source must not be the target itself. The path comparison
					// ignores case.
					if (this.Mode == FileDateMode.Single || this.Mode == FileDateMode.CmdLine) {
						if (this.Info != null && string.Compare(fi.FullName, this.Info.FullName, true) == 0) {
							err = "「" + this.LaCopyFrom.Text + "」に設定する対象が指定されています。";
							errS = "日時元が設定対象と同一";
							this.SetCopyError("設定する対象が指定されています。");
							return;
						}
					}
					// Times are read in UTC or local time to match the form's current mode.
					bool utc = UfFileDate.Param.Utc;
					mod = utc ? fi.LastWriteTimeUtc : fi.LastWriteTime;
					cre = utc ? fi.CreationTimeUtc : fi.CreationTime;
					acs = utc ? fi.LastAccessTimeUtc : fi.LastAccessTime;
				} finally {
					bool b = err == null;
					this.PnCopy.Enabled = b;
					this.LaCpMD.Text = b ? DateStr(mod, null) : null;
					this.LaCpCD.Text = b ? DateStr(cre, null) : null;
					this.LaCpAD.Text = b ? DateStr(acs, null) : null;
				}
			}
			// Reached only on success or when the copy tab is not selected, so the error display
			// is cleared.
			this.SetCopyError(null);
		}

		private void SetCopyError(string err)
		{
			string text;
			// When drag-and-drop is off and the box is blank, the guidance text is shown instead
			// of the error, and without the attention colour. PnCopy is visible only while no text
			// is shown.
			if (!UfFileDate.Param.DragDrop && string.IsNullOrEmpty(this.TbCopy.Text.Trim())) {
				text = this.LaCopyInfText;
				err = null;
			} else {
				text = err;
			}
			this.LaCopyInf.Text = text;
			this.PnCopy.Visible = string.IsNullOrEmpty(text);
			this.LaCopyInf.BackColor = err != null ? this.ColorAttention() : Drawing.Color.Transparent;
		}

		private Drawing.Color ColorAttention()
		{
			return Drawing.SystemColors.GradientActiveCaption;
		}

		// パラメーターを保存

		private void SaveParam()
		{
			if (!UfFileDate.PosP) {
				// Saves the form's centre. For example, Location (100,50) and size 400×300 give
				// (300,200). This is skipped when PosP is set.
				UfFileDate.Param.Pos = this.Location + new Drawing.Size(this.Width / 2, this.Height / 2);
			}
			UfFileDate.Param.Simple = this.CxSimple.Checked;
			UfFileDate.Param.PageIndex = this.TcFileDate.SelectedIndex;
			UfFileDate.Param.Format = this.TsmiFormat.Checked;
			UfFileDate.Param.OkToClose = this.TsmiOkToClose.Checked;
			UfFileDate.Param.UpDown = this.CxUpDown.Checked;
			UfFileDate.Param.Zero = this.CxZero.CheckState;
			UfFileDate.Param.Date = this.Date;
			UfFileDate.Param.CopyFrom = this.TbCopy.Text;
			// If no radio button is checked, the previously saved value is kept.
			UfFileDate.Param.ExifDate = this.RbManual.Checked ? UfFileDate.EExif.Manual :
				this.RbAuto.Checked ? UfFileDate.EExif.Auto :
				this.RbModify.Checked ? UfFileDate.EExif.Modify :
				this.RbDigitized.Checked ? UfFileDate.EExif.Digitized :
				this.RbOriginal.Checked ? UfFileDate.EExif.Original
				: UfFileDate.Param.ExifDate;
			UfFileDate.Param.ExifShow = this.CxExifShow.Checked;
			this.SaveFNameStgs(UfFileDate.Param.FName);
			UfFileDate.Param.FNameShow = this.CxFNameShow.Checked;
			UfFileDate.Param.OfsSubtract = this.RbOfsSub.Checked;
			UfFileDate.Param.OfsNegative = this.CxOfsNegative.Checked;
			UfFileDate.Param.OfsDecPoint = this.CxOfsDecPoint.CheckState;
			UfFileDate.Param.OfsDay = this.NudOfsDay.Value;
			UfFileDate.Param.OfsHour = this.NudOfsHour.Value;
			UfFileDate.Param.OfsMin = this.NudOfsMin.Value;
			UfFileDate.Param.OfsSec = this.NudOfsSec.Value;
			UfFileDate.Param.OfsMSec = this.NudOfsMSec.Value;
			UfFileDate.Param.OfsMicro = this.NudOfsMicro.Value;
			UfFileDate.Param.SetModify = this.CxModify.Checked;
			UfFileDate.Param.SetCreate = this.CxCreate.Checked;
			UfFileDate.Param.SetAccess = this.CxAccess.Checked;
			UfFileDate.Param.SetTo = this.CxSetTo.CheckState;
			UfFileDate.Param.SetToThreeState = this.CxSetTo.ThreeState;
			UfFileDate.Param.IndModify = this.IndMod;
			UfFileDate.Param.IndCreate = this.IndCre;
			UfFileDate.Param.IndAccess = this.IndAcs;
			UfFileDate.Param.Current = this.CxCurrent.Checked;
			UfFileDate.Param.Test = this.CxTest.Checked;
			UfFileDate.Param.ShowTest = this.CxTest.Visible;
			UfFileDate.Param.FoCreate = this.RbFoCre.Checked;
			UfFileDate.Param.FoWithFolder = this.CxFoWithFolder.Checked;
			UfFileDate.Param.FoNewest = this.RbFoNewest.Checked;
			UfFileDate.Param.FoSubFolder = this.CxFoSub.Checked;
		}

		private void SetFileTime()
		{
			bool ft = UfFileDate.Param.FileTime;
			this.TsmiFileTime.Checked = ft;
			this.LaTicks.Text = ft ? "FileTime" : "Ticks";
			bool saveIgn = this.IgnoreEvent;
			this.IgnoreEvent = true;
			// FileTime mode allows 0 up to MaxValue as FileTime; Ticks mode uses the full tick
			// range. Both are set while events are ignored, so the limit changes don't trigger
			// handlers.
			this.NudTicks.Minimum = ft ? Decimal.Zero : DateTime.MinValue.Ticks;
			this.NudTicks.Maximum = ft ? DateTime.MaxValue.ToFileTime() : DateTime.MaxValue.Ticks;
			if (ft) {
				// Dates before the FileTime epoch cannot be shown as FileTime, so Date is raised
				// to it.
				var dt = DateTime.FromFileTime(0);
				if (this.Date < dt) {
					this.Date = dt;
				}
			}
			this.SetDate(this.Date, false);
			this.SetNudIncrement();
			// The saved value is restored, not false, so calls from inside another ignored section
			// keep ignoring events.
			this.IgnoreEvent = saveIgn;
		}

		private void SetHexadecimal()
		{
			bool hex = UfFileDate.Param.Hexadecimal;
			this.TsmiHex.Checked = hex;
			this.NudBinary.Hexadecimal = hex;
			this.NudTicks.Hexadecimal = hex;
		}

		private void SetUtc()
		{
			bool utc = UfFileDate.Param.Utc;
			this.TsmiUtc.Checked = utc;
			string id;
			string txt;
			if (utc) {
				id = TimeZoneInfo.Utc.Id;
				txt = "協定世界時";
			} else {
				// The short name and the display name are computed once and cached. TimeChanged
				// clears the cache so they are rebuilt.
				if (UfFileDate.Tz == null) {
					var id2 = TimeZoneInfo.Local.Id;
					UfFileDate.Tz = (id2 == "Tokyo Standard Time" || id2 == "Japan Standard Time") ? "JST" : "local";
					UfFileDate.TzName = TimeZoneInfo.Local.DisplayName;
				}
				id = UfFileDate.Tz;
				txt = UfFileDate.TzName;
			}
			this.LaUtc.Text = id;
			this.TtGeneral.SetToolTip(this.LaUtc, txt);     // タイムゾーン情報を指定
			if (utc) {
				// Date is converted only when its Kind differs from the mode, so repeated calls
				// don't shift the time twice.
				if (this.Date.Kind == DateTimeKind.Local) {
					this.Date = this.Date.ToUniversalTime();
				}
			} else {
				if (this.Date.Kind != DateTimeKind.Local) {
					this.Date = this.Date.ToLocalTime();
				}
			}
			this.SetDate(this.Date, false);
			this.SetLaFileDateText(null);
			bool copy;
			DateTime mod, cre, acs;
			string err, errS;
			// The copy source is reread so its displayed times follow the new mode; the outputs
			// are discarded.
			this.GetCopy(out copy, out mod, out cre, out acs, out err, out errS);
		}

		internal void TimeChanged()
		{
			var now = TimeZoneInfo.Local;
			// A change is detected only through BaseUtcOffset, comparing it against the offset
			// stored in UfFindFile.TzInfo.
			if (now.BaseUtcOffset != UfFindFile.TzInfo.BaseUtcOffset) {
				UfFileDate.Tz = null;
				if (!UfFileDate.Param.Utc) {
					this.SetUtc();
				}
				// Passing 0 ms means the status message stays until it is replaced or cleared.
				this.SetStatus(string.Format("タイムゾーン変更 {0}", ++UfFileDate.TzChanged), null, 0);
			}
			// The stored zone is updated here only when oFindFile is null.
			if (UfFileDate.oFindFile == null) {
				UfFindFile.TzInfo = now;
			}
		}

		private void SetTbDateText(DateTime date, bool ignoreEvent)
		{
			bool saveIgn = this.IgnoreEvent;
			if (ignoreEvent) {
				this.IgnoreEvent = true;
			}
			// Simple mode drops the fraction; full mode shows all 7 fractional digits, one per 100
			// ns.
			this.TbDate.Text = date.ToString(this.CxSimple.Checked ? "yyyy/MM/dd HH:mm:ss" : "yyyy/MM/dd HH:mm:ss.fffffff");
			if (ignoreEvent) {
				this.IgnoreEvent = saveIgn;
			}
		}

		// 曜日を自動補正する

		internal static bool DateTimeTryParse(string text, out DateTime date, out string err)
		{
			string t = text;
			int i = t.IndexOfAny(UfFileDate.caWeek);
			if (i >= 0) {
				// A weekday character that is the last character, or not followed later by "曜日",
				// gets "曜日" appended to every occurrence of it before parsing.
				if (i == t.Length - 1 || t.IndexOf("曜日", i + 1) == -1) {
					string s = t.Substring(i, 1);
					t = t.Replace(s, s + "曜日");
				}
			}
			bool b = DateTime.TryParse(t, out date);
			err = b ? null : "日時書式が不正です。";
			// On failure, parsing is retried with the weekday character and the character before
			// it removed. If that succeeds, err reports a weekday mismatch, but the result is
			// still false while date holds the parsed value.
			if (!b && i >= 0) {
				// 曜日が不正かも知れないので、それを取り除いて再試行する
				t = (i == 0 ? null : text.Substring(0, i - 1)) + text.Substring(i + 1);
				if (DateTime.TryParse(t, out date)) {
					err = "曜日が合いません。";
				}
			}
			return b;
		}

		private void SetStatus(string sts, object tag = null, int msec = 0)
		{
			if (sts == null) {
				this.ClearStatus();
			} else {
				this.TmStatus.Stop();
				this.LaStatus.Text = sts;
				this.LaStatus.Tag = tag;
				if (msec != 0) {
					// A negative msec means 10 seconds; 0 leaves the message until it is cleared.
					this.TmStatus.Interval = msec < 0 ? 10 * 1000 : msec;
					this.TmStatus.Start();
				}
			}
		}
		private void ClearStatus()
		{
			this.TmStatus.Stop();
			this.LaStatus.Tag = null;
			this.LaStatus.ResetText();
		}

		// Hex自動表記の適用

		private void SetAutoHex()
		{
			bool hex = UfFileDate.Param.AutoHex;
			// The auto-hex setting is applied to both spin boxes and to the menu check mark
			// together.
			this.NudBinary.TbNumericAutoHex = hex;
			this.NudTicks.TbNumericAutoHex = hex;
			this.TsmiAutoHex.Checked = hex;
		}

		// 開発表示／テスト・モードの適用

		private void SetDevVisible(bool vis)
		{
			this.Tss2.Visible = vis;
			this.TsmiDev.Visible = vis;
		}
		private void SetTestVisible(bool vis)
		{
			this.TsmiTest.Checked = vis;
			this.TsmiTestU.Checked = vis;
			this.CxTest.Visible = vis;
		}

		// Shift キーの検出

		private bool ModKeyAll()
		{
			// Reads Shift at the moment of the call, which in EnumFiles is just after the message
			// box returns.
			return Control.ModifierKeys.HasFlag(Keys.Shift);
		}
	}
}
