/*
 * Works out a date for a file or folder from one of several sources: the three EXIF date tags read
 * through System.Drawing, a date cut out of the file name and parsed with a user-set format, or
 * the newest or oldest timestamp among a folder's entries. It also covers the time offset, the
 * reset of controls and Param, form placement and the folder menu. Each date source returns an
 * ESts status. Its prompts offer OK or Cancel, and a flag set from ModKeyAll() silences the same
 * prompt for later items. FoPatt and FoPattExc are filled by SetBgTbFoMatch and then read during
 * the folder scan.
 */
using Library;
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using Util = Library.Util;
using MB = Library.MsgBoxA;
using NUD = Library.NumericUpDownB;

namespace NsFindFile
{
	internal partial class UfFileDate : Form
	{
		#region コード

		/// <summary>Exif 日時を取得。</summary>
		/// <param name="index">ファイルリストのインデックス</param>
		/// <param name="allAndSetLa">全日時を設定／全日時を Label に表示</param>
		/// <param name="mod">更新(306)</param>
		/// <param name="dig">生成(36868)</param>
		/// <param name="org">作成(36867)</param>
		private ESts ExifDate(int index, bool allAndSetLa,
			out DateTime? mod, out DateTime? dig, out DateTime? org, bool showEr = false)
		{
			// The out values start as null so that any tag not found stays null. If the main block
			// is skipped, sts stays Invalid.
			mod = dig = org = null;
			ESts sts = ESts.Invalid;

			// The read runs for a list item (allAndSetLa false) or when Info is set. With
			// allAndSetLa true and Info null, only the label update further down runs.
			if(Info != null || !allAndSetLa)
			{
				var btn = MB.MBBtns.OKCancel;
				string file = allAndSetLa ? FilePath : LsFiles[index];
				// Skip also assigns btn, so the skip text must be built before MBox is called with
				// btn. SkpN puts a blank line in front of a non-null text.
				string Skp() => Skip(index, out btn);
				string SkpN() => Skip(index, out btn) is string m ? "\r\n\r\n" + m : null;
				string Tgt() => Target(file);

				string msg;
				int id = -1;
				// status tells the catch block where the failure came from: 0 means the file could
				// not be opened as a Bitmap, 1 means the failure came during tag parsing.
				int status = 0;
				// When all is true, all three tags are collected. Otherwise only the tag picked by
				// RbModify, RbDigitized or RbOriginal is collected.
				bool all = allAndSetLa || RbManual.Checked || RbAuto.Checked;

				string s = null;
				try
				{
					using (Bitmap bmp = new Bitmap(file))
					{
						status = 1;
						// date is a ref local that is pointed at whichever out value matches the
						// current tag, so the single assignment below fills mod, dig or org.
						ref DateTime? date = ref mod;
						foreach (PropertyItem pi in bmp.PropertyItems)
						{
							id = pi.Id;
							// The null test means a repeated tag is ignored once its first
							// occurrence has been stored.
							if (id == 306 && mod == null && (all || RbModify.Checked))
								date = ref mod;
							else if (id == 36868 && dig == null && (all || RbDigitized.Checked))
								date = ref dig;
							else if (id == 36867 && org == null && (all || RbOriginal.Checked))
								date = ref org;
							else continue;

							if (pi.Type == 2)
							{
								// The ASCII value ends in NUL bytes, which are trimmed before the
								// exact parse with a colon-separated date and a 24-hour time.
								s = Encoding.ASCII.GetString(pi.Value).TrimEnd('\0');
								// A mismatch throws FormatException, which the catch block reports
								// as ErDate with the text still held in s.
								date = DateTime.ParseExact(s, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
								// The loop stops once all three tags are set, or, when not
								// collecting all, once the selected tag is set.
								if (mod != null && dig != null && org != null ||
									!all && (RbAuto.Checked || RbModify.Checked && mod != null ||
									RbDigitized.Checked && dig != null || RbOriginal.Checked && org != null))
									break;
							}
							else
							{
								// A tag that is not of type 2 is skipped. The prompt appears only
								// when showEr is set and the user has not silenced it.
								if (showEr && !ExifSameEr2)
								{
									string skp = Skp();
									if (skp != null) skp = "\r\n\r\nこの EXIF 日時をスキップして継続します。";
									msg = Tgt() + $"EXIF 日時が不正（Type が 2(ASCII) 以外）です。ID 0x{id:X}, " +
										$"Type {pi.Type}" + skp;
									if (MB.MBox(this, msg, Text, btn) != DialogResult.OK) return ESts.CancelAll;
									ExifSameEr2 = ModKeyAll();
								}
							}
						}
					}
					// Finding none of the wanted tags counts as NoDate, not as an error.
					if (mod == null && dig == null && org == null) sts = ESts.NoDate;
					else sts = ESts.OkFile;
				}
				catch (Exception ex)
				{
					// Any exception defaults to NoDate. The checks below narrow it to NotImage or
					// ErDate.
					sts = ESts.NoDate;
					if (status == 0)
					{
						sts = ESts.NotImage;
						if (showEr && !ExifSameNoExif)
						{
							msg = Tgt() + "ファイル中に EXIF が無いか、不正、またはサポート外のファイルです。\r\n" +
								"（参考）EXIF は画像ファイルにのみ存在可能で他にはありません。" + SkpN();
							if (MB.MBox(this, msg, Text, btn) != DialogResult.OK) return ESts.CancelAll;
							ExifSameNoExif = ModKeyAll();
						}
					}
					else if (ex is FormatException)
					{
						sts = ESts.ErDate;
						if (showEr && !ExifSameEr)
						{
							msg = Tgt() + $"EXIF 日時「{s}」が不正です。ID 0x{id:X}\r\n" + ex.Message + SkpN();
							if (MB.MBox(this, msg, Text, btn) != DialogResult.OK) return ESts.CancelAll;
							ExifSameEr = ModKeyAll();
						}
					}
				}
			}

			if (allAndSetLa)
			{
				// OkFile with a missing tag shows the NoDate text, because the file was read but
				// that tag was absent. With Info null, empty labels are shown.
				string error = Info == null ? null : (sts == ESts.OkFile ? Stsa[(int)ESts.NoDate] : Stsa[(int)sts]);
				LaExifMod.Text = mod == null ? error : DateStrUtcIf((DateTime)mod, csDateFmt);
				LaExifDig.Text = dig == null ? error : DateStrUtcIf((DateTime)dig, csDateFmt);
				LaExifOrg.Text = org == null ? error : DateStrUtcIf((DateTime)org, csDateFmt);
			}

			return sts;
		}

		/// <summary>ファイル名の日付を日付に格納。所定の形式以外と他の不正はエラー</summary>
		/// <param name="index">ファイルリストのインデックス</param>
		/// <param name="date">返却日付</param>
		private ESts FileNameDate(int index, ref DateTime date)
		{
			string file = LsFiles[index];
			bool fnUtc = CxFNameUtc.Checked;
			// ParseDateFileName returns false on any format or range failure, and inf then holds
			// the exception text.
			bool b = ParseDateFileName(file, fnUtc, out DateTime dtLocal, out var inf);
			// A prompt is shown when confirmation is on, or always when parsing failed, unless the
			// matching Same flag silences it.
			if (CxFNameShow.Checked || !b)
			{
				if (b)
				{
					if (!FNaSameOk)
					{
						DateTime utc = dtLocal.ToUniversalTime();
						date = Param.Utc ? utc : dtLocal;
						// When UTC is involved and the local zone is not UTC, the message shows
						// both the UTC time and the local time.
						string sDate = (Param.Utc || fnUtc) && TimeZoneInfo.Local.Id != TimeZoneInfo.Utc.Id ?
							DateStr(utc) + "\r\n" + DateStr(dtLocal) + " 現地時間" : DateStr(date) + " ";
						DialogResult dr = MB.MBox(this, Target(file) + sDate + "に設定します。" + SameP(index), MB.MBBtns.OKCancel);
						FNaSameOk = ModKeyAll();
						// Cancel while the silencing key is held ends the whole run. A plain
						// Cancel skips only this file.
						if (dr != DialogResult.OK)
							return FNaSameOk ? ESts.CancelAll : ESts.Cancel;		// スキップ
					}
				}
				else if (!FNaSameEr)
				{
					string skp = Skip(index, out MB.MBBtns mbBtns);
					if (inf != null) inf = "\r\n" + inf;
					// The parse error and the skip text are joined with a blank line only when
					// both exist.
					string str = inf != null && skp != null ? inf + "\r\n\r\n" + skp : inf + skp;
					string msg = Target(file) + "書式等の設定が誤っているか、または、ファイル名が設定に合いません。" + str;
					DialogResult dr = MB.MBox(this, msg, mbBtns);
					FNaSameEr = ModKeyAll();
					if (dr != DialogResult.OK)
						return FNaSameEr ? ESts.CancelAll : ESts.Cancel;	// スキップ
				}
			}

			// A parse failure is reported as ErDate even after the user chose to continue.
			if (!b) return ESts.ErDate;
			date = fnUtc ? dtLocal.ToLocalTime() : dtLocal;
			return ESts.OkFile;
		}

		/// <summary>ファイル名から date を抽出して dtLocal に設定する。失敗した場合は false。</summary>
		/// <param name="file">正しいパスであること</param>
		/// <param name="fnUtc">ファイル名の UTC を認める</param>
		/// <param name="dtLocal">書式に合致すれば返却日付</param>
		/// <param name="inf">書式不正等の通知文</param>
		private bool ParseDateFileName(string file, bool fnUtc, out DateTime dtLocal, out string inf)
		{
			inf = null;
			dtLocal = default(DateTime);
			bool b;
			try
			{
				// ファイル名の文字列部分
				string fName = Path.GetFileNameWithoutExtension(file);
				// NudFName is 1-based. For example, start 3 gives zPos 2.
				int zPos = (int)NudFName.Value - 1;		// 先頭位置 -1 は 基準日付が zPos になるように考慮
				// This length check keeps Substring from throwing on short names.
				b = fName.Length > zPos;
				if (b)
				{
					// Mode 1 takes a fixed length. Otherwise NudFNameE counts from the end, with 1
					// meaning the last character. For example, a 12-character name with zPos 2 and
					// end 1 gives len 12-2-1+1 = 10.
					int len = CmFName.SelectedIndex == 1 ? ((int)NudFNameL.Value) : fName.Length - zPos - (int)NudFNameE.Value + 1;
					// The length must be positive and must fit within the rest of the name.
					b = 0 < len && len <= fName.Length - zPos;
					if (b)
					{
						string sDate = fName.Substring(zPos, len);
						CultureInfo culture = CxFNameCul.Checked ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
						// AssumeUniversal reads a string without a zone as UTC, and ParseExact
						// then converts it to local time, which matches the name dtLocal.
						DateTimeStyles styles = fnUtc ?
							DateTimeStyles.AssumeUniversal :
							DateTimeStyles.AssumeLocal;
						// TbFName is the exact format. Any mismatch throws and is turned into
						// false below.
						dtLocal = DateTime.ParseExact(sDate, TbFName.Text, culture, styles);
					}
				}
			}
			catch (Exception ex)
			{
				b = false;
				inf = ex.Message;
			}
			return b;
		}

		private ESts FolderDate(int index, bool dir, ref DateTime date)
		{
			string folder = LsFiles[index];
			bool showEr = true;
			// A file given as the target is reported and gives NotDir without any scan.
			if (!dir)
			{
				//フォルダとして不正
				if (showEr && !FoSameFile)
				{
					string skp = Skip(index, out MB.MBBtns btn);
					string msg = Target(folder) + "対象にファイルが指定されました。" + (skp == null ? null : "\r\n\r\n" + skp);
					if (MB.MBox(this, msg, Text, btn) != DialogResult.OK)
						return ESts.CancelAll;
					FoSameFile = ModKeyAll();
				}
				return ESts.NotDir;
			}
			bool m = RbFoMod.Checked, old = RbFoOldest.Checked;
			// date is seeded with the opposite extreme so that the first timestamp replaces it:
			// MaxValue when looking for the oldest, MinValue when looking for the newest.
			date = old ? DateTime.MaxValue : DateTime.MinValue;
			ESts st = FolderDateSub(folder, ref date, index, m, old, showEr);
			if (st == ESts.OkDir)
			{
				// If the seed is still in place, no entry passed the filters, so the result is
				// NoDate.
				if (date == (old ? DateTime.MaxValue : DateTime.MinValue)) st = ESts.NoDate;
			}
			return st;
		}

		/// <summary>フォルダの中身の最新／最古の日時を date に格納。</summary>
		/// <param name="modify">更新日時(true)／作成日時(false)</param>
		/// <param name="oldest">最古(true)／最新(false)</param>
		private ESts FolderDateSub(string folder, ref DateTime date, int index, bool modify, bool oldest, bool showEr)
		{
			// same is passed by ref so that each kind of error keeps its own silencing flag. Any
			// outcome other than cancel returns ErDir.
			ESts Er(ref bool same, string path, Exception ex)
			{
				if (showEr && !same)
				{
					string msg = Target(path) + "日時を取得できません。\r\n\r\n" + ex.Message + "\r\n\r\nこれを除いて継続しますか？" + AcUfFolderSub();
					if (MB.MBox(this, msg, Text, MB.MBBtns.OKCancel) != DialogResult.OK) return ESts.CancelAll;
					same = ModKeyAll();
				}
				return ESts.ErDir;
			}

			FileSystemInfo[] fsis;
			try
			{
				fsis = new DirectoryInfo(folder).GetFileSystemInfos();
			}
			catch (Exception ex)
			{
				// An unreadable folder gives ErDir. Inside the recursion, the caller ignores ErDir
				// and goes on with its other entries.
				return Er(ref FoSameEr, folder, ex);
			}
			foreach (FileSystemInfo fsi in fsis)
			{
				bool dir = fsi is DirectoryInfo;
				// Recursion happens before filtering, so a subfolder's contents are still scanned
				// even when the subfolder's own timestamp is excluded. Only CancelAll is passed
				// upward.
				if (dir && CxFoSub.Checked && FolderDateSub(fsi.FullName, ref date, index, modify, oldest, showEr) == ESts.CancelAll)
					return ESts.CancelAll;
				// A folder's own timestamp counts only with CxFoWithFolder. When FoMatchIndex is
				// not 0, the include pattern must match and the exclude pattern must not.
				if (dir && !CxFoWithFolder.Checked || FoMatchIndex != 0 &&
					(FoPatt != null && !FoIsMatch(fsi.FullName, dir, FoPatt) || FoPattExc != null && FoIsMatch(fsi.FullName, dir, FoPattExc)))
					continue;
				DateTime dt;
				try
				{
					dt = modify ? fsi.LastWriteTime : fsi.CreationTime;
				}
				catch (Exception ex)
				{
					// Folder errors and file errors have separate silencing flags.
					if (Er(ref dir ? ref FoSameErDir : ref FoSameErFile, fsi.FullName, ex) == ESts.CancelAll) return ESts.CancelAll;
					continue;
				}
				// The comparison is strict, so equal timestamps leave date unchanged.
				if (oldest ? dt < date : dt > date) date = dt;
			}
			return ESts.OkDir;
		}

		/// <summary>パスがパターンに一致するかどうか。</summary>
		/// <param name="dir">フォルダかどうか</param>
		private bool FoIsMatch(string path, bool dir, string patt)
		{
			// Folders get a trailing backslash so patterns can tell them apart from files.
			// FoMatchIndex 1 tests Path.GetFileName of that string, and other values test the
			// whole string.
			string s = dir && path[path.Length - 1] != '\\' ? path + "\\" : path;
			return Regex.IsMatch(FoMatchIndex == 1 ? Path.GetFileName(s) : s, patt, FoOptCase);
		}
		#region メソッド

		/// <summary>
		/// Each Param flag is set before the Set method that applies it to the controls.
		/// </summary>
		private void Reset()
		{
			CxSimple.Checked = true;
			Date = DateTime.Now;
			CxUpDown.Checked = false;
			CxZero.Checked = false;
			Param.TextBox = false;
			TsmiTextBox.Checked = false;
			Param.Utc = false;
			SetUtc();
			LaUtc.ResetText();
			TtGeneral.SetToolTip(LaUtc, null);
			Param.Hexadecimal = false;
			SetHexadecimal();
			Param.FileTime = false;
			SetFileTime();
			CxModify.Checked = false;
			CxCreate.Checked = false;
			Param.DragDrop = false;
			TsmiOkToClose.Checked = true;
			Param.PosP = true;
			Param.PosK = EPos.Last; SetTsmiPosition();
			TbCopy.Clear();
			RbManual.Checked = true;
			CxExifShow.Checked = false;
			Param.FName = Param.FNameDefault();
			Param.FNameEg = Param.FNameEgDefault();
			SetControlsFName(Param.FName);
			SetTextLaFNameFmtE();
			ResetOffset(true);
			ClearStatus();
			SetTestVisible(false);
			SetDevVisible(bDevEnv);
			Param.AutoHex = true;
			SetAutoHex();

			CxSimple.Select();
			// Hides focus rectangles and keyboard accelerators on this window and on the FindFile
			// window.
			const Util.EUISF HS = Util.EUISF.HideFocus | Util.EUISF.HideAccel;
			Util.ChangeUiState(Handle, Util.EUIS.Set, HS);
			if (oFindFile != null)
				Util.ChangeUiState(oFindFile.Handle, Util.EUIS.Set, HS);

			RbFoMod.Checked = true; CxFoWithFolder.Checked = false;
			Param.FoCase = false; TsmiFoCase.Checked = Param.FoCase;
			((ToolStripMenuItem)TsmiFoDelim.DropDownItems[Param.FoExcIndex]).Checked = false; Param.FoExcIndex = 0;
			((ToolStripMenuItem)TsmiFoDelim.DropDownItems[Param.FoExcIndex]).Checked = true;
			Param.FoMatchStrs = null; TbFoMatch.Text = null; CmFoMatch.SelectedIndex = 0;
			RbFoOldest.Checked = true; CxFoSub.Checked = false;
		}

		private void SetControlsFName(CFileName fna)
		{
			NudFName.SetValue(fna.PosStart);
			CmFName.SelectedIndex = fna.IsLength ? 1 : 0;
			NudFNameE.SetValue(fna.PosEnd);
			NudFNameL.SetValue(fna.Length);
			TbFName.Text = fna.Format;
			CxFNameUtc.Checked = fna.Utc;
			CxFNameCul.Checked = fna.Culture;
			CxFNameShow.Checked = Param.FNameShow;
		}

		/// <summary>
		/// This is the reverse of SetControlsFName, storing the current control values into fna.
		/// </summary>
		private void SaveFNameStgs(CFileName fna)
		{
			fna.PosStart = (int)NudFName.Value;
			fna.IsLength = CmFName.SelectedIndex == 1;
			fna.PosEnd = (int)NudFNameE.Value;
			fna.Length = (int)NudFNameL.Value;
			fna.Format = TbFName.Text;
			fna.Utc = CxFNameUtc.Checked;
			fna.Culture = CxFNameCul.Checked;
		}

		private void SetTextLaFNameFmtE()
		{
			LaFNameFmtE.Text = "（例）" + Param.FNameEg.Format;
		}

		/// <summary>
		/// Swaps the current settings with the example: the controls are saved as the new example,
		/// and the old example is loaded into the controls.
		/// </summary>
		private void ExchangeFName()
		{
			CFileName eg1 = Param.FNameEg;
			Param.FNameEg = Param.FNameDefault();
			SaveFNameStgs(Param.FNameEg);

			SetControlsFName(eg1);
			SetTextLaFNameFmtE();
		}

		private void SetTsmiPosition()
		{
			TsmiPosParent.Checked = Param.PosP;
			EPos pos = Param.PosK;
			TsmiPosMouseRB.Checked = pos == EPos.MouseRB;
			TsmiPosMouseLB.Checked = pos == EPos.MouseLB;
			TsmiPosMouseC.Checked = pos == EPos.MouseC;
			TsmiPosLast.Checked = pos == EPos.Last;
			TsmiPosWindows.Checked = pos == EPos.Windows;
		}

		internal static void SetLocation(Form fm, Form pa, EPos pos)
		{
			// A form that is already shown keeps its position.
			if (fm.Visible) return;

			Point pt;
			// A parent takes precedence and centers the form over it. The Mouse options place the
			// form's bottom-right corner, bottom-left corner or center at the cursor. Windows, or
			// Last with no saved position, leaves the default placement.
			if (pa != null)
				pt = Util.Center(fm.Size, pa.Bounds);
			else if (pos == EPos.MouseRB)
			{
				pt = Cursor.Position; pt.Offset(-fm.Width, -fm.Height);
			}
			else if (pos == EPos.MouseLB)
			{
				pt = Cursor.Position; pt.Offset(0, -fm.Height);
			}
			else if (pos == EPos.MouseC)
			{
				pt = Cursor.Position; pt.Offset(-fm.Width / 2, -fm.Height / 2);
			}
			else if (pos == EPos.Last && !Param.Pos.IsEmpty)
				pt = Util.Center(fm.Size, Param.Pos);
			else return;

			fm.StartPosition = FormStartPosition.Manual;
			fm.Location = pt;
			Util.bAdjustLocation(fm);
		}

		/// <summary>オフセットを所定の場所に設定</summary>
		/// <returns>範囲内の時間かどうか</returns>
		private bool UpdateOffsetTimeSpan()
		{
			// TimeSpan.From methods throw when the total goes out of range. OffsetTimeSpan then
			// keeps its previous value, and the error text is stored.
			try
			{
				OffsetTimeSpan = OffsetValue();
				OffsetTimeSpanEr = null;
			}
			catch (Exception ex)
			{
				OffsetTimeSpanEr = "オフセット時間が範囲外です。" + ex.Message;
				return false;
			}
			return true;
		}

		private TimeSpan OffsetValue()
		{
			// Fractions are allowed, so 1.5 days becomes 36 hours. NudOfsMicro is multiplied by 10
			// because one tick is 100 ns, so 2.5 µs becomes 25 ticks.
			return TimeSpan.FromDays((double)NudOfsDay.Value) +
				TimeSpan.FromHours((double)NudOfsHour.Value) +
				TimeSpan.FromMinutes((double)NudOfsMin.Value) +
				TimeSpan.FromSeconds((double)NudOfsSec.Value) +
				TimeSpan.FromMilliseconds((double)NudOfsMSec.Value) +
				TimeSpan.FromTicks((long)(NudOfsMicro.Value * 10));
		}

		/// <summary>日時にオフセットを加算／減算</summary>
		private DateTime OffsetDate(DateTime dt)
		{
			return dt + (RbOfsAdd.Checked ? OffsetTimeSpan : -OffsetTimeSpan);
		}

		private void SetOffsetValue(TimeSpan ts)
		{
			NudOfsDay.Value = ts.Days;
			NudOfsHour.Value = ts.Hours;
			NudOfsMin.Value = ts.Minutes;
			NudOfsSec.Value = ts.Seconds;
			NudOfsMSec.Value = ts.Milliseconds;
			// The ticks left below one millisecond are turned into microseconds. For example,
			// 12345 ticks % 10000 = 2345, which gives 234.5.
			NudOfsMicro.Value = 0.1M * (ts.Ticks % TimeSpan.TicksPerMillisecond);
		}

		private void ResetOffset(bool all)
		{
			// The saved IgnoreEvent value is restored rather than set to false, so that an outer
			// caller's suppression is kept.
			bool saveIgn = IgnoreEvent;
			IgnoreEvent = true;
			if (all)
			{
				RbOfsAdd.Checked = true;
				CxOfsNegative.Checked = true;
				CxOfsDecPoint.CheckState = CheckState.Indeterminate;
			}
			SetOffsetValue(TimeSpan.Zero);
			IgnoreEvent = saveIgn;

			Param.OfsNormal = TimeSpan.Zero;
			Param.OfsDay = 0;
			Param.OfsHour = 0;
			Param.OfsMin = 0;
			Param.OfsSec = 0;
			Param.OfsMSec = 0;
			Param.OfsMicro = 0;
			// OffsetTimeSpan is recomputed from the controls, which are now zero, before the label
			// and the OK button are refreshed.
			UpdateOffsetTimeSpan();
			SetLaFileDateTextIfChecked();
			SetEnabledBtOk();
		}

		#region エラー・入力関連

		/// <summary>BtOk を有効／無効にする。</summary>
		private void SetEnabledBtOk()
		{
			// At least one date kind and a target are required. The Copy tab also needs a valid
			// copy source, and the Offset tab needs a non-zero offset.
			bool b = (CxModify.Checked || CxCreate.Checked || CxAccess.Checked) && !NoTarget;
			if (b)
			{
				TabPage page = TcFileDate.SelectedTab;
				if(page == TpCopy)
				{
					GetCopy(out var copy, out var dt1, out var dt2, out var dt3, out var msg, out var skp);
					b = copy && msg == null;
				}
				else if(page==TpOffset)
				{
					b = OffsetTimeSpan != TimeSpan.Zero;
				}
			}
			BtOk.Enabled = b;
		}

		private bool ShowHelp()
		{
			TabPage page = TcFileDate.SelectedTab;
			bool ok = FindFile.ShowHelp(page == TpManual ? (CxSimple.Checked ? EHelp.UfFileDateSimple : EHelp.UfFileDateDetail) :
				page == TpCopy ? EHelp.UfFileDateCopy :
				page == TpExif ? EHelp.UfFileDateExif :
				page == TpFName ? EHelp.UfFileDateFName :
				page == TpOffset ? EHelp.UfFileDateOffset :
				page == TpFolder ? EHelp.UfFileDateFolder : EHelp.UfFileDateNote, out var err);
			if (!ok) MB.MBox(this, err, Text);
			return ok;
		}

		/// <summary>成功はエラー無しの場合だけ</summary>
		private string SetBgTbFoMatch()
		{
			// This call writes FoPatt and FoPattExc, which FolderDateSub reads. An invalid pattern
			// turns the box pink.
			bool b = IsValidMatch(TbFoMatch.Text, out FoPatt, out FoPattExc, out var err);
			TtGeneral.SetToolTip(TbFoMatch, err);
			TbFoMatch.BackColor = b ? BgTbFoMatch : Color.Pink;
			return err;
		}

		/// <summary>有効な場合は正規表現パターンを返す（エラーは null）</summary>
		/// <param name="txt">一致パターン [;除外パターン]</param>
		private bool IsValidMatch(string txt, out string patt, out string pattExc, out string err)
		{
			// The text is split only at the first occurrence of the selected delimiter. For
			// example, with ';' the text "a;b;c" gives an include pattern of "a" and an exclude
			// pattern of "b;c". An empty part becomes null.
			string[] ss = txt.Split(new[] { UfFindFile.csExcept[Param.FoExcIndex] }, 2);
			patt = ss.Length >= 1 && ss[0].Length > 0 ? ss[0] : null;
			pattExc = ss.Length == 2 && ss[1].Length > 0 ? ss[1] : null;
			try
			{
				// Running a match on dummy text makes an invalid pattern throw here, so the error
				// message is captured.
				if (patt != null) Regex.IsMatch("abc", patt);
				if (pattExc != null) Regex.IsMatch("abc", pattExc);
				err = null;
			}
			catch (Exception ex)
			{
				err = ex.Message;
			}
			return err == null;
		}

		private void SetMenuFolder()
		{
			Cms.SuspendLayout();
			// Each call adds the handlers and the menu items again, so a second call would create
			// duplicates.
			TsmiFoCase.Click += (s, e) => { Param.FoCase = TsmiFoCase.Checked; TcFileDateSelectedIndexChanged(TpFolder, null); };
			string excs = UfFindFile.csExcept;
			for (int i = 0; i < excs.Length; i++)
			{
				ToolStripMenuItem t = new ToolStripMenuItem()
				{
					Text = string.Format("{0} (&{1})", DelimInf(i), Util.cSck(i, true)), Checked = i == Param.FoExcIndex,
					Tag = i, ToolTipText = "Shift+ 文字コピー"
				};
				TsmiFoDelim.DropDownItems.Add(t);
			}

			TsmiFoDelim.DropDownItemClicked += new ToolStripItemClickedEventHandler((s, e) =>
			{
				ToolStripItem ti = e.ClickedItem;
				ToolStripDropDownMenu mu = (ToolStripDropDownMenu)ti.GetCurrentParent();

				// Shift+click copies the delimiter character and leaves the menu open. A plain
				// click closes the menu.
				if (Control.ModifierKeys.HasFlag(Keys.Shift))
				{
					int i = (int)ti.Tag;
					Clipboard.SetText(excs[i].ToString());
					MB.MBox(this, $"{DelimInf(i)} をコピーしました。", Text);
				}
				else mu.Close();
			});
			TsmiFoDelim.Text = DelimInf(Param.FoExcIndex);
			string DelimInf(int i) => "除外文字 " + excs[i];
			Cms.ResumeLayout(false);
		}

		private void SetOfsNegative(bool allow)
		{
			// When negatives are allowed, the range is symmetric and Minimum becomes -Maximum.
			// Otherwise Minimum is 0.
			void Set(NUD nud) => nud.Minimum = allow ? -nud.Maximum : 0;

			Set(NudOfsDay); Set(NudOfsHour); Set(NudOfsMin); Set(NudOfsSec); Set(NudOfsMSec); Set(NudOfsMicro);
		}

		private void SetOfsDecPoints(CheckState dec)
		{
			// Unchecked means integers only and truncates the current values. Checked means 3
			// decimal places. Indeterminate means 3 decimal places with SuppressZero.
			var hasPoint = dec != CheckState.Unchecked;
			int decPlc = hasPoint ? 3 : 0;
			var suppressZero = dec == CheckState.Indeterminate;
			void Set(NUD nud)
			{
				nud.DecimalPlaces = decPlc;
				if (hasPoint) nud.SuppressZero = suppressZero;
				else nud.Value = Math.Truncate(nud.Value);
			}

			Set(NudOfsDay); Set(NudOfsHour); Set(NudOfsMin); Set(NudOfsSec); Set(NudOfsMSec); NudOfsMicro.SuppressZero = suppressZero;
		}
		#endregion
		#region Designer

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's components container only when called from Dispose, not from
			// the finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#endregion
		#endregion
	}
}
