/*
 * Runs the GUI side of the search form. It validates drag-and-drop, lays out the tab pages and
 * result lists, enables the size and attribute filter controls, and labels the execute menu and
 * button. It also parses and edits user commands, copies rows to the clipboard, exports a result
 * list to a file, and handles load, show and close. A timer calls UpdateList, which appends only
 * the entries added to Find's backing lists since the last call; SetListText and bExportToFile
 * read those rows back through each item's Tag index. When Param.oRun.bRun is set, Shown runs one
 * search, then may copy the first row, export and close.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Library;
using static Library.MsgBoxA;
using static NsFindFile.FindFile;

namespace NsFindFile {
    public partial class UfFindFile : Form { // ◆GUI

        /// <summary>
        /// Sets the drag effect to Copy only for acceptable data. String data counts if, after one
        /// leading and one trailing quote are stripped, it names an existing file or directory. A
        /// file drop counts if multi is true or exactly one path is dropped. Every other case stays
        /// None. For example, the string "C:\a b" in quotes is checked as C:\a b. In the
        /// development environment, unknown formats are listed in a message box.
        /// </summary>
        internal static void ControlDragEnter(DragEventArgs e, bool multi) {
            var data = e.Data;
            var effect = DragDropEffects.None;
            if (data.GetDataPresent(typeof(string))) {
                var s = (string)e.Data.GetData(typeof(string));
                // Each end loses at most one quote, so a path wrapped in doubled quotes still
                // fails the existence test.
                if (s.StartsWith("\"")) {
                    s = s.Substring(1);
                }
                if (s.EndsWith("\"")) {
                    s = s.Substring(0, s.Length - 1);
                }
                if (File.Exists(s) || Directory.Exists(s)) {
                    effect = DragDropEffects.Copy;
                }
            }
            else if (data.GetDataPresent(DataFormats.FileDrop)) {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                // With multi false, dropping two files leaves the effect at None.
                if (multi || files.Length == 1) {
                    effect = DragDropEffects.Copy;
                }
            }
            else if (bDevEnv) {
                var f = data.GetFormats();
                MBox("data.GetFormats(): Length " + $"{f.Length}\r\n\r\n" + string.Join("\r\n", f), "DEVENV");
            }
            e.Effect = effect;
        }


        /// <summary>
        /// The title is the selected tab text plus CMy.Name. The ini file name is appended only
        /// when Param.sIni differs from the name, ignoring case.
        /// </summary>
        void SetTitle() {
            string sTitle = taFind.SelectedTab.Text +" - "+ CMy.Name;
            if (string.Compare(Param.sIni, CMy.Name, true) != 0) {
                sTitle += " " + Param.sIniFile;
            }
            Text = sTitle;
        }


        /// <summary>
        /// Shows or hides both add-match panels. When they are shown, lvFile and lvDir move down by
        /// pnAddMatch.Height and shrink by the same amount, so their bottom edge stays put. Both
        /// lists always receive the same top and size, computed from the LvTop, LvWidthD and
        /// LvHeightD offsets.
        /// </summary>
        void SetAddMatch() {
            var bAddMatch = Param.oSetgs.bAddMatch;
            cxChangeAttr.Enabled = bAddMatch;
            pnAddMatch.Visible = bAddMatch;
            pnDirAddMatch.Visible = bAddMatch;
            int iTY = bAddMatch ? LvTop + pnAddMatch.Height : LvTop;
            lvFile.Top = iTY;
            lvDir.Top = iTY;

            var size = new Size(ClientSize.Width - LvWidthD, ClientSize.Height - LvHeightD - (bAddMatch ? pnAddMatch.Height : 0));
            lvFile.Size = size;
            lvDir.Size = size;
        }


        void SetEnabledFileSize() {
            bool bFileSize = cxFileSize.Checked;
            // Each size limit and its companion checkbox follow the master cxFileSize checkbox.
            foreach (var ctl in new Control[] {cmFileSize, nudFileSizeLe,cxFileSizeLe, nudFileSizeGe,cxFileSizeGe}) {
                ctl.Enabled = bFileSize;
            }
        }

        void SetEnabledDirItems() {
            bool bDirs = cxDirItems.Checked;
            foreach (var ctl in new Control[] {cmDirItems, nudDirLe,cxDirLe, nudDirGe,cxDirGe}) {
                ctl.Enabled = bDirs;
            }
        }

        void SetEnabledFileAttr() {
            // cxFileAttr is three-state, so both Checked (OR) and Indeterminate (AND) enable the
            // per-attribute boxes. Only Unchecked (OFF) disables them.
            bool bFileAttr = cxFileAttr.CheckState != CheckState.Unchecked;
            foreach (var cx in CxFileAttrs) {
                cx.Enabled = bFileAttr;
            }
        }

        void SetEnabledDirAttr() {
            bool bChecked = cxDirAttr.Checked;
            foreach (CheckBox cx in CxDirAttrs) {
                // A bool in a box's Tag overrides the master state, pinning that box enabled or
                // disabled whatever cxDirAttr says.
                cx.Enabled = cx.Tag is bool b ? b : bChecked;
            }
        }


        /// <summary>
        /// Sizes the tab control to the client area minus padding. The combo drop-down height is
        /// the space below cmFileName, rounded down to a whole number of items so no partial row
        /// shows. For example, a free height of 250 with iCmItemH 18 gives 18 * 13 = 234. The zero
        /// check prevents a division by zero before the item height is known.
        /// </summary>
        void UpdateSize() {
            taFind.Width = ClientSize.Width - Padding.Left - Padding.Right;
            taFind.Height = ClientSize.Height - Padding.Top - Padding.Bottom;

            int iH = taFind.Height - taFind.ItemSize.Height - taFind.Padding.Y - cmFileName.Bottom - 1;
            // タブを閉じるボタンのある pxTabPageY2Y()= taFind.ItemSize.Height は高すぎて再描画の問題が発生する

            if (iCmItemH != 0) {
                iH = iCmItemH * (iH / iCmItemH);
            }

            cmFileName.DropDownHeight = iH;
            cmDirName.DropDownHeight = iH;
            cmUpdateName.DropDownHeight = iH;

            // Re-running SetAddMatch resizes the list views to the new client size.
            SetAddMatch();
        }


        void SetTooltipCxAttr() {
            var bChg = Param.oSetgs.bChangeAttr;
            // The two marks for "not set" and "don't care" swap with bChangeAttr, matching the
            // states SetCxAttr assigns.
            var sMsg = "✔ OR：1 つでも合う項目を検索\r\n" +
                "－ AND：全て合う項目を検索\r\n　 "+ "OFF：属性を条件にしない\r\n" +
                "Shift+ で各属性をリセットします。\r\n" +
                "\r\n" +
                "各属性チェック・ボックス値の意味は、\r\n" +
                "✔ 設定された項目を検索\r\n" +
                (bChg ? "－ " : "　 ") + "設定されていない項目を検索\r\n" +
                (bChg ? "　 " : "－ ") + "関知しない";
            ttGeneral.SetToolTip(cxFileAttr, sMsg);
            ttGeneral.SetToolTip(cxDirAttr,  sMsg);
        }

        /// <summary>
        /// Loads the per-attribute checkboxes from the saved masks. A box is Checked when its
        /// attribute is in the set mask, otherwise stRev when it is in the unset mask, otherwise
        /// stND. With bChangeAttr true, "not set" shows as Indeterminate and "don't care" as
        /// Unchecked; with it false, the two states swap. The set mask wins when an attribute
        /// appears in both masks. cxAttrs must line up index by index with Attrs.
        /// </summary>
        void SetCxAttr(bool file) {
            CheckState stND = Param.oSetgs.bChangeAttr ? CheckState.Unchecked : CheckState.Indeterminate;
            var stRev = Param.oSetgs.bChangeAttr ? CheckState.Indeterminate : CheckState.Unchecked;

            var setAttr = file ? Param.FileAttrSet : Param.DirAttrSet;
            var unsetAttr = file ? Param.FileAttrUnset : Param.DirAttrUnset;
            var cxAttrs = file ? CxFileAttrs : CxDirAttrs;

            for (int i = 0; i < Attrs.Length; i++) {
                var attr = Attrs[i];
                cxAttrs[i].CheckState = setAttr.HasFlag(attr) ? CheckState.Checked :
                    unsetAttr.HasFlag(attr) ? stRev : stND;
            }
        }


        void SetCheckStateAttr(CheckBox cx, EFindAttr attr) {
            // Or maps to Checked, Off to Unchecked, and every other value (AND) to Indeterminate,
            // matching the legend in the tooltip.
            cx.CheckState = attr == EFindAttr.Or ? CheckState.Checked 
                : attr == EFindAttr.Off ? CheckState.Unchecked : CheckState.Indeterminate;
        }


        /// <summary>
        /// Stores in RcExfDif the per-edge offset between the DWM extended frame and GetWindowRect,
        /// as frame minus window. For example, a window left of 100 and a frame left of 107 give
        /// Left = 7. Returns false if either call fails.
        /// </summary>
        bool GetDwmExtendexFrameDiff() {
            var rc = default(NativeMethods.RECT);
            if (!NativeMethods.GetWindowRect(Handle, ref rc)) {
                if (bDevEnv) MBox(this, "GetDwmExtendexFrameRECT() failed.\r\n" + Util.sWin32Error());
                return false;
            }
            if (!Util.DwmGetExtendFrameRECT(Handle, out RcExfDif)) {
                if (bDevEnv) MBox(this, "GetDwmExtendexFrameRECT() failed.\r\n" + Util.sWin32Error());
                return false;
            }

            RcExfDif.Left -= rc.Left;
            RcExfDif.Right -= rc.Right;
            RcExfDif.Top -= rc.Top;
            RcExfDif.Bottom -= rc.Bottom;

            return true;
        }


        /// <summary>
        /// Compares the current local zone with the one saved in TzInfo. The same object returns at
        /// once. A different Id warns the user, but only when any result list holds items, because
        /// those rows were formatted in the old zone. The warning gains extra notes when a search
        /// is running (btFileStart disabled) or the file-date window is visible. In every path past
        /// the early return, TzInfo becomes the new zone.
        /// </summary>
        void TimeChanged() {
            var tz = TimeZoneInfo.Local;
            if (tz == TzInfo) {
                return;
            }
            if (tz.Id != TzInfo.Id) {
                if (lvFile.Items.Count != 0 || lvDir.Items.Count != 0 || lvUpdate.Items.Count != 0 || lvError.Items.Count != 0) {
                    string msg = "タイムゾーンが「" + TzInfo.DisplayName + "」から「" + tz.DisplayName + "」に変わりました。" +
                        "\r\n\r\n" + "必要により検索し直してください。" + "検索し直さない場合は時刻表示や取得値は旧タイムゾーンのままであることに注意ください。";
                    if (!btFileStart.Enabled) {
                        msg += "\r\n\r\n" + "また、検索中にタイムゾーンが変わりました。検索を中止して検索し直すことを勧めます。" +
                            "（どこからタイムゾーンが変わったのか判別できない他、日時を検索条件にしている場合は条件判定を誤った恐れがあります）";
                    }
                    if (UfFileDate.This != null && UfFileDate.This.Visible) {
                        msg += "\r\n\r\n" + "なお「ファイル・フォルダ日時設定」の表示や値は更新済みです。";
                    }
                    MBox(msg);
                }
            }
            TzInfo = tz;
        }

        void SystemEventsTimeChanged(object sender, EventArgs e) {
            // Without clearing these caches, TimeZoneInfo.Local and the culture data would keep
            // returning the old zone, so TimeChanged would see no change.
            TimeZoneInfo.ClearCachedData();
            System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();

            // The date window updates first, so the message built in TimeChanged can say its
            // values are already updated. The check below moves the work onto the form's UI thread
            // when the event is raised on another thread.
            Action act = () => {
                UfFileDate.This?.TimeChanged();
                TimeChanged();
            };
            if (InvokeRequired) Invoke(act);
            else act();
        }

        void SystemEventsDisplaySettingsChanged(object sender, EventArgs e) {
            // The Func<bool> only gives Invoke a delegate; the bool result is discarded in both
            // branches.
            if (InvokeRequired) Invoke(new Func<bool>(GetDwmExtendexFrameDiff));
            else GetDwmExtendexFrameDiff();
        }


        #region 実行(ファイルを開く)

        /// <summary>
        /// Gives each execute menu item its EExecute value in Tag, then checks the item for
        /// Param.eExecute. Any unmatched value falls back to Open. The custom items take their
        /// saved menu text before the button label is refreshed.
        /// </summary>
        void PrepareExe() {
            TsmiOpen.Tag = EExecute.Open;
            TsmiFolder.Tag = EExecute.Folder;
            TsmiDelete.Tag = EExecute.Delete;
            TsmiShell.Tag = EExecute.ShellMenu;
            TsmiSetDate.Tag = EExecute.SetDate;
            TsmiPath.Tag = EExecute.CopyPath;
            TsmiLine.Tag = EExecute.CopyLine;
            TsmiExeA.Tag = EExecute.ExeA;
            TsmiExeB.Tag = EExecute.ExeB;
            TsmiExeC.Tag = EExecute.ExeC;

            switch (Param.eExecute) {
            case EExecute.ExeC: TsmiExeC.Checked = true; break;
            case EExecute.ExeB: TsmiExeB.Checked = true; break;
            case EExecute.ExeA: TsmiExeA.Checked = true; break;
            case EExecute.CopyLine: TsmiLine.Checked = true; break;
            case EExecute.CopyPath: TsmiPath.Checked = true; break;
            case EExecute.SetDate:  TsmiSetDate.Checked = true; break;
            case EExecute.ShellMenu:  TsmiShell.Checked = true; break;
            case EExecute.Delete: TsmiDelete.Checked = true; break;
            case EExecute.Folder:   TsmiFolder.Checked = true; break;
            default: TsmiOpen.Checked = true; break;
            }
            TsmiExeA.Text = Param.oExeA.Menu;
            TsmiExeB.Text = Param.oExeB.Menu;
            TsmiExeC.Text = Param.oExeC.Menu;
            TsmiHistory.Checked = Param.bHistExe;

            SetBtFileOpenText();
        }


        void SetBtFileOpenText() {
            btFileOpen.Text = BtFileOpenText(Param.eExecute, null);
        }


        /// <summary>
        /// Builds the open button label for eExe. Accelerators are shown when bShowAcc says so, or,
        /// when it is null, if any custom command label has a mnemonic. Built-in commands, ordered
        /// before ExeA, take saExe text and, when accelerators are shown, the four-character
        /// "(&amp;X)" copied from their menu item. Custom commands use Button or Menu, with the
        /// mnemonic stripped when accelerators are hidden.
        /// </summary>
        string BtFileOpenText(EExecute eExe, bool? bShowAcc) { // 既定値は実行するコマンドがわからない"路"で呼ばれるので、Param から逆参照する。
            // A literal ampersand is written "&&", so it is removed before searching for a
            // remaining single '&'.
            bool HasAcc(CExecute exe) => (exe.Button ?? exe.Menu).Replace("&&", "").IndexOf('&') >= 0; 
            bool bAcc = bShowAcc is bool b ? b : HasAcc(Param.oExeA) || HasAcc(Param.oExeB) || HasAcc(Param.oExeC);
            string s;

            if (eExe < EExecute.ExeA) {
                s = saExe[(int)eExe];
                if (bAcc) {
                    var tsmi = GetTsmiExecute(eExe);
                    if (tsmi != null) {
                        string t = tsmi.Text;
                        int i = t.IndexOf("(&");
                        if (i >= 0 && t.Length >= i + 4) {
                            // SetDate swaps in a shorter base word before the mnemonic is
                            // appended.
                            s = (eExe == EExecute.SetDate ? "日時" : s) + t.Substring(i, 4);
                        }
                    }
                }
            } else {
                var exe = GetParamExe(eExe);
                s = exe.Button ?? exe.Menu;
                if (!bAcc && s.IndexOf('&') >= 0) {
                    // Escaped "&&" is parked as "\0" so the search below only finds a real
                    // mnemonic. For example, "Save && &Run" becomes "Save && Run".
                    s = s.Replace("&&", "\0");
                    var idx = s.IndexOf("(&");
                    if (idx >= 0 && s.Length >= idx + 4 && s.EndsWith(")")) {
                        // For example, "Notepad(&N)" becomes "Notepad". Without a trailing "(&X)",
                        // the else branch drops the first single '&', as in "&Edit" becoming
                        // "Edit".
                        s = (idx == 0 ? null : s.Substring(0, idx)) + s.Substring(idx + 4);
                    } else {
                        idx = s.IndexOf('&');
                        if (idx >= 0) {
                            s = (idx == 0 ? null : s.Substring(0, idx)) +
                                (idx == s.Length - 1 ? null : s.Substring(idx + 1));
                        }
                    }
                    s = s.Replace("\0", "&&");
                }
            }
            return s.Trim();
        }

        /// <summary>
        /// Any value that is not a custom command gets a placeholder object with Menu "???", so
        /// callers always get a non-null CExecute.
        /// </summary>
        static CExecute GetParamExe(EExecute eExe) {
            switch (eExe) {
            case EExecute.ExeC: return Param.oExeC;
            case EExecute.ExeB: return Param.oExeB;
            case EExecute.ExeA: return Param.oExeA;
            default: return new CExecute() {Menu = "???"};
            }
        }


        /// <summary>
        /// Returns null for the custom commands, which have no fixed menu item here. BtFileOpenText
        /// then keeps the plain saExe text.
        /// </summary>
        ToolStripMenuItem GetTsmiExecute(EExecute eExe) {
            switch (eExe) {
            case EExecute.CopyLine: return TsmiLine;
            case EExecute.CopyPath: return TsmiPath;
            case EExecute.SetDate: return TsmiSetDate;
            case EExecute.ShellMenu: return TsmiShell;
            case EExecute.Delete: return TsmiDelete;
            case EExecute.Folder: return TsmiFolder;
            case EExecute.Open: return TsmiOpen;
            default: return null;
            }
        }


        /// <summary>
        /// Expands environment variables, trims the input, and splits it at the first space outside
        /// quotes. Quotes around the program part are dropped; the arguments keep theirs. For
        /// example, "C:\My Apps\a.exe" -x "$FILE$" gives cmd C:\My Apps\a.exe and args -x "$FILE$".
        /// An empty command or an unbalanced quote returns (null, null) with err set.
        /// </summary>
        internal static (string cmd, string args) ParseExecute(string cmd, out string err) { // "q" は File.Exists でエラーになる(\0\t\n等不可、空白と属性不可、前後の空白不可)
            (string cmd2, string args2) ret = (null, null);
            if (cmd != null) { // Windows は \" 等の escape がないので、"\\\"" 等の日本語名検査は不要
                cmd = Environment.ExpandEnvironmentVariables(cmd).Trim();
            }
            if (string.IsNullOrEmpty(cmd)) {
                err = "実行するコマンドが入力されていません。";
                return ret;
            }

            string rep = null; // "" を除いたコマンド文字列に含まれないなはずの文字
            // Picks the first of these control characters absent from cmd as a placeholder for
            // doubled backslashes. It throws only if all seven occur in the command.
            foreach (var c in "\0\v\b\f\t\r\n") {
                if (cmd.IndexOf(c) == -1) { rep = c.ToString(); break; }
            }
            if (rep == null) {
                throw new Exception("ParseExecute() cmd:" + cmd);
            }

            cmd = cmd.Replace(@"\\", rep); // .Net Framework が \" を " へ置換するので "\\" を変換してから文字列解析する(.NetCore は \" も " もそのまま)
            bool bQuote = false;
            bool bArgs = false;
            var sbCmd = new StringBuilder();
            var sbArgs = new StringBuilder();
            for (int i = 0; i < cmd.Length; i++) {
                char c = cmd[i];
                if (c == '"') {
                    bQuote = !bQuote;
                    if (bArgs) sbArgs.Append(c);
                }
                else if (!bQuote && !bArgs && c == ' ') {
                    bArgs = true;
                }
                else if (bArgs) {
                    sbArgs.Append(c);
                }
                else {
                    sbCmd.Append(c);
                }
            }

            // bQuote is still true after an odd number of quotes.
            if (bQuote) {
                err = "実行するコマンド指定で \" が閉じていません。";
                return ret;
            }

            err = null;
            // The placeholder is turned back into the doubled backslash, so those pairs pass
            // through unchanged.
            return (sbCmd.Replace(rep, @"\\").ToString(), sbArgs.Replace(rep, @"\\").ToString());
        }

        /// <summary>
        /// Shows an input box prefilled as "Menu, Button, Command" and returns true only when it
        /// closes with OK. Validation runs in FormClosing, so invalid input sets Cancel and the
        /// dialog stays open for correction. Empty input resets oExe to a default label built from
        /// its letter A, B or C, with that label plus "(&amp;letter)" as the menu text and a null
        /// command.
        /// </summary>
        bool InputExecute(CExecute oExe) {
            var msg = "実行するコマンドを入力します。\r\n" +
                "\r\n" +
                "書式は「メニュー表示, ボタン表示, コマンド」です。\r\n" +
                "「ボタン表示」は省略すると「メニュー表示」と同じになります。\r\n" +
                "「コマンド」では、ファイルのパス、ディレクトリ部分、名前部分はそれぞれ $FILE$, $DIR$, $NAME$ の指定で置換します。\r\n" +
                "コマンドのパスや引数にスペースを含む場合は \"\" で括ります。\r\n" +
                "入力を空白にすると既定値にリセットします。\r\n" +
                "\r\n" +
                "（例）メモ帳(&N), , C:\\Windows\\notepad.exe \"$FILE$\"";
            var dlg = new MBDlgNew(mb => {
                mb.tbMsg.MinimumSize = new Size(Math.Min(300, Screen.FromControl(this).WorkingArea.Width), 0);
                mb.laMsg.UseMnemonic = false;
                mb.FormClosing += (sndr, ea) => {
                    if (mb.DialogResult != DialogResult.OK) {
                        return;
                    }
                    var sIn = mb.tbMsg.Text.Trim();
                    if (sIn == "") {
                        string name = oExe == Param.oExeA ? "A" : oExe == Param.oExeB ? "B" : oExe == Param.oExeC ? "C" : "?";
                        oExe.Button = "実行" + name;
                        oExe.Menu = oExe.Button + "(&" + name + ")";
                        oExe.Command = null;
                        return;
                    }

                    // ASCII and two full-width commas all separate fields. Exactly three parts are
                    // required, so a comma inside the command text makes the input invalid.
                    var parts = sIn.Split(new[] { ',', '、', '，' });
                    if (parts.Length != 3) {
                        MBox(mb, "入力の書式が不正です。");
                        ea.Cancel = true;
                        return;
                    }
                    var cmd = parts[2].Trim();
                    ParseExecute(cmd, out string err); // 書式チェックのみで解析結果は使わない
                    if (err != null) {
                        MBox(mb, err);
                        ea.Cancel = true;
                        return;
                    }

                    // The snapshot restores the previous values if the user chooses to edit a
                    // duplicate label.
                    var old = oExe.Clone();
                    oExe.Menu = parts[0].Trim();
                    var button = parts[1].Trim();
                    oExe.Button = button == "" ? null : button;
                    oExe.Command = cmd;

                    // ボタン表示が他の実行と重複するチェック
                    var exe = oExe.Exe;
                    // Compares this command's label, without accelerators, against the label of
                    // every EExecute value. Any answer except No restores the old values and keeps
                    // the dialog open. No accepts the duplicate, and the loop goes on to prompt
                    // for any further match.
                    var s = BtFileOpenText(exe, false);
                    foreach (var en in (EExecute[])Enum.GetValues(typeof(EExecute))) {
                        if (en != exe && s == BtFileOpenText(en, false)) {
                            msg = "「ボタン表示」が他と重複しています。使用者が混乱する恐れがあるため変更することを勧めます。\r\n" +
                                "\r\n" +
                                "変更しますか？";
                            if (MBox(mb, msg, MBBtns.YesNo) != DialogResult.No) {
                                oExe.Menu = old.Menu;
                                oExe.Button = old.Button;
                                oExe.Command = old.Command;
                                ea.Cancel = true;
                                return;
                            }
                        }
                    }
                };
            });

            var mbd = new MBData() {Msg = msg, Btns = MBBtns.OKCancel, Icon = MBIcon.Question, Dlg = dlg, Owner = this,
                TBox = oExe.Menu + ", " + oExe.Button + ", " + oExe.Command};

            return MBox(mbd) == DialogResult.OK;
        }


        /// <summary>
        /// Stores the choice in Param, refreshes the button label, and checks only the matching
        /// menu item so the items behave like radio buttons.
        /// </summary>
        void SetExecute(EExecute exe) {
            Param.eExecute = exe;
            SetBtFileOpenText();
            TsmiOpen.Checked = exe == EExecute.Open;
            TsmiFolder.Checked = exe == EExecute.Folder;
            TsmiDelete.Checked = exe == EExecute.Delete;
            TsmiShell.Checked = exe == EExecute.ShellMenu;
            TsmiSetDate.Checked = exe == EExecute.SetDate;
            TsmiPath.Checked = exe == EExecute.CopyPath;
            TsmiLine.Checked = exe == EExecute.CopyLine;
            TsmiExeA.Checked = exe == EExecute.ExeA;
            TsmiExeB.Checked = exe == EExecute.ExeB;
            TsmiExeC.Checked = exe == EExecute.ExeC;
        }
        #endregion


        #region クリップボード

        /// <summary>
        /// Joins the row's cell texts with a tab, or with CRLF when cxDelimLf is checked. In the
        /// CRLF case, the extra empty element adds a trailing line break, so the cells "a" and "b"
        /// copy as "a\r\nb\r\n". A clipboard failure shows its reason.
        /// </summary>
        void CopyLine(ListViewItem oLVI) {
            var list = new List<string>();
            foreach (ListViewItem.ListViewSubItem xItem in oLVI.SubItems) {
                list.Add(xItem.Text);
            }
            string sDelim = cxDelimLf.Checked ? "\r\n" : "\t";
            if (cxDelimLf.Checked) {
                list.Add("");
            }

            if (!bWriteToClipboard(string.Join(sDelim, list), out string s)) {
                MBox(this, "コピーできません。\r\n"+ s);
                return;
            }
        }
        #endregion


        #region リストとファイル一覧

        /// <summary>
        /// Temporarily points Find.lvList at oLV, clears it, and lets UpdateList refill it from
        /// index 0 of the matching backing list. The previous target is then restored so an active
        /// search keeps filling its own list.
        /// </summary>
        void RestoreLv(ListView oLV) {
            var lv = Find.lvList; // UpdateList() は Find.lvList のリストを作る
            Find.lvList = oLV;
            oLV.Items.Clear();
            UpdateList();
            Find.lvList = lv;
        }

        internal void tmListView_Tick(object sender, EventArgs e) {
            UpdateList();
        }

        // 日時と属性の表示書式の変更をリストに反映する
        void SetListText() {
            // Each item's Tag holds its index into the backing list, so rows still find their
            // source after sorting. The column numbers must match the layout built in UpdateList.
            string sDate = Find.sDateFmt;
            foreach (ListViewItem lvi in lvFile.Items) {
                var oi = Find.loFileInfo[(int)lvi.Tag];
                lvi.SubItems[2].Text = oi.DateWrite.ToString(sDate);
                lvi.SubItems[3].Text = oi.DateCreate.ToString(sDate);
                lvi.SubItems[5].Text = Find.sAttributes(oi.Attr);
            }
            foreach (ListViewItem lvi in lvDir.Items) {
                var oi = Find.loDirInfo[(int)lvi.Tag];
                lvi.SubItems[4].Text = oi.DateWrite.ToString(sDate);
                lvi.SubItems[5].Text = oi.DateCreate.ToString(sDate);
                lvi.SubItems[6].Text = Find.sAttributesWoDir(oi.Attr);
            }
            foreach (ListViewItem lvi in lvUpdate.Items) {
                var oi = Find.loUpdateInfo[(int)lvi.Tag];
                // An empty path means no entry of that kind, so its date cell stays blank, as when
                // the row was first built.
                if (oi.PathFileWrite != "") lvi.SubItems[2].Text = oi.DateFileWrite.ToString(sDate);
                if (oi.PathFileCreate != "") lvi.SubItems[4].Text = oi.DateFileCreate.ToString(sDate);
                if (oi.PathDirWrite != "") lvi.SubItems[6].Text = oi.DateDirWrite.ToString(sDate);
                if (oi.PathDirCreate != "") lvi.SubItems[8].Text = oi.DateDirCreate.ToString(sDate);
            }
        }

        // 結果をファイルに出力する（設定により検索条件を先に出力する）
        bool bExportToFile(ListView oLV, string sPath) {
            // iLv is -1 for a list other than these four, which suppresses the header. The
            // search-history line is written only for lists within oaCmName, choosing the entry
            // whose dtFind equals that search's dtEnd. The status label text and a blank line
            // follow.
            var sb = new StringBuilder();
            int iLv = Array.IndexOf(new[] { lvFile, lvDir, lvUpdate, lvError }, oLV);
            if (cxExportParam.Checked && iLv >= 0) {
                if (iLv < oaCmName.Length) {
                    var dtEnd = new[] { oFileParam, oDirParam, oUpdateParam }[iLv].dtEnd;
                    foreach (FindHistory oHist in oaCmName[iLv].Items) {
                        if (oHist.dtFind == dtEnd) {
                            sb.AppendLine(sHistItem(iLv == 0, oHist, true));
                            break;
                        }
                    }
                }
                sb.AppendLine(new[] { laFileSts, laDirSts, laUpdateSts, laError }[iLv].Text).AppendLine();
            }
            var list = new List<string>();
            foreach (ColumnHeader ch in oLV.Columns) {
                // Sort-direction arrows are trimmed from the header text.
                list.Add(ch.Text.TrimEnd('↓', '↑'));
            }
            sb.AppendLine(string.Join("\t", list));
            foreach (ListViewItem lvi in oLV.Items) {
                list.Clear();
                foreach (ListViewItem.ListViewSubItem xItem in lvi.SubItems) {
                    list.Add(xItem.Text);
                }
                sb.AppendLine(string.Join("\t", list));
            }

            try {
                // Encoding.UTF8 writes a byte-order mark before the text.
                File.WriteAllText(sPath, sb.ToString(), Encoding.UTF8);
            }
            catch (Exception ex) {
                // A failure always returns false, but the dialog appears only when the error mode
                // is Dialog, so batch runs can fail quietly.
                if (Param.oRun.eAtError == Param.AtError.Dialog) {
                    MBox(this, "ファイルに出力できません。\r\n" + sPath + "\r\n\r\n" + ex.Message);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends to whichever list Find.lvList points at the entries added since the last call,
        /// starting at the list's current count. A null slot ends the batch, leaving the rest for a
        /// later tick, and the loop also stops once index iMaxCount - 1 is added. For example, 100
        /// shown, 150 found and a limit of 1000 add indices 100 to 149. Returns false when the
        /// counts already match or the target is another list.
        /// </summary>
        bool UpdateList() {
            if (Find.lvList == lvFile) {
                if (lvFile.Items.Count == Find.loFileInfo.Count) {
                    return false;
                }
                var list = new List<ListViewItem>();
                for (int i = lvFile.Items.Count; i < Find.loFileInfo.Count; i++) {
                    var oi = Find.loFileInfo[i];
                    if (oi == null) {
                        break;
                    }
                    var lvi = new ListViewItem(new[] {
                        oi.FileName, oi.DirName,
                        oi.DateWrite.ToString(Find.sDateFmt), oi.DateCreate.ToString(Find.sDateFmt),
                        oi.FileSize.ToString("#,0"), Find.sAttributes(oi.Attr)
                    });
                    // Records the backing-list index that SetListText and bExportToFile read back.
                    lvi.Tag = i;
                    list.Add(lvi);
                    if (i + 1 >= Param.iMaxCount) {
                        break;
                    }
                }
                lvFile.Items.AddRange(list.ToArray());
                // Scrolls to the newest row only while unsorted, because a sorter places the new
                // items elsewhere.
                if (lvFile.ListViewItemSorter == null && lvFile.Items.Count != 0) {
                    lvFile.EnsureVisible(lvFile.Items.Count -1); // ListViewItemSorter を設定すると空振り
                }
            }
            else if (Find.lvList == lvDir) {
                if (lvDir.Items.Count == Find.loDirInfo.Count) {
                    return false;
                }
                var list = new List<ListViewItem>();
                for (int i = lvDir.Items.Count; i < Find.loDirInfo.Count; i++) {
                    var oi = Find.loDirInfo[i];
                    if (oi == null) {
                        break;
                    }
                    var lvi = new ListViewItem(new[] {
                        oi.FileName, oi.DirName,
                        oi.Dirs < 0 ? "不明" : $"{oi.Dirs:#,0}", oi.Files < 0 ? "不明" : $"{oi.Files:#,0}",
                        oi.DateWrite.ToString(Find.sDateFmt), oi.DateCreate.ToString(Find.sDateFmt),
                        Find.sAttributesWoDir(oi.Attr)
                    });
                    lvi.Tag = i;
                    list.Add(lvi);
                    if (i + 1 >= Param.iMaxCount) {
                        break;
                    }
                }
                lvDir.Items.AddRange(list.ToArray());
                if (lvDir.ListViewItemSorter == null && lvDir.Items.Count != 0) {
                    lvDir.EnsureVisible(lvDir.Items.Count -1); // ListViewItemSorter を設定すると空振り
                }
            }
            else if (Find.lvList == lvUpdate) {
                if (lvUpdate.Items.Count == Find.loUpdateInfo.Count) {
                    return false;
                }
                var list = new List<ListViewItem>();
                var sDate = Find.sDateFmt;
                for (int i = lvUpdate.Items.Count; i < Find.loUpdateInfo.Count; i++) {
                    var oi = Find.loUpdateInfo[i];
                    if (oi == null) {
                        break;
                    }
                    var sFW = "";
                    var sDW = "";
                    var sFC = "";
                    var sDC = "";
                    // Each date is formatted only when its path is non-empty, so categories
                    // without a match show blank cells.
                    if (oi.PathFileWrite != "") {
                        sFW = oi.DateFileWrite.ToString(sDate);
                    }
                    if (oi.PathFileCreate != "") {
                        sFC = oi.DateFileCreate.ToString(sDate);
                    }
                    if (oi.PathDirWrite != "") {
                        sDW = oi.DateDirWrite.ToString(sDate);
                    }
                    if (oi.PathDirCreate != "") {
                        sDC = oi.DateDirCreate.ToString(sDate);
                    }
                    var lvi = new ListViewItem(new[] { oi.SubDir, oi.PathFileWrite, sFW, oi.PathFileCreate, sFC,
                                                       oi.PathDirWrite, sDW, oi.PathDirCreate, sDC });
                    lvi.Tag = i;
                    list.Add(lvi);
                    if (i + 1 >= Param.iMaxCount) {
                        break;
                    }
                }
                lvUpdate.Items.AddRange(list.ToArray());
                if (lvUpdate.ListViewItemSorter == null && lvUpdate.Items.Count != 0) {
                    lvUpdate.EnsureVisible(lvUpdate.Items.Count -1); // ListViewItemSorter を設定すると空振り
                }
            }
            else {
                return false;
            }
            return true;
        }
        #endregion


        #region 新バージョン情報

        /// <summary>
        /// Holding exactly Shift copies CMy.LatestInfoUrl to the clipboard instead of opening it;
        /// other modifier combinations open it. Process.Start may return null, hence the
        /// null-conditional Dispose. When the About form is open, its link is marked visited.
        /// </summary>
        internal static void NewInfoWeb() {
            if (ModifierKeys == Keys.Shift) {
                if (!bWriteToClipboard(CMy.LatestInfoUrl, out string sErr) && bDevEnv) {
                    MBox("NewInfoWeb(): bWriteToClipboard()\r\n"+ sErr, CMy.Name + " DEVENV");
                }
                return;
            }
            Process.Start(CMy.LatestInfoUrl)?.Dispose();
            var about = AboutC.About;
            if (about != null) {
                about.LlInfoLatest.LinkVisited = true;
            }
        }
        #endregion



        #region フォーム関係

        void ufFindFile_Load(object sender, EventArgs e) {
            if (NumericUpDownB.UseTbNumeric) {
                NumericUpDownB.SetTbNumberRecur(this, true);
            }

            nudFileSizeLe.SetLocTbNumeric();
            nudFileSizeLe.SetSizeTbNumeric();

            // SystemEvents are static, so these handlers are removed again in FormClosing. TzInfo
            // is captured before the TimeChanged handler is attached, giving the first comparison
            // a baseline.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEventsDisplaySettingsChanged;
            TzInfo = TimeZoneInfo.Local;
            Microsoft.Win32.SystemEvents.TimeChanged += SystemEventsTimeChanged;

            if (cmFileName.Items.Count != 0) {
                cmFileName.SelectedIndex = 0;
            }
            if (cmDirName.Items.Count != 0) {
                 cmDirName.SelectedIndex = 0;
            }
            if (cmUpdateName.Items.Count != 0) {
                cmUpdateName.SelectedIndex = 0;
            }

            // Assigning the index already selected raises no change event, so the title is set
            // directly in that case.
            if (taFind.SelectedIndex == Param.iFindPage) {
                SetTitle();
            } else { // 実行中の追加があると変化する
                taFind.SelectedIndex =  Param.iFindPage;
            }

            var tbDir = new TextBox[] { tbFileDir, tbDirDir, tbUpdateDir };
            // Stored name and folder values prefill only the search pages 0 to 2; empty strings
            // leave the controls as they are.
            if (Param.iFindPage >= 0 && Param.iFindPage < oaCmName.Length) {
                if (Param.sObjName != "") {
                    oaCmName[Param.iFindPage].Text = Param.sObjName;
                }
                if (Param.sObjDir != "") {
                    tbDir[Param.iFindPage].Text = Param.sObjDir;
                }
            }

            if (Param.sExclude != "") {
                tbExclude.Text = Param.sExclude;
            }

            Find.SetDateFmt();
            // Sets the date format before the resize handler lays out the form.
            ufFindFile_ResizeEnd(this, null);
        }


        void ufFindFile_Shown(object sender, EventArgs e) {
            TopMost = false;
            // The DWM frame can be measured only once the window is shown, so the offsets are
            // taken here.
            GetDwmExtendexFrameDiff();

            if (!Param.oRun.bRun || Param.iFindPage < 0 || Param.iFindPage > 2) {
                return;
            }

            // In batch mode, runs the selected page's search synchronously with the controls
            // disabled. A failed search sets OtherError and exits the application at once.
            DisableFind();
            bool bRet = false;
            if (Param.iFindPage == 0) {
                bRet = bListFile();
            }
            else if (Param.iFindPage == 1) {
                bRet = bListDirectory();
            }
            else if (Param.iFindPage == 2) {
                bRet = bListUpdate();
            }
            EnableFind();
            if (!bRet) {
                eRetCode = RetCode.OtherError;
                Application.Exit();
                return;
            }

            ListView[] aLV = { lvFile, lvDir, lvUpdate };
            var lv = aLV[Param.iFindPage];
            if (Param.oRun.bCopyTopLine) {
                // The first row is joined with a tab, or CRLF when cxDelimLf is checked, and ends
                // with CRLF. An empty list copies just the delimiter and CRLF.
                var delim = "\t"; if (cxDelimLf.Checked) delim = "\r\n";
                var sLine = delim;
                if (lv.Items.Count != 0) {
                    var oList = new List<string>();
                    var lvi = lv.Items[0];
                    foreach (ListViewItem.ListViewSubItem xItem in lvi.SubItems) {
                        oList.Add(xItem.Text);
                    }
                    sLine = string.Join(delim, oList);
                }
                // In the development environment, a clipboard failure returns early, skipping
                // export and exit; elsewhere the run continues.
                if (!bWriteToClipboard(sLine + "\r\n", out var sErr) && bDevEnv) {
                    MBox("ufFindFile_Shown(): bWriteToClipboard()\r\n" + sErr);
                    return;
                }
            }

            if (!string.IsNullOrEmpty(Param.oRun.sExportTo)) {
                // An export failure only sets the return code; closing still follows when bExitEnd
                // is set.
                if (!bExportToFile(lv, Param.oRun.sExportTo)) {
                    eRetCode = RetCode.OtherError;
                }
            }

            if (Param.oRun.bExitEnd) {
                Close();
            }
        }


        void ufFindFile_FormClosing(object sender, FormClosingEventArgs e) {
            // Detaches from the static system events first, then asks any running search to stop
            // through Find.bCancel.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEventsDisplaySettingsChanged;
            Microsoft.Win32.SystemEvents.TimeChanged -= SystemEventsTimeChanged;
            Find.bCancel = true;

            // A failed ini write only shows its message; the form still closes.
            if (bWriteIni && !Param.bWriteIniFile(out string s)) {
                MBox(s);
            }
            // Handles queued messages before the UI thread blocks in Join, which waits up to 30
            // seconds for the search thread.
            Application.DoEvents();

            if (oThread != null && oThread.IsAlive) {
                oThread.Join(30000);
            }
            if (Find.oUfStatus != null) {
                Find.oUfStatus.mStatus.Close();
                Find.oUfStatus.Dispose();
            }
            if (oFileDialog != null) {
                oFileDialog.Dispose();
            }
            if (oFolderDialog != null) {
                oFolderDialog.Dispose();
            }
            if (oGetShortcutTarget != null) {
                oGetShortcutTarget.ReleaseResource();
            }
        }





        /// <summary>
        /// Draws one history entry of an owner-drawn combo. Index -1 means there is no item to
        /// draw. The text comes from sHistItem, with the file flag true only for cmFileName, and
        /// every combo uses cmFileName's font. The y offset iCmItemH / 10 pads the text, so a
        /// 20-pixel row starts 2 pixels down.
        /// </summary>
        void cmCmbBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
            var iIdx = e.Index;
            if (iIdx < 0) {
                return;
            }
            var oCm = (ComboBox)sender;
            var oHist = (FindHistory)oCm.Items[iIdx];

            var sText = sHistItem(sender == cmFileName, oHist, true);
            e.DrawBackground();
            using (var oBrush = new SolidBrush(e.ForeColor)) {
                e.Graphics.DrawString(sText, cmFileName.Font, oBrush, e.Bounds.X, e.Bounds.Y + iCmItemH / 10);
            }
            e.DrawFocusRectangle();
        }
        #endregion
    }
}
