/*
 * Handles the events of the file-date form: context-menu commands, label clicks and double-clicks,
 * drag-and-drop, tab and radio changes, and the offset fields. The static ShowDialog loads the ini
 * settings once, works out the target and mode, calls Prepare to fill in the form, and then shows
 * the form modally. Settings live in the static Param fields. Handlers toggle a Param value and
 * then call the matching Set method so the controls match again. IgnoreEvent is set around code
 * that changes controls, so their change handlers do not react to those changes. Most edits end in
 * SetLaFileDateText or SetLaFileDateTextIfChecked, which redraw the preview labels for modified,
 * created and access time.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using static System.Net.Mime.MediaTypeNames;

using Library;

using static System.Math;
using static System.Environment;
using static NsFindFile.FindFile;
using static NsFindFile.Param;

namespace NsFindFile
{
    internal partial class UfFileDate : Form
    {
        /// <summary>
        /// Compares the clicked item against each menu field in turn, so only the first matching
        /// branch runs. Most branches flip a shared Param flag and then call its Set method to
        /// update the controls.
        /// </summary>
        private void CmsItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Builds one line made of the checkbox caption and the formatted date. When hex is
            // true it adds the DateTime.ToBinary value in hexadecimal, which carries the Kind as
            // well as the ticks.
            string DateLine(CheckBox cx, DateTime dt, bool hex) => cx.Text + " " + DateStr(dt) + (hex ? string.Format(" {0:X}", dt.ToBinary()) : null);
            // The clipboard can be held by another process and then throws. The failure is shown
            // in a message box and not passed on.
            void Copy(string txt)
            {
                try { Clipboard.SetText(txt); }
                catch (Exception ex) { MsgBoxA.MBox(this, "クリップボードへのコピーに失敗しました。\r\n\r\n" + ex.Message); }
            }
            //---------------------------------------------------------------------------
            Keys ModKeys = ModifierKeys;
            ToolStripItem item = e.ClickedItem;
            // A ref alias to the shared Param.Utc setting. The copy branch reads it, and the UTC
            // branch toggles the setting directly through it.
            ref bool bUtc = ref Param.Utc;

            if (item == TsmiCopy)
            {
                // Copying the current dates needs a single-target FileInfo whose target still
                // exists.
                if (Info == null || !ExistsTarget()) return;

                // In simple mode only the modified and created dates are copied. The access date
                // is added only when simple mode is off.
                bool simple = CxSimple.Checked;
                string txt = Info.FullName + "\r\n"
                    + DateLine(CxModify, bUtc ? Info.LastWriteTimeUtc : Info.LastWriteTime, false) + "\r\n"
                    + DateLine(CxCreate, bUtc ? Info.CreationTimeUtc : Info.CreationTime, false) + "\r\n";

                if (!simple) txt += DateLine(CxAccess, bUtc ? Info.LastAccessTimeUtc : Info.LastAccessTime, false) + "\r\n";

                Copy(txt);
            }

            else if (item == TsmiCopyFrom)
            {
                // Reads the three dates from the copy source. A non-null err means the source
                // cannot be used, so the error is shown and nothing is copied.
                GetCopy(out bool _, out DateTime mod, out DateTime cre, out DateTime acc, out string err, out string errRes);
                if (err != null)
                {
                    MsgBoxA.MBox(this, err);
                    return;
                }
                // The hex suffix follows the radix currently used by the binary box.
                bool hex = NudBinary.Hexadecimal;
                string txt = TbCopy.Text + "\r\n"
                    + DateLine(CxModify, mod, hex) + "\r\n"
                    + DateLine(CxCreate, cre, hex) + "\r\n"
                    + DateLine(CxAccess, acc, hex) + "\r\n";

                Copy(txt);
            }

            else if (item == TsmiTextBox)
            {
                // Flipping text-box mode calls SetDate again with the same Date, so the choice
                // between the picker and the text panel is worked out again.
                ref bool bBox = ref Param.TextBox;
                bBox = !bBox;
                SetDate(Date);
                TsmiTextBox.Checked = bBox;
            }

            else if (item == TsmiUtc)
            {
                bUtc = !bUtc;
                SetUtc();
            }

            else if (item == TsmiHex)
            {
                Param.Hexadecimal = !Param.Hexadecimal;
                SetHexadecimal();
            }

            else if (item == TsmiFileTime)
            {
                Param.FileTime = !Param.FileTime;
                SetFileTime();
            }

            else if (item == TsmiPosition)
            {
                // Only flips this item's own check mark. The position choices themselves are
                // handled in TsmiPositionDropDownItemClicked.
                TsmiPosition.Checked = !TsmiPosition.Checked;
            }

            else if (item == TsmiTestU)
            {
                // Hiding the test checkbox also unchecks it, so an option that cannot be seen
                // never stays active.
                bool visible = !CxTest.Visible;
                SetTestVisible(visible);
                if (!visible) CxTest.Checked = false;
            }

            else if (item == TsmiOkToClose)
                TsmiOkToClose.Checked = !TsmiOkToClose.Checked;

            else if (item == TsmiFormat)
            {
                TsmiFormat.Checked = !TsmiFormat.Checked;
                FormatChanged();
            }

            else if (item == TsmiReset) Reset();

            else if (item == TsmiShowHelp && UfFileDateTarget.This?.Visible == true) UfFileDateTarget.This.ShowHelp();
            else if (item == TsmiShowHelp) ShowHelp();

            else if (item == TsmiAbout) UfFindFile.ShowAbout(this);

            else if (item == TsmiTest)
            {
                // ModKeys was read when the click arrived. A plain click toggles the test
                // checkbox. Shift+click always hides the test checkbox and also calls
                // SetDevVisible(false).
                bool shift = ModKeys == Keys.Shift;
                SetTestVisible(!shift && !CxTest.Visible);
                if (shift) SetDevVisible(false);
            }
            else if (item == TsmiNud)
            {
                // A null TbNumeric on NudBinary is read as the current off state. The new state is
                // applied to every NumericUpDownB through the static setter, and the menu check
                // mark shows it.
                bool bN = NudBinary.TbNumeric == null;
                NumericUpDownB.SetTbNumericAll(bN);
                TsmiNud.Checked = bN;
            }
            else if (item == TsmiAutoHex)
            {
                ref bool bAuto = ref Param.AutoHex;
                bAuto = !bAuto;
                SetAutoHex();
            }

            else if (item == TsmiClearTgt) SetTargetExists(false);

            else if (item == TsmiClearCopySrc)
            {
                // Clearing the copy source also resets the drag-drop flag and clears the copy
                // error, so no stale state remains.
                TbCopy.Clear();
                Param.DragDrop = false;
                SetCopyError(null);
            }

            else if (item == TsmiExcept) throw new NotImplementedException("test");

            else if (item == TsmiExit)
            {
                // Closes this form and also closes the main FindFile window when one exists.
                Close();
                oFindFile?.Close();
            }
        }

        /// <summary>
        /// Double-clicking the label is a shortcut for the Hex menu toggle and updates the controls
        /// the same way.
        /// </summary>
        private void LaBinaryDoubleClick(object sender, EventArgs e)
        {
            Param.Hexadecimal = !Param.Hexadecimal;
            SetHexadecimal();
        }

        /// <summary>
        /// A shortcut for the FileTime menu toggle.
        /// </summary>
        private void LaTicksDoubleClick(object sender, EventArgs e)
        {
            Param.FileTime = !Param.FileTime;
            SetFileTime();
        }

        /// <summary>
        /// A shortcut for the UTC menu toggle. It writes Param.Utc directly and updates the
        /// controls.
        /// </summary>
        private void LaUtcDoubleClick(object sender, EventArgs e)
        {
            Param.Utc = !Param.Utc;
            SetUtc();
        }

        /// <summary>
        /// Clears the cached time-zone and culture data so that later conversions use the new
        /// system settings. The event can arrive on a thread other than the UI thread, so
        /// TimeChanged is marshalled onto it with Invoke when InvokeRequired is true.
        /// </summary>
        internal void SystemEventsTimeChanged(object sender, EventArgs e)
        {
            TimeZoneInfo.ClearCachedData();
            CultureInfo.CurrentCulture.ClearCachedData();

            if (this.InvokeRequired) this.Invoke(new Action(TimeChanged));
            else TimeChanged();
        }

        private void LaStatusClick(object sender, EventArgs e)
        {
            ClearStatus();
        }

        /// <summary>
        /// In text-box mode only the text is rewritten from the stored Date. Otherwise SetDate
        /// refreshes the picker, the text panel and the number boxes together.
        /// </summary>
        private void TbDateLeave(object sender, EventArgs e)
        {
            if (Param.TextBox) SetTbDateText(Date, true);
            else SetDate(Date);
        }

        /// <summary>
        /// Accepts either a dropped string path or an Explorer file list. The first item's folder
        /// becomes the top directory, and the form is reopened through ShowDialog in CmdLine mode.
        /// </summary>
        private void LaDirLaFileDragDrop(object sender, DragEventArgs e)
        {
            string[] files;
            IDataObject data = e.Data;
            if (data.GetDataPresent(typeof(string)))
            {
                string path = (string)e.Data.GetData(typeof(string));
                // Each surrounding quote is removed on its own, so a path that is quoted on only
                // one side is also accepted. A string that names neither an existing file nor an
                // existing folder is ignored.
                if (path.StartsWith("\"")) path = path.Substring(1);
                if (path.EndsWith("\"")) path = path.Substring(0, path.Length - 1);
                if (!File.Exists(path) && !Directory.Exists(path)) return;

                files = new string[] { path };
            }
            else if (data.GetDataPresent(DataFormats.FileDrop))
                files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            else
                return;

            // With a file list, only the first item decides the directory, and all items are
            // passed on as files.
            string dir = Path.GetDirectoryName(files[0]);
            ShowDialog(FileDateMode.CmdLine, null, dir, files);
        }

        private void TcFileDateSelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage tab = TcFileDate.SelectedTab;
            if (tab == TpManual) { }
            else if (tab == TpCopy) { GetCopy(out _, out _, out _, out _, out string _, out _); }
            else if (tab == TpExif) { }
            else if (tab == TpFName) { }
            else if (tab == TpOffset) { }
            // Any tab change refreshes the preview labels, the menu items that can be seen and
            // whether OK is enabled.
            SetLaFileDateText();
            SetVisibleTsmi();
            SetEnabledBtOk();
        }

        private void RbExifCheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the radio that loses its check and for the one that
            // gains it. Only the newly checked radio goes on, so the setting is written once for
            // each change.
            if (!(sender is RadioButton rb) || !rb.Checked) return;

            if (rb == RbManual) Param.ExifDate = EExif.Manual;
            else if (rb == RbAuto) Param.ExifDate = EExif.Auto;
            else if (rb == RbModify) Param.ExifDate = EExif.Modify;
            else if (rb == RbDigitized) Param.ExifDate = EExif.Digitized;
            else if (rb == RbOriginal) Param.ExifDate = EExif.Original;
            else return;

            SetLaFileDateText();
        }

        private void FileNameChanged(object sender, EventArgs e)
        {
            if (sender == CmFName)
            {
                // left is true for every index except 1. Index 1 shows NudFNameL and hides
                // NudFNameE, and any other index does the opposite. The unit label text changes to
                // match.
                bool left = CmFName.SelectedIndex != 1;
                NudFNameL.Visible = !left;
                NudFNameE.Visible = left;
                LaFNameN.Text = left ? "文字目まで" : "文字";
            }
            SetLaFileDateTextIfChecked();
        }

        private void LaFNameFmtE_DoubleClick(object sender, EventArgs e)
        {
            // Shift+double-click, or an empty format box, loads the example format Param.FNameEg.
            // Otherwise ExchangeFName is called.
            if ((ModifierKeys & Keys.Shift) == Keys.Shift || TbFName.Text.Length == 0)
                SetControlsFName(Param.FNameEg);
            else
                ExchangeFName();
        }

        private void TsmiPositionDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem item = e.ClickedItem;
            // The parent item toggles its own flag, PosP. Each other item selects one EPos value.
            // Items that are not known return before the menu is redrawn.
            if (item == TsmiPosParent) Param.PosP = !Param.PosP;
            else if (item == TsmiPosMouseRB) Param.PosK = EPos.MouseRB;
            else if (item == TsmiPosMouseLB) Param.PosK = EPos.MouseLB;
            else if (item == TsmiPosMouseC) Param.PosK = EPos.MouseC;
            else if (item == TsmiPosLast) Param.PosK = EPos.Last;
            else if (item == TsmiPosWindows) Param.PosK = EPos.Windows;
            else return;
            SetTsmiPosition();
        }

        private void LaFileDateClick(object sender, EventArgs e)
        {
            // Maps the clicked label to its checkbox. The access label maps only when simple mode
            // is off.
            CheckBox cx = sender == LaModify ? CxModify : sender == LaCreate ? CxCreate : (sender == LaAccess && !CxSimple.Checked) ? CxAccess : null;
            cx.Checked = !cx.Checked;
        }

        private void TsmiLoadManualDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Loads one date from the copy source into the Manual tab. This needs a usable copy
            // source with no error.
            GetCopy(out bool bCopy, out DateTime mod, out DateTime cre, out DateTime acc, out string err, out string _);
            if (!bCopy || err != null) return;

            ToolStripItem item = e.ClickedItem;
            // The selected date is passed to SetDate, and then the Manual tab is made the selected
            // tab.
            DateTime dt = item == TsmiModify ? mod : item == TsmiCreate ? cre : item == TsmiAccess ? acc : DateTime.MinValue;
            SetDate(dt);
            TcFileDate.SelectedTab = TpManual;
        }

        private void RbOfsCheckedChanged(object sender, EventArgs e)
        {
            void ChgSgn(NumericUpDownB nud) { nud.Value = -nud.Value; }
            void Negate(ref decimal d) { d = -d; }

            // Ignores programmatic changes and the radio that is losing its check.
            if (IgnoreEvent || !((RadioButton)sender).Checked) return;

            // With the negative option on, Shift+selecting add or subtract flips the sign of every
            // offset field. For example, with add, 2 hours becomes subtract with -2 hours.
            if (CxOfsNegative.Checked && ModifierKeys == Keys.Shift)
            {
                // The old offset is captured before the fields change, so it can be compared with
                // the stored normalized offset.
                TimeSpan tsOld = OffsetValue();
                ChgSgn(NudOfsDay);
                ChgSgn(NudOfsHour);
                ChgSgn(NudOfsMin);
                ChgSgn(NudOfsSec);
                ChgSgn(NudOfsMSec);
                ChgSgn(NudOfsMicro);

                // If the stored normalized offset belongs to the old fields, it is negated
                // together with its saved raw fields. BtOfsNormal can then still switch back
                // correctly after the sign flip.
                if (Param.OfsNormal == tsOld)
                {
                    Param.OfsNormal = -tsOld;
                    Negate(ref Param.OfsDayN);
                    Negate(ref Param.OfsHourN);
                    Negate(ref Param.OfsMinN);
                    Negate(ref Param.OfsSecN);
                    Negate(ref Param.OfsMSecN);
                    Negate(ref Param.OfsMicroN);
                }
            }
            UpdateOffsetTimeSpan();
            SetLaFileDateTextIfChecked();
        }

        /// <summary>
        /// Switches the offset fields between the values as typed and their normalized form. The
        /// field values from before the click are always saved as the other state.
        /// </summary>
        private void BtOfsNormalClick(object sender, EventArgs e)
        {
            if (OffsetTimeSpanEr != null)
            {
                MsgBoxA.MBox(this, OffsetTimeSpanEr);
                return;
            }

            decimal day = NudOfsDay.Value;
            decimal hour = NudOfsHour.Value;
            decimal min = NudOfsMin.Value;
            decimal sec = NudOfsSec.Value;
            decimal msec = NudOfsMSec.Value;
            decimal micro = NudOfsMicro.Value;

            TimeSpan ts = OffsetTimeSpan;
            // The fields count as already normalized when hour, minute, second, millisecond and
            // microsecond match the parts of the computed TimeSpan. The day field is not compared.
            // The microseconds are the ticks left over inside one millisecond times 0.1, so 15
            // ticks gives 1.5.
            bool bNormalized = hour == ts.Hours & min == ts.Minutes & sec == ts.Seconds &
                msec == ts.Milliseconds & micro == 0.1m * (ts.Ticks % TimeSpan.TicksPerMillisecond);

            // The fields are normalized but no normalization was recorded for this offset, so
            // there is nothing to restore.
            if (bNormalized && Param.OfsNormal != ts) return;

            // Events are suppressed while the six fields are written, so NudOfsValueChanged does
            // not recompute the offset for each half-written field.
            bool bIgnoreEvent = IgnoreEvent;
            IgnoreEvent = true;
            // Example: typing 25 hours gives a TimeSpan of one day and one hour. The hour 25 does
            // not match 1, so the fields become 1 day 1 hour and OfsNormal is recorded. A second
            // click finds the normalized fields matching OfsNormal and restores 25 hours.
            if (bNormalized)
            {
                NudOfsDay.Value = Param.OfsDayN;
                NudOfsHour.Value = Param.OfsHourN;
                NudOfsMin.Value = Param.OfsMinN;
                NudOfsSec.Value = Param.OfsSecN;
                NudOfsMSec.Value = Param.OfsMSecN;
                NudOfsMicro.Value = Param.OfsMicroN;
            }
            else
            {
                SetOffsetValue(ts);
                Param.OfsNormal = ts;
            }
            IgnoreEvent = bIgnoreEvent;

            // Saves the values from before the click as the state the next click restores.
            Param.OfsDayN = day;
            Param.OfsHourN = hour;
            Param.OfsMinN = min;
            Param.OfsSecN = sec;
            Param.OfsMSecN = msec;
            Param.OfsMicroN = micro;
        }

        private void BtOfsResetValueClick(object sender, EventArgs e)
        {
            ResetOffset(false);
        }

        private void NudOfsValueChanged(object sender, EventArgs e)
        {
            // Programmatic field updates set IgnoreEvent. Only user edits recompute the offset,
            // the preview and the OK button.
            if (IgnoreEvent) return;

            UpdateOffsetTimeSpan();
            SetLaFileDateTextIfChecked();
            SetEnabledBtOk();
        }

        private void BtRefreshClick(object sender, EventArgs e)
        {
            // FileInfo keeps its attributes and times until Refresh, so the refresh reads them
            // from disk again before the preview is redrawn.
            if (Info != null) Info.Refresh();

            if (TcFileDate.SelectedTab == TpCopy)
                GetCopy(out bool bCopy, out DateTime mod, out DateTime cre, out DateTime acc, out string err, out string errS);

            SetLaFileDateText();
        }

        private void CmFoMatchSelectedIndexChanged(object sender, EventArgs e)
        {
            // A user change stores the new index in Param.FoMatch. While IgnoreEvent is set, the
            // stored value is kept and only the controls are brought in line with it.
            ref int match = ref Param.FoMatch;

            if (!IgnoreEvent)
                match = CmFoMatch.SelectedIndex;

            bool bIgnore = IgnoreEvent;
            // Setting the text with IgnoreEvent on stops TbFoMatchTextChanged from overwriting the
            // saved strings. Index 0 blanks and disables the box.
            IgnoreEvent = true;
            TbFoMatch.Text = match > 0 ? Param.FoMatchStrs : null;
            IgnoreEvent = bIgnore;

            TbFoMatch.Enabled = match > 0;
            SetBgTbFoMatch();
        }

        private void TbFoMatchTextChanged(object sender, EventArgs e)
        {
            // Only user typing is saved to Param.FoMatchStrs. Programmatic text changes are
            // skipped.
            if (IgnoreEvent) return;

            Param.FoMatchStrs = TbFoMatch.Text;
            SetBgTbFoMatch();
        }

        private void TsmiNewClick(object sender, EventArgs e)
        {
            UfFindFile.NewInfoWeb();
        }

        private void CxOfsNegativeCheckedChanged(object sender, EventArgs e)
        {
            // The negative option also sets a tooltip on both add and subtract radios that tells
            // about the Shift behaviour. A null tip removes the tooltip.
            bool bValue = CxOfsNegative.Checked;
            SetOfsNegative(bValue);
            string tip = bValue ? "Shift+ 値移行" : null;
            TtGeneral.SetToolTip(RbOfsAdd, tip);
            TtGeneral.SetToolTip(RbOfsSub, tip);
        }

        private void CxOfsDecPointCheckStateChanged(object sender, EventArgs e)
        {
            SetOfsDecPoints(CxOfsDecPoint.CheckState);
        }

        private void LaCopyInfClick(object sender, EventArgs e)
        {
            // Clicking the label clears the drag-drop state, but only when the copy text box is
            // blank or holds only whitespace.
            if (Param.DragDrop && string.IsNullOrEmpty(TbCopy.Text.Trim()))
            {
                Param.DragDrop = false;
                SetCopyError(null);
            }
        }

        /// <summary>
        /// The entry point for every way of opening the form. It reads the ini once, while PathIni
        /// is null, and reuses the current instance when one exists. A disposed instance is treated
        /// as unusable, and the request ends with an error message.
        /// </summary>
        internal static void ShowDialog(FileDateMode mode, string tgt, string topDir, params string[] files)
        {
            string err;
            if (Param.PathIni == null)
            {
                Param.Read(IniPath(), FindFile.bReset, out err);
                if (err != null && bDevEnv)
                    MsgBoxA.MBox(err, CMy.Name + " DEVENV");
            }

            UfFileDate uf = This ?? new UfFileDate();
            if (uf.IsDisposed)
            {
                MsgBoxA.MBox("日時設定は、" +
                    "現在設定されているカルチャー（日時書式）をサポートしていません。" +
                    "実行するにはカルチャーを設定し直す必要があります。" +
                    "\r\n\r\n要求を取り消します。", MsgBoxA.MBIcon.Error);
                return;
            }

            bool fSub = false;
            FileInfo info = null;
            ref UfFileDateTarget tUf = ref UfFileDateTarget.This;
            bool bTgtUf = false;
            if (files.Length == 1)
            {
                // Messages go over this form when it is visible, and otherwise over the main
                // window.
                Form pForm = This == null || This.IsDisposed || !This.Visible ? oFindFile : (Form)This;
                string init = files.Length == 1 ? files[0] : topDir;
                try
                {
                    info = new FileInfo(init);
                    // An attribute value of -1 is treated as a target that no longer exists, and
                    // the request ends with a message.
                    err = info.Attributes == (FileAttributes)(-1) ? Target(init) + "対象が存在しなくなりました。" : null;
                }
                catch (Exception ex) { err = "対象のファイル情報を取得できません。\r\n\r\n" + ex.Message; }
                if (err != null)
                {
                    MsgBoxA.MBox(pForm, err);
                    return;
                }

                if (mode == FileDateMode.CmdLine)
                {
                    // In CmdLine mode a single folder opens the target-selection dialog, and a
                    // single file switches to Single mode.
                    bTgtUf = info.Attributes.HasFlag(FileAttributes.Directory);
                    if (bTgtUf)
                    {
                        if (tUf == null) new UfFileDateTarget();
                        // If the target dialog is cancelled, the settings are saved when WriteIni
                        // is set, and nothing more happens.
                        if (tUf.ShowDialog(info) != DialogResult.OK)
                        {
                            if (Param.WriteIni)
                            {
                                Param.Write(out err);
                                if (err != null)
                                    MsgBoxA.MBox(pForm, err);
                            }
                            return;
                        }
                        // The mode and the subfolder flag chosen in the target dialog are taken
                        // from Param. For the contents or both modes, the folder's parent becomes
                        // the top directory.
                        mode = Param.Mode;
                        fSub = Param.SubFolder;

                        if (mode == FileDateMode.CmdLineFiles ||
                            mode == FileDateMode.CmdLineBoth) topDir = info.DirectoryName;
                    }
                    else
                        mode = FileDateMode.Single;
                }
            }

            // Prepare runs even when the form is already open. In that case only the contents
            // change, and the form is not shown again.
            uf.Prepare(mode, tgt, topDir, fSub, info, files);
            if (!uf.Visible)
            {
                // When the target dialog was used and PosP is set, the form is centred over that
                // dialog's bounds and then moved to fit the screen. Otherwise it is placed by
                // Param.PosK relative to the main window.
                PosP = Param.PosP && bTgtUf;
                if (PosP)
                {
                    uf.StartPosition = FormStartPosition.Manual;
                    uf.Location = Util.Center(uf.Size, tUf.Bounds);
                    Util.bAdjustLocation(uf);
                }
                else
                    SetLocation(uf, oFindFile, Param.PosK);
                uf.ShowDialog(oFindFile);
            }
        }

        internal static string IniPath()
        {
            // Builds the settings file name from the sIni prefix plus "Date.ini" and places it
            // under the application data folder.
            string ini = NsFindFile.Param.sIni + "Date.ini";
            return Path.Combine(sAppData, ini);
        }

        /// <summary>
        /// Stores the target description for a new request and resets the labels, the title and the
        /// status.
        /// </summary>
        private void Prepare(FileDateMode mode, string tgt, string topDir, bool sub, FileInfo info, string[] files)
        {
            Mode = mode;
            TopDir = topDir;
            SubFolder = sub;
            Files = files;
            FilePath = info == null ? null : info.FullName;
            // Info is set only in Single mode. Multi-target modes leave it null, and
            // SetLaFileDateText uses that null to show blank current dates.
            Info = mode == FileDateMode.Single ? info : null;
            InfoExists = info;
            // With no FileInfo, existence checks fall back to the top directory, then to the first
            // file, and otherwise to null.
            if (InfoExists == null)
            {
                string path = !string.IsNullOrEmpty(topDir) ? topDir : files.Length > 0 ? files[0] : null;
                InfoExists = path == null ? null : new FileInfo(path);
            }

            TsmiCopy.Enabled = info != null;

            bool bEnabled = Info != null;
            foreach (Button bt in BtInfos)
                bt.Enabled = bEnabled;

            Dir = info != null && info.Attributes.HasFlag(FileAttributes.Directory);
            // sDir is the target's path relative to topDir when the target lies under it, and
            // otherwise its name. For example, topDir "C:\x" and target "C:\x\y\z.jpg" give
            // "y\z.jpg".
            string sDir = info == null ? null : topDir != null && info.FullName.Length > topDir.Length ?
                info.FullName.Substring(topDir.Length).TrimStart(Path.DirectorySeparatorChar) : info.Name;

            bool bErr = false;
            if (tgt == null)
            {
                int count = files.Length;
                if (mode == FileDateMode.Single) tgt = Dir ? "フォルダ" : "ファイル";
                else if (mode == FileDateMode.CmdLine)
                {
                    // CmdLine mode with no files is an error. The directory labels are then left
                    // unchanged.
                    bErr = count == 0;
                    if (!bErr) tgt = string.Format("{0} 項目", count);
                }
                else
                {
                    tgt = mode == FileDateMode.CmdLineBoth ? "フォルダとフォルダの中身" :
                        mode == FileDateMode.CmdLineFiles ? "フォルダの中身" : "???";
                    if (sub) tgt += "(サブを含む)";
                }
            }
            else tgt += string.Format(" {0:#,0} 項目", files.Length);

            // The title is the form name, then the description, then the relative path. A
            // full-width colon joins the path when a description is present, and a space joins it
            // otherwise.
            this.Text = csThisName + (tgt != null ? " " + tgt : null) + (sDir != null ? tgt != null ? "：" + sDir : " " + sDir : null);

            if (!bErr)
            {
                string dsp = sDir == null ? "対象：" + tgt : tgt + "：" + sDir;
                LaDir.Text = topDir ?? (info == null ? dsp : info.DirectoryName);
                LaFile.Text = info == null && topDir == null ? null : dsp;
                SetTargetExists(true);
            }

            SetLaFileDateText();
            ClearStatus();
            // Event handling starts again only after all controls have been filled.
            IgnoreEvent = false;
        }

        private void SetLaFileDateTextIfChecked()
        {
            // Redraws only the labels whose checkbox is ticked. This happens only for exactly one
            // file, and only when the current dates are not being shown.
            if (Files == null || Files.Length != 1 || CxCurrent.Checked) return;

            if (CxModify.Checked) SetLaFileDateText(LaModify);
            if (CxCreate.Checked) SetLaFileDateText(LaCreate);
            if (CxAccess.Checked) SetLaFileDateText(LaAccess);
        }

        /// <summary>
        /// Fills each preview label with either the current date or the date the active tab would
        /// set. When la is null all three labels are done, and otherwise only the given one.
        /// </summary>
        private void SetLaFileDateText(Label la = null)
        {
            if (!ExistsTarget()) return;

            bool all = la == null;
            DateTime? mod = null, dig = null, org = null;
            DateTime? dt = null;
            // Checked and Indeterminate both show the zeroed form of the manual date, DateZero.
            bool zero = CxZero.CheckState != CheckState.Unchecked;
            bool multi = Info == null;
            bool single = Info != null;
            TabPage page = TcFileDate.SelectedTab;
            ESts exifSts = ESts.Invalid;
            string cpErr = null;
            string fName = null;

            void SetLaDt(Label la0, CheckBox cx, DateTime? dtCur, DateTime dtCp)
            {
                string txt = null;
                // A label shows the current value when CxCurrent is on or the label's own checkbox
                // is off. With multiple targets the current value is null, and the label goes
                // blank.
                if (CxCurrent.Checked || !cx.Checked)
                {
                    if (dtCur.HasValue) txt = DateStrUtcIf(dtCur.Value);
                }
                else
                {
                    if (page == TpManual) txt = DateStrUtcIf(zero ? DateZero : Date);
                    else if (page == TpCopy) txt = cpErr ?? DateStrUtcIf(dtCp);
                    else if (page == TpExif)
                    {
                        if (single)
                        {
                            if (exifSts == ESts.OkFile)
                            {
                                if (!RbManual.Checked)
                                {
                                    // Auto uses the first Exif date present, in the order
                                    // modified, digitized, original. When none is found the
                                    // no-date status text is shown.
                                    DateTime? date = RbAuto.Checked ? (mod != null ? mod : dig != null ? dig : org) :
                                        RbModify.Checked ? mod : RbDigitized.Checked ? dig : RbOriginal.Checked ? org : null;
                                    txt = date == null ? Stsa[(int)ESts.NoDate] : DateStrUtcIf(date.Value);
                                }
                            }
                            else txt = Stsa[(int)exifSts];
                        }
                    }
                    else if (page == TpFName) txt = fName;
                    else if (page == TpOffset)
                    {
                        if (single)
                        {
                            if (OffsetTimeSpanEr != null) txt = OffsetTimeSpanEr;
                            else
                            {
                                // Applying the offset can go past the DateTime range, and then a
                                // range message is shown in place of a date.
                                try
                                { txt = DateStrUtcIf(OffsetDate(dtCur.Value)); }
                                catch { txt = "オフセット後の日時範囲外"; }
                            }
                        }
                    }
                    else if (page != TpFolder && bDevEnv) txt = "DEVENV あり得ない 2";
                }
                la0.Text = txt;
            }

            DateTime dtMod = default, dtCre = default, dtAcc = default;
            // The copy source and the Exif data are read once per call, not once per label. A copy
            // error replaces the date text.
            if (page == TpCopy) GetCopy(out _, out dtMod, out dtCre, out dtAcc, out string _, out cpErr);
            if (page == TpExif) exifSts = ExifDate(0, true, out mod, out dig, out org, false);
            else if (page == TpFName && single)
                fName = ParseDateFileName(FilePath, CxFNameUtc.Checked, out DateTime dt0, out string _) ?
                DateStrUtcIf(dt0) : TbFName.Text.Trim() == "" ? "書式未設定" : "書式不正またはファイル名不適合";

            if (all || la == LaModify)
                SetLaDt(LaModify, CxModify, multi ? dt : Info.LastWriteTime, dtMod);

            if (all || la == LaCreate)
                SetLaDt(LaCreate, CxCreate, multi ? dt : Info.CreationTime, dtCre);

            if (all || la == LaAccess)
                SetLaDt(LaAccess, CxAccess, multi ? dt : Info.LastAccessTime, dtAcc);
        }

        /// <summary>
        /// Stores the manual date and brings every date control in line with it. Change events are
        /// suppressed while the controls are written.
        /// </summary>
        private void SetDate(DateTime date, bool tbDate = false)
        {
            bool bUtc = Param.Utc;
            // In FileTime mode, dates before FILETIME zero (1601-01-01) are clamped to that point,
            // because ToFileTime cannot represent earlier dates.
            if (Param.FileTime)
            {
                DateTime fileTime = bUtc ? DateTime.FromFileTimeUtc(0) : DateTime.FromFileTime(0);
                if (date < fileTime) date = fileTime;
            }

            Date = date;
            CheckState cs = CxZero.CheckState;
            // DateZero never keeps fractions of a second. Checked also sets the seconds to zero:
            // 12:34:56.789 becomes 12:34:00 when Checked and 12:34:56 when Indeterminate.
            // Unchecked uses Date unchanged.
            int second = cs == CheckState.Checked ? 0 : Date.Second;
            DateZero = new DateTime(Date.Year, Date.Month, Date.Day, Date.Hour, Date.Minute, second, date.Kind);

            date = cs == CheckState.Unchecked ? Date : DateZero;
            bool ign = IgnoreEvent;
            IgnoreEvent = true;
            // Dates outside the DateTimePicker's range cannot be shown in it, so the text panel is
            // shown instead. When tbDate is true the call comes from the text box, and its
            // visibility and text are left alone.
            bool bInDtp = date >= DtpDate.MinDate && date <= DtpDate.MaxDate;
            bool bTxt = Param.TextBox;
            if (!tbDate) DtpDate.Visible = !bTxt && bInDtp;
            if (bInDtp && !Param.TextBox) DtpDate.Value = date;
            PnTbDate.BackColor = TbDate.BackColor;
            if (!tbDate)
            {
                PnTbDate.Visible = bTxt || !bInDtp;
                SetTbDateText(date, false);
            }
            NudBinary.Value = date.ToBinary();
            // In FileTime mode the ticks box shows the UTC or local FILETIME. Otherwise UTC mode
            // shows the raw ticks, and local mode shows the ticks of the UTC equivalent.
            NudTicks.Value = Param.FileTime ? (bUtc ? date.ToFileTimeUtc() : date.ToFileTime()) :
                (bUtc ? date.Ticks : date.ToUniversalTime().Ticks);
            SetPnDataBackColor();
            // The tooltip goes on the inner numeric text box when there is one, and on the control
            // itself otherwise.
            TtGeneral.SetToolTip(NudBinary.TbNumeric ?? (Control)NudBinary, string.Format("Kind: {0}", date.Kind));
            IgnoreEvent = ign;
        }

        private string DateFormatDefault()
        {
            // The Format menu choice overrides the others and uses the FindFile format. Otherwise
            // the simple or full format is chosen by CxSimple.
            return TsmiFormat.Checked ? Find.sDateFmt : CxSimple.Checked ? csDateFmt : csDateFmtFull;
        }

        private string DateStr(DateTime dt, string fmt = null)
        {
            if (fmt == null) fmt = DateFormatDefault();
            string str = dt.ToString(fmt);
            // Any Kind other than Local, Utc or Unspecified, gets the UTC suffix.
            if (dt.Kind != DateTimeKind.Local) str += " UTC";
            return str;
        }

        private string DateStrUtcIf(DateTime dt, string fmt = null)
        {
            bool isUtc = dt.Kind == DateTimeKind.Utc;
            // Converts the date to the zone set by Param.Utc before formatting. For example, a
            // local date with UTC on becomes a Utc date and gets the suffix.
            return DateStr(Param.Utc ? (isUtc ? dt : dt.ToUniversalTime()) : (isUtc ? dt.ToLocalTime() : dt), fmt);
        }

        private void SetPnDataBackColor(bool err = false)
        {
            Color color;
            bool tmEn = false;
            // Pink marks an explicit error or unparsable text in the visible text box. Otherwise
            // the panel is tinted, and TmDate is enabled, while the date in effect is later than
            // now.
            if (err || TbDate.Visible && !DateTimeTryParse(TbDate.Text, out _, out _)) color = Color.Pink;
            else
            {
                tmEn = ((CxZero.CheckState == CheckState.Unchecked) ? Date : DateZero) > DateTime.Now;
                color = tmEn ? SystemColors.GradientActiveCaption : PnDate.Parent.BackColor;
            }
            PnDate.BackColor = color;
            TmDate.Enabled = tmEn;
        }
    }
}
