/*
 * Event handlers for the find form turn control changes, drops, menu picks and button clicks into
 * values on Param and Param.oSetgs, then call form helpers to refresh enabled state, tooltips,
 * title or list text. Nearly every handler returns at once while IgnoreChange is set, and handlers
 * that write back to controls set it around those writes so the resulting change events do not
 * feed display values back into Param. Size and item-count bounds keep the checkbox state in the
 * sign of the stored value. Attribute checkboxes maintain a pair of set/unset masks per attribute,
 * and the action button dispatches on Param.eExecute.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Library;

namespace NsFindFile
{
    public partial class UfFindFile : Form
    {
        /// <summary>
        /// Shared drop target for three name/directory pairs: a plain drop fills only the control
        /// dropped on, while a Shift drop fills both the name and the directory of that pair.
        /// </summary>
        private void FileDirUpdateDragDrop (object sender, DragEventArgs e)
        {
            // Equality means Shift must be the only modifier held; Shift+Ctrl takes the
            // single-field path.
            bool bShift = (Control.ModifierKeys == Keys.Shift);

            // ドロップされた値を文字列に変換する
            string sValue;
            IDataObject oData = e.Data;
            // Text takes precedence over a file drop, and from a file drop only the first path is
            // used; any other data format is ignored without a message.
            if (oData.GetDataPresent(typeof(string)))
            {
                sValue = (string)e.Data.GetData (typeof(string));
            }
            else if (oData.GetDataPresent(DataFormats.FileDrop))
            {
                sValue = ((string[])e.Data.GetData(DataFormats.FileDrop, false))[0];
            }
            else
            {
                return;
            }

            // Any exception from the path calls below is caught and shown with the dropped value,
            // leaving the controls unchanged.
            try
            {
                // Example: dropping the file C:\work\a.txt gives sName "a.txt" and sDir "C:\work";
                // dropping the folder C:\work gives sName "work" and sDir "C:\work" itself.
                bool bDir = Directory.Exists(sValue);
                string sName = Path.GetFileName(sValue);
                string sDir = bDir ? sValue : Path.GetDirectoryName(sValue);

                if (bShift) {
                    if (sender == cmFileName || sender == tbFileDir) {
                        cmFileName.Text = sName;
                        tbFileDir.Text = sDir;
                    } else if (sender == cmDirName || sender == tbDirDir) {
                        cmDirName.Text = sName;
                        tbDirDir.Text = sDir;
                    } else if (sender == cmUpdateName || sender == tbUpdateDir) {
                        cmUpdateName.Text = sName;
                        tbUpdateDir.Text = sDir;
                    }
                } else {
                    if (sender == cmFileName) {
                        cmFileName.Text = sName;
                    } else if (sender == tbFileDir) {
                        tbFileDir.Text = sDir;
                    } else if (sender == cmDirName) {
                        cmDirName.Text = sName;
                    } else if (sender == tbDirDir) {
                        tbDirDir.Text = sDir;
                    } else if (sender == cmUpdateName) {
                        cmUpdateName.Text = sName;
                    } else if (sender == tbUpdateDir) {
                        tbUpdateDir.Text = sDir;
                    }
                }

            }
            catch (Exception ex)
            {
                MsgBoxA.MBox(this, "ドロップした値が不正です。値：" + sValue + "\r\n\r\n" + ex.Message);
            }
        }

        private void FileDirUpdateDragEnter(object sender, DragEventArgs e)
        {
            ControlDragEnter(e, false);
        }

        /// <summary>
        /// ファイル・サイズ関連チェックボックス変更イベントハンドラ
        /// </summary>
        private void FileSizeChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            // The master checkbox only stores the on/off flag and refreshes which size controls
            // are enabled.
            if (sender == cxFileSize)
            {
                Param.bFileSize = cxFileSize.Checked;
                SetEnabledFileSize();
            }
            else if (sender == cmFileSize)
            {
                // A unit change keeps the stored byte values and redisplays them in the new unit;
                // IgnoreChange stops the up-down boxes from writing the rounded display back into
                // Param. Example: FileSizeLe 2048 with a multiplier of 1024 shows 2.
                Param.FileSizeUnit = (ESizeUnit)cmFileSize.SelectedIndex;
                SetFileSizeMulti(Param.FileSizeUnit);

                IgnoreChange = true;
                nudFileSizeLe.Value = Math.Abs(Param.FileSizeLe) / FileSizeMulti;
                nudFileSizeGe.Value = Math.Abs(Param.FileSizeGe) / FileSizeMulti;
                IgnoreChange = false;
            }
            else if (sender == nudFileSizeLe)
            {
                // Display values are multiplied into bytes; anything under 1 is stored as 0.001 so
                // the magnitude stays non-zero and its sign can still record the checkbox.
                // Example: 3 with multiplier 1024 and the box unchecked stores -3072.
                decimal d = nudFileSizeLe.Value;
                d = d < 1 ? 0.001M : d * FileSizeMulti;
                Param.FileSizeLe = cxFileSizeLe.Checked ? d : -d;
            }
            else if (sender == nudFileSizeGe)
            {
                decimal d = nudFileSizeGe.Value;
                d = d < 1 ? 0.001M : d * FileSizeMulti;
                Param.FileSizeGe = cxFileSizeGe.Checked ? d : -d;
            }
            else if (sender == cxFileSizeLe)
            {
                // Toggling a bound's checkbox only flips the sign of the stored value, so the
                // magnitude survives being switched off and on.
                decimal d = Math.Abs (Param.FileSizeLe);
                Param.FileSizeLe = cxFileSizeLe.Checked ? d : -d;
            }
            else if (sender == cxFileSizeGe)
            {
                decimal d = Math.Abs (Param.FileSizeGe);
                Param.FileSizeGe = cxFileSizeGe.Checked ? d : -d;
            }
        }

        /// <summary>
        /// フォルダ項目数関連チェックボックス変更イベントハンドラ
        /// </summary>
        private void DirItemsChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            // Same scheme as the file-size handler, but counts have no unit multiplier.
            if (sender == cxDirItems)
            {
                Param.bDirItems = cxDirItems.Checked;
                SetEnabledDirItems();
            }
            else if (sender == cmDirItems)
            {
                // Stores the raw combo index; its meaning depends on the combo's item order.
                Param.DirItemsKind = cmDirItems.SelectedIndex;
            }
            else if (sender == nudDirLe)
            {
                decimal d = nudDirLe.Value;
                // The cast to long drops any fraction (5.7 becomes 5), and values under 1 become
                // 0.001 so the sign still carries the checkbox state.
                d = d < 1 ? 0.001M : (decimal)(long)d;
                Param.DirItemsLe = cxDirLe.Checked ? d : -d;
            }
            else if (sender == nudDirGe)
            {
                decimal d = nudDirGe.Value;
                d = d < 1 ? 0.001M : (decimal)(long)d;
                Param.DirItemsGe = cxDirGe.Checked ? d : -d;
            }
            else if (sender == cxDirLe)
            {
                decimal d = Math.Abs (Param.DirItemsLe);
                Param.DirItemsLe = cxDirLe.Checked ? d : -d;
            }
            else if (sender == cxDirGe)
            {
                decimal d = Math.Abs (Param.DirItemsGe);
                Param.DirItemsGe = cxDirGe.Checked ? d : -d;
            }
        }

        /// <summary>
        /// ファイル属性項目チェックボックス変更イベントハンドラ
        /// </summary>
        private void FileAttrChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            Keys mod = Control.ModifierKeys;
            CheckState chs;

            // The master attribute box is tri-state; a plain click maps its state to the match
            // mode, a Shift click resets the per-attribute boxes instead.
            if (sender == cxFileAttr)
            {
                if (mod == Keys.Shift)
                {
                    // The reset value is chosen so that, after the swap applied further down,
                    // every per-attribute box lands in the neutral state: Unchecked when
                    // bChangeAttr is on, Indeterminate otherwise.
                    chs = Param.oSetgs.bChangeAttr ? CheckState.Unchecked : CheckState.Indeterminate;

                    // IgnoreChange is still off here, so any change events raised by the child
                    // boxes run the per-attribute branch and clear their bits from both masks.
                    foreach (CheckBox cx in CxFileAttrs)
                    {
                        cx.CheckState = chs;
                    }

                    IgnoreChange = true;
                    // The Shift click has already advanced the master box's own state; reapplying
                    // Param.FileAttr under IgnoreChange undoes that without committing it.
                    SetCheckStateAttr(cxFileAttr, Param.FileAttr);
                    IgnoreChange = false;

                    return;
                }

                chs = cxFileAttr.CheckState;
                // Mapping: Checked gives Or, Unchecked gives Off, Indeterminate gives And.
                Param.FileAttr = (chs == CheckState.Checked) ? EFindAttr.Or :
                                 (chs == CheckState.Unchecked) ? EFindAttr.Off : EFindAttr.And;
                SetEnabledFileAttr();
            }
            else
            {
                // The box's position in CxFileAttrs selects the flag at the same position in
                // Attrs, so both arrays must stay in the same order; an unlisted sender is
                // ignored, with a notice only in the development environment.
                int i = Array.FindIndex(CxFileAttrs, cx => cx == sender);
                if (i == -1)
                {
                    if (FindFile.bDevEnv)
                    {
                        MsgBoxA.MBox(this, "FileAttrChanged(): 未作成 " + ((Control)sender).Name, "DEVENV");
                    }
                    return;
                }

                FileAttributes attr = Attrs[i];

                chs = ((CheckBox)sender).CheckState;
                // With bChangeAttr on, the meanings of Unchecked and Indeterminate are swapped
                // while Checked is kept. Example: a box showing Unchecked is treated as
                // Indeterminate and clears the attribute from both masks.
                if (Param.oSetgs.bChangeAttr && chs != CheckState.Checked)
                {
                    chs = (chs == CheckState.Unchecked) ? CheckState.Indeterminate : CheckState.Unchecked;
                }

                // Checked requires the attribute, Unchecked forbids it, Indeterminate ignores it;
                // each case leaves the bit in at most one of the two masks.
                switch (chs)
                {
                    case CheckState.Unchecked:
                        Param.FileAttrSet &= ~attr;
                        Param.FileAttrUnset |= attr;
                        break;

                    case CheckState.Checked:
                        Param.FileAttrSet |= attr;
                        Param.FileAttrUnset &= ~attr;
                        break;

                    case CheckState.Indeterminate:
                        Param.FileAttrSet &= ~attr;
                        Param.FileAttrUnset &= ~attr;
                        break;

                    default:
                        // A CheckState outside the three handled values is treated as a program
                        // error.
                        throw new Exception(string.Format("FileAttrChanged(): {0}", chs));
                }

            }
        }

        /// <summary>
        /// フォルダ属性項目チェックボックス変更イベントハンドラ
        /// </summary>
        private void DirAttrChanged(object sender, EventArgs e)
        {
            // Mirrors FileAttrChanged, using cxDirAttr, CxDirAttrs and the DirAttr, DirAttrSet and
            // DirAttrUnset fields with the same swap and mask rules.
            if (IgnoreChange)
            {
                return;
            }

            Keys mod = Control.ModifierKeys;
            CheckState chs;

            if (sender == cxDirAttr)
            {
                if (mod == Keys.Shift)
                {
                    chs = Param.oSetgs.bChangeAttr ? CheckState.Unchecked : CheckState.Indeterminate;

                    foreach (CheckBox cx in CxDirAttrs)
                    {
                        cx.CheckState = chs;
                    }

                    IgnoreChange = true;
                    SetCheckStateAttr (cxDirAttr, Param.DirAttr);
                    IgnoreChange = false;

                    return;
                }

                chs = cxDirAttr.CheckState;
                Param.DirAttr = (chs == CheckState.Checked) ? EFindAttr.Or :
                                (chs == CheckState.Unchecked) ? EFindAttr.Off : EFindAttr.And;
                SetEnabledDirAttr();
            }
            else
            {
                // Positions in CxDirAttrs index the same Attrs array as the file boxes, so both
                // checkbox arrays must follow its order.
                int i = Array.FindIndex(CxDirAttrs, cx => cx == sender);
                if (i == -1)
                {
                    if (FindFile.bDevEnv)
                    {
                        MsgBoxA.MBox(this, "DirAttrChanged(): 未作成 " + ((Control)sender).Name, "DEVENV");
                    }
                    return;
                }

                FileAttributes attr = Attrs[i];

                chs = ((CheckBox)sender).CheckState;
                if (Param.oSetgs.bChangeAttr && chs != CheckState.Checked)
                {
                    chs = (chs == CheckState.Unchecked) ? CheckState.Indeterminate : CheckState.Unchecked;
                }

                switch (chs)
                {
                    case CheckState.Unchecked:
                        Param.DirAttrSet &= ~attr;
                        Param.DirAttrUnset |= attr;
                        break;

                    case CheckState.Checked:
                        Param.DirAttrSet |= attr;
                        Param.DirAttrUnset &= ~attr;
                        break;

                    case CheckState.Indeterminate:
                        Param.DirAttrSet &= ~attr;
                        Param.DirAttrUnset &= ~attr;
                        break;

                    default:
                        throw new Exception(string.Format("DirAttrChanged(): {0}", chs));
                }
            }
        }

        //---------------------------
        // タブを切り替えたら
        private void taFind_SelectedIndexChanged (object sender, EventArgs e)
        {
            SetTitle();
        }

        private void taFind_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F1)
            {
                ShowHelp();
            }
        }

        /// <summary>
        /// Resizing suppresses the layout update in ufFindFile_ClientSizeChanged while the user
        /// drags a border, so UpdateSize runs once when the drag ends.
        /// </summary>
        private void ufFindFile_ResizeBegin (object sender, EventArgs e)
        {
            Resizing = true;
        }

        private void ufFindFile_ResizeEnd (object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            UpdateSize();
            Resizing = false;
        }

        //-----------------
        private void cxChangeAttr_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            // This setting changes how Unchecked and Indeterminate are read by the attribute
            // handlers; both SetCxAttr calls run under IgnoreChange so box changes they make do
            // not reach those handlers and alter the masks.
            Param.oSetgs.bChangeAttr = cxChangeAttr.Checked;

            IgnoreChange = true;
            SetCxAttr(true);
            SetCxAttr(false);
            IgnoreChange = false;

            SetTooltipCxAttr();
        }

        //------------------
        private void ufFindFile_ClientSizeChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            // Size changes not caused by a drag, such as maximize or restore, relayout at once; a
            // minimized window triggers no update.
            if (!Resizing)
            {
                if (WindowState != FormWindowState.Minimized)
                {
                    UpdateSize();
                }
            }
        }


        //------------------
        private void cxAddMatch_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            Param.oSetgs.bAddMatch = cxAddMatch.Checked;
            SetAddMatch();
        }

        private void nudList_ValueChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            Param.oSetgs.dListRate = nudListUpdate.Value;
            // The hint tooltip is active only when it is enabled in Param and the rate is exactly
            // 0.
            ttListUpdate.Active = Param.bTtListUpdate && nudListUpdate.Value == 0;
        }

        private void cmExcept_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            // Reassigning each name combo's Text from its selected item redraws that item with the
            // new setting; IgnoreChange keeps the combos' own handlers from reacting to the
            // rewrite.
            Param.oSetgs.iExcept = cmExcept.SelectedIndex;
            SetTooltipRegex();

            IgnoreChange = true;
            foreach (ComboBox cm in oaCmName)
            {
                if (cm.SelectedItem != null)
                {
                    cm.Text = cm.SelectedItem.ToString();    // 除外指定文字を変えて表示
                }
            }
            IgnoreChange = false;
        }

        private void cmProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            // The index of cmAttribute is cast directly to Param.EAttributes, so the combo's item
            // order must match the enum's.
            Param.oSetgs.eAttributes = (Param.EAttributes)cmAttribute.SelectedIndex;
            SetListText();
        }

        private void cxDayWeek_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            Param.oSetgs.bDayWeek = cxDayWeek.Checked;
            // SetDateFmt runs before SetListText so the list is redrawn with the new format.
            Find.SetDateFmt();
            SetListText();
        }

        private void cmDateFmt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IgnoreChange)
            {
                return;
            }

            // Same order as for the weekday box: update the format first, then redraw the list.
            Param.oSetgs.iDateFmt = cmDateFmt.SelectedIndex;
            Find.SetDateFmt();
            SetListText();
        }

        private void btReset_Click(object sender, EventArgs e)
        {
            // Resets only after confirmation and a successful DeleteIni; on cancel or failure
            // nothing changes.
            if (MsgBoxA.MBox(this, "検索の設定と履歴を初期化して再起動します。よろしいですか？", MsgBoxA.MBBtns.OKCancel) != DialogResult.OK)
            {
                return;
            }
            if (!FindFile.DeleteIni(true, "リセットに失敗しました。"))
            {
                return;
            }

            // Closing would otherwise write the current settings back over the just-deleted file;
            // bRestart is set before Close so it is in place when the form shuts down.
            bWriteIni = false;          // 今の設定は書き込まない
            FindFile.bRestart = true;
            Close();
        }


        // 履歴(ドラッグ)
        private void laSts_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left-button press on a non-empty label starts a drag, which offers the label
            // text plus a line break as a copy.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Label la = sender as Label;
            if ( la==null || la.Text=="") {
                return;
            }

            DoDragDrop(la.Text + "\r\n", DragDropEffects.Copy);
        }


        //=============
        // サブ
        //=============
        // クリックされたメニューに従て設定する
        private void CtExecuteItemClicked (object sender, ToolStripItemClickedEventArgs e)
        {
            Keys mod = Control.ModifierKeys;

            // Items that are not menu items are ignored; the history item just toggles bHistExe
            // and its check mark.
            if( !( e.ClickedItem is ToolStripMenuItem ti)) {
                return;
            }

            if (ti == TsmiHistory) {
                Param.bHistExe = ! Param.bHistExe;
                TsmiHistory.Checked = Param.bHistExe;
                return;
            }

            object oTag = ti.Tag;
            EExecute eExe;
            // Every other item must carry a non-None EExecute in its Tag; otherwise the click is
            // ignored, with a notice only in the development environment.
            if (!(oTag is EExecute) || ( eExe = (EExecute)oTag) == EExecute.None) {
                if (FindFile.bDevEnv) {
                    MsgBoxA.MBox("CtExecuteItemClicked(): " + ti.Text, "DEVENV");
                }
                return;
            }

            // Shift on an entry whose enum value is at or after ExeA opens its command dialog;
            // cancelling leaves the current action unchanged, while confirming renames the item
            // and then selects it even if it was already current.
            if ((int)eExe >= (int)EExecute.ExeA && mod == Keys.Shift)
            {
                CExecute oExe = GetParamExe(eExe);
                if (! InputExecute(oExe))
                {
                    return;
                }

                // ボタンとラベルのテキストを変える
                ti.Text = oExe.Menu;
            }
            else if (eExe == Param.eExecute)
            {
                return;
            }

            SetExecute(eExe);
        }

        // 選択されたファイル
        private void btFileOpenClick(object sender, EventArgs e)
        {
            // Open is handed to ButtonOpen_Click before any path check; every other action needs
            // the selected path to be an existing file, so a folder path is rejected here.
            EExecute eExe = Param.eExecute;
            if (eExe == EExecute.Open)
            {
                ButtonOpen_Click(sender, e);
                return;
            }

            GetSelectedPath(lvFile, 1, 0, out _, out ListViewItem li, out string path);
            if (!File.Exists(path))
            {
                MsgBoxA.MBox("ファイルが見つかりません。\r\n\r\n" + path);
                return;
            }

            string sErr;
            switch (eExe)
            {
                case EExecute.Folder:
                    if (!FindFile.bOpenFolder(path, true, out sErr))
                    {
                        MsgBoxA.MBox(this, sErr);
                    }
                    break;

                case EExecute.Delete:
                    Util.DeleteFile(path, this, null, null);
                    break;

                case EExecute.ShellMenu:
                    if (!bShowContextMenu(path, Cursor.Position))
                    {
                        MsgBoxA.MBox(this, "シェル・メニューを表示できません。\n削除されたなど、アクセスできない可能性があります。");
                    }
                    break;

                case EExecute.SetDate:
                    UfFileDate.ShowDialog(FileDateMode.Single, null, null, new string[] { path });
                    break;

                case EExecute.CopyPath:
                    if (!bWriteToClipboard(path, out sErr))
                    {
                        MsgBoxA.MBox(this, "コピーできません。\n" + sErr);
                    }
                    break;

                case EExecute.CopyLine:
                    CopyLine(li);
                    break;

                case EExecute.ExeA:
                case EExecute.ExeB:
                case EExecute.ExeC:
                    CExecute oExe = GetParamExe(eExe);
                    // With no command configured, the user may define one now; after defining it
                    // the button and menu text are refreshed but the command is not run on this
                    // click.
                    if (string.IsNullOrEmpty(oExe.Command))
                    {
                        sErr = string.Format("実行するコマンドが設定されていません。\r\n\r\n今直ぐに設定しますか？\r\n\r\n（参考）ボタンを右クリックして Shift を押しながら「{0}」を選ぶと設定ダイアログを表示します。",
                                                oExe.Menu);

                        if (MsgBoxA.MBox(this, sErr, MsgBoxA.MBBtns.YesNo) != DialogResult.Yes)
                        {
                            break;
                        }
                        if (!InputExecute(oExe))
                        {
                            break;
                        }

                        SetBtFileOpenText();

                        // ti cannot be null here because this case only handles ExeA, ExeB and
                        // ExeC.
                        ToolStripMenuItem ti = 
                            eExe == EExecute.ExeA ? TsmiExeA : 
                            eExe == EExecute.ExeB ? TsmiExeB : 
                            eExe == EExecute.ExeC ? TsmiExeC : null;
                        ti.Text = oExe.Menu;
                        break;
                    }

                    (string sExe, string sArg) = ParseExecute(oExe.Command, out sErr);
                    if (sErr != null)
                    {
                        MsgBoxA.MBox(this, sErr);
                        break;
                    }

                    Process process = null;
                    try
                    {
                        // Values for substitution are the full path, its directory and its file
                        // name, applied to both program and arguments. Example: C:\a\b.txt gives
                        // "C:\a\b.txt", "C:\a" and "b.txt".
                        string[] saValue = { path, Path.GetDirectoryName (path), Path.GetFileName (path) };
                        sExe = Util.sInterpret(sExe, saKey, saValue, 3, '$');
                        sArg = Util.sInterpret(sArg, saKey, saValue, 3, '$');

                        process = Process.Start(sExe, sArg);
                    }
                    catch (Exception ex)
                    {
                        MsgBoxA.MBox(this, "コマンドを実行できません。\r\n\r\n" + ex.Message);
                    }
                    finally
                    {
                        // Process.Start may return null; disposing the Process object only
                        // releases its handle and does not stop the started program.
                        if (process != null)
                        {
                            process.Dispose();
                        }
                    }
                    break;

                default:
                    if (FindFile.bDevEnv)
                    {
                        MsgBoxA.MBox(string.Format("btFileOpenClick(): Param.eExecute {0}", Param.eExecute), "DEVENV");
                    }
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
