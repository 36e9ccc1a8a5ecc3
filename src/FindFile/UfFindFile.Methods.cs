/*
 * Validates the inputs on the folder-list and subfolder-list tabs, runs those searches, and
 * provides helpers the form shares: regex checking, search-history upkeep, context-menu building,
 * help and about dialogs, and ini editing with a self-restart. bListDirectory and bListUpdate
 * follow the same sequence. A delegate run through Invoke reads and checks the controls and fills
 * a Find.FindParam, the Find search runs with that object, and a second Invoke passes the same
 * object to UpdateHistory. Every input error returns false, and a message box appears only when
 * Param.oRun.eAtError is Dialog; otherwise the failure is silent. CustomizeFindFile and Restart
 * both end by starting a new process with the current ini file and then closing this form.
 */
using NsFindFile.Properties;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Library;

namespace NsFindFile
{
  public partial class UfFindFile : Form
  {
    #region フォルダ一覧作成スレッド

    /// <summary>
    /// フォルダ一覧作成スレッド
    /// </summary>
    private bool bListDirectory()
    {
      // Control.Invoke runs this delegate on the thread that owns the form, so every control read,
      // Focus call and message box below happens there; the caller casts its object result back to
      // bool.
      dlgBool invoke = delegate ()
      {
        // フォルダ一覧タブの登録パラメータ読み取り
        if (!bRegexIsValid(cmDirName)) return false;

        string sDir = tbDirDir.Text;

        // An empty path gets its own message; only a non-empty path goes on to the existence
        // check.
        if (sDir == "")
        {
          // Every input check in this delegate follows the same rule: in Dialog error mode it
          // focuses the offending control and shows a message, and in every mode it returns false.
          if (Param.oRun.eAtError == Param.AtError.Dialog)
          {
            tbDirDir.Focus();
            MsgBoxA.MBox(this, "フォルダを指定してください。");
          }
          return false;
        }

        if (!Directory.Exists(sDir))
        {
          if (Param.oRun.eAtError == Param.AtError.Dialog)
          {
            tbDirDir.Focus();
            MsgBoxA.MBox(this, "フォルダが見つかりません。\r\n" + sDir);
          }
          return false;
        }

        // Date filtering applies when last-write or creation time is ticked, and then at least one
        // of the before and after bounds must also be ticked.
        if (cxDirWrite.Checked || cxDirCreate.Checked)
        {
          if (!cxDirBefore.Checked && !cxDirAfter.Checked)
          {
            if (Param.oRun.eAtError == Param.AtError.Dialog)
            {
              cxDirWrite.Focus();
              MsgBoxA.MBox(this, "フォルダ日時の検索が指定されていますが、\r\n「" + cxDirBefore.Text +
                "」「" + cxDirAfter.Text + "」共に指定がありません。");
            }
            return false;
          }
          // The message treats a Before value earlier than the After value as a window no folder
          // can fall into. For example, Before set one day earlier than After is refused here,
          // while equal values pass this check.
          if (cxDirBefore.Checked && cxDirAfter.Checked && dtpDirBefore.Value < dtpDirAfter.Value)
          {
            if (Param.oRun.eAtError == Param.AtError.Dialog)
            {
              dtpDirBefore.Focus();
              MsgBoxA.MBox(this, "フォルダ日時の「" + cxDirBefore.Text + "」か「" + cxDirAfter.Text +
                "」の指定に誤りがあります。\r\nこの指定では、該当するフォルダはありえません。");
            }
            return false;
          }
        }

        // Folder-count bounds are checked only when additional conditions are on and cxDirItems is
        // ticked; at least one of cxDirLe or cxDirGe must then be ticked.
        if (cxAddMatch.Checked)
        {
          // 条件指定あり
          if (cxDirItems.Checked)
          {
            // フォルダ内のフォルダ数指定あり
            if (!cxDirLe.Checked && !cxDirGe.Checked)
            {
              if (Param.oRun.eAtError == Param.AtError.Dialog)
              {
                cxDirItems.Focus();
                MsgBoxA.MBox(this, "「" + cxDirItems.Text + "」の検索が指定されていますが、\r\n「" +
                  cxDirLe.Text + "」「" + cxDirGe.Text + "」共に指定がありません。");
              }
              return false;
            }
            // The message calls DirItemsLe below DirItemsGe an impossible range. For example, Le 3
            // with Ge 5 is refused, while Le 5 with Ge 3, or equal values, pass.
            if (cxDirLe.Checked && cxDirGe.Checked && Param.DirItemsLe < Param.DirItemsGe)
            {
              if (Param.oRun.eAtError == Param.AtError.Dialog)
              {
                nudDirLe.Focus();
                MsgBoxA.MBox(this, "「" + cxDirItems.Text + "」の「" + cxDirLe.Text +
                  "」か「" + cxDirGe.Text + "」の指定に誤りがあります。\r\nこの指定では、該当するフォルダはありえません。");
              }
              return false;
            }
          }
        }
        // Attribute filtering is on whenever cxDirAttr is checked or indeterminate, and it needs
        // at least one attribute in either the set mask or the unset mask; both masks at zero is
        // refused.
        if (cxAddMatch.Checked && cxDirAttr.CheckState != CheckState.Unchecked &&
          Param.DirAttrSet == 0 && Param.DirAttrUnset == 0)
        {
          if (Param.oRun.eAtError == Param.AtError.Dialog)
          {
            cxDirAttr.Focus();
            MsgBoxA.MBox(this, "「" + cxDirAttr.Text + "」の検索が指定されていますが、" +
              "「設定されている属性」「非設定の属性」共に指定がひとつもありません。");
          }
          return false;
        }

        // 共通部分セット
        long nDirItemsLe = -1, nDirItemsGe = -1;
        FileAttributes eAttrSet = 0, eAttrUnset = 0;
        EFindAttr eFindAttr = EFindAttr.Off;

        // The values passed to oDirParam start as -1 for each count bound and as Off with empty
        // masks for attributes. They are copied from Param only for enabled options, so a disabled
        // option reaches the search as -1 or Off even when Param holds a value.
        if (cxAddMatch.Checked)
        {
          // 条件指定あり
          if (cxDirItems.Checked)
          {
            // フォルダ内のフォルダ数指定あり
            if (cxDirLe.Checked)
            {
              nDirItemsLe = (long)Param.DirItemsLe;
            }
            if (cxDirGe.Checked)
            {
              nDirItemsGe = (long)Param.DirItemsGe;
            }
          }
          eFindAttr = Param.DirAttr;
          if (eFindAttr != EFindAttr.Off)
          {
            eAttrSet = Param.DirAttrSet;
            eAttrUnset = Param.DirAttrUnset;
          }
        }
        // Set receives the controls themselves plus the computed bounds. The null fills the
        // exclusion-text slot, which only bListUpdate supplies, with tbExclude.
        oDirParam.Set(cmDirName, tbDirDir, cxDirSubDir,
          cxDirWrite, cxDirCreate, dtpDirBefore, dtpDirAfter,
          cxDirBefore, cxDirAfter, null,
          Param.DirItemsKind, nDirItemsLe, nDirItemsGe,
          eFindAttr, eAttrSet, eAttrUnset);

        // iniファイル書き込み用にフォルダ条件日時を取る
        ReadFindDirDate();                    // 更新日時等
        return true;
      };

      // 入力（パラメータ）チェック
      if (!(bool)Invoke(invoke))
      {
        // A failed input check ends the method here, before any search starts or history changes.
        return false;
      }
      // フォルダ一覧作成開始
      if (!Find.bFindDirectory(oDirParam, this, laDirSts, true))
      {
        // When Find.bFindDirectory returns false, the history is left unchanged; only searches
        // reported as successful are recorded.
        return false;
      }
      // UpdateHistory edits combo box items, so it is also marshalled through Invoke, using the
      // parameters the search just ran with.
      dlgVoid invoke2 = delegate ()
      {
        // ログとリストを更新
        UpdateHistory(cmDirName, oDirParam);
      };
      Invoke(invoke2);
      return true;
    }

    #endregion

    #region サブフォルダ一覧作成スレッド

    /// <summary>
    /// Runs the same sequence as bListDirectory for the subfolder tab: check the name regex, the
    /// folder and the exclusion regex on the UI thread, run Find.bFindUpdate, then record history.
    /// This tab has no date, count or attribute options, so Set gets nulls, -1 bounds and
    /// EFindAttr.Off.
    /// </summary>
    private bool bListUpdate()
    {
      dlgBool invoke = delegate ()
      {
        // サブフォルダタブの登録パラメータ読み取り
        if (!bRegexIsValid(cmUpdateName)) return false;

        string sDir = tbUpdateDir.Text;

        if (sDir == "")
        {
          if (Param.oRun.eAtError == Param.AtError.Dialog)
          {
            tbUpdateDir.Focus();
            MsgBoxA.MBox(this, "フォルダを指定してください。");
          }
          return false;
        }

        if (!Directory.Exists(sDir))
        {
          if (Param.oRun.eAtError == Param.AtError.Dialog)
          {
            tbUpdateDir.Focus();
            MsgBoxA.MBox(this, "フォルダが見つかりません。\r\n" + sDir);
          }
          return false;
        }

        // tbExclude is a TextBox, so bRegexIsValid checks its whole text as one pattern, without
        // splitting it on the separator.
        if (!bRegexIsValid(tbExclude)) return false;

        oUpdateParam.Set(cmUpdateName, tbUpdateDir, cxUpdateSubDir,
          null, null, null, null, null, null,
          tbExclude,
          -1, -1, -1, EFindAttr.Off, 0, 0);
        return true;
      };
      // 入力（パラメータ）チェック
      if (!(bool)Invoke(invoke))
      {
        return false;
      }

      // サブフォルダ一覧作成開始
      if (!Find.bFindUpdate(oUpdateParam, this, laUpdateSts, true))
      {
        return false;
      }
      dlgVoid invoke2 = delegate ()
      {
        // ログとリストを更新
        UpdateHistory(cmUpdateName, oUpdateParam);
      };
      Invoke(invoke2);

      return true;
    }

    #endregion

    #region 共通メソッド

    /// <summary>
    /// 正規表現が正しいかチェック
    /// </summary>
    /// <param name="oControl">TextBox もしくは名前（正規表現）を持つ ComboBox。</param>
    /// <returns>エラーあらば、off(false) を返す。</returns>
    private bool bRegexIsValid(Control oControl)
    {
      string sErr;
      string sError = null;
      // For a ComboBox, the text is split into a name part and an exclusion part and each is
      // compiled separately, so the message can say which part is wrong; any other control's text
      // is compiled whole. The first failure wins, so an invalid name hides an exclusion error.
      if (oControl is ComboBox cb)
      {
        SplitNameAndExcept(cb.Text, out string sName, out string sExcept);
        if (!bRegexIsValid(sName, out sErr))
        {
          sError = "指定した名前（正規表現）に誤りがあります。\n" + sErr;
        }
        else if (!bRegexIsValid(sExcept, out sErr))
        {
          sError = "指定した名前の除外指定（正規表現）に誤りがあります。\n" + sErr;
        }
      }
      else if (!bRegexIsValid(oControl.Text, out sErr))
      {
        sError = "指定した名前（正規表現）に誤りがあります。\n" + sErr;
      }
      // The error text is built in every mode, but only the focus change and the message box
      // depend on eAtError; the result is true exactly when no error was found.
      if (sError != null && Param.oRun.eAtError == Param.AtError.Dialog)
      {
        oControl.Focus();
        MsgBoxA.MBox(this, sError);
      }
      return sError == null;
    }

    /// <summary>
    /// 名前と除外コードの分割
    /// </summary>
    /// <param name="sText">入力文字列</param>
    /// <param name="sName">入力文字列の指定語句</param>
    /// <param name="sExcept">入力文字列の除外語句</param>
    internal static void SplitNameAndExcept(string sText, out string sName, out string sExcept)
    {
      // The separator is the csExcept character at the index chosen in settings, the same index
      // cmExcept shows. With ';' selected, "abc;def" gives name "abc" and exclusion "def", "abc"
      // gives an empty exclusion, and "a;b;c" keeps only "a" and "b".
      string[] sA = sText.Split(csExcept[Param.oSetgs.iExcept]);
      sName = sA.Length != 0 ? sA[0] : "";
      sExcept = sA.Length > 1 ? sA[1] : "";
    }

    /// <summary>
    /// 正規表現が正しいか確認する。
    /// </summary>
    /// <param name="sRegex">正規表現</param>
    /// <param name="sError">エラーメッセージ。問題なければString.empty。</param>
    /// <returns>問題なければtrue。</returns>
    internal static bool bRegexIsValid(string sRegex, out string sError)
    {
      try
      {
        // Only building the pattern matters here: Regex.IsMatch throws ArgumentException for an
        // invalid pattern, and the match result for the sample text is discarded. An empty pattern
        // is valid.
        Regex.IsMatch("abc", sRegex);
      }
      catch (Exception ex)
      {
        sError = ex.Message;
        return false;
      }
      sError = "";
      return true;
    }

    /// <summary>
    /// Moves the search that just ran to the top of the combo box history. It builds a FindHistory
    /// from the parameters, looks for an existing entry with the same sHistItem text and execute
    /// setting, removes that entry, inserts the new one at index 0 and selects it, then trims the
    /// list to Param.iHistory.
    /// </summary>
    private void UpdateHistory(ComboBox cmCmbBox, Find.FindParam oParam)
    {
      int iCnt = cmCmbBox.Items.Count;
      // データを作成
      string sExcl = oParam.sExcl == null ? "" : oParam.sExcl;
      FindHistory oNewHist = new FindHistory(oParam.dtEnd, oParam.sName, oParam.sExcept, oParam.sDir, oParam.bSubDir, sExcl,
        oParam.bWrite, oParam.bCreate, oParam.bBefore, oParam.dtBefore, oParam.bAfter, oParam.dtAfter,
        oParam.iUnitKind, oParam.nSizeLe, oParam.nSizeGe,
        oParam.eFindAttr, oParam.eAttrSet, oParam.eAttrUnset,
        Param.bHistExe ? Param.eExecute : EExecute.None);
      // sHistItem is called with the same flag for the new entry and for every existing one, so
      // their texts can be compared directly.
      bool bAllList = cmCmbBox == cmFileName;                // 「ファイル名と日時指定」あり全件リストか
      string sItem = sHistItem(bAllList, oNewHist, false);
      // リスト内に同じ項目があるか確認
      int Ind = 0;
      // In the first pass, a duplicate must have the same text and the execute setting currently
      // in Param.eExecute; on a hit, the loop breaks with Ind at that entry.
      for (; Ind < iCnt; Ind++)
      {
        FindHistory oListHist = ((FindHistory)cmCmbBox.Items[Ind]);
        EExecute eExecute = oListHist.eExecute;

        if (sItem == sHistItem(bAllList, oListHist, false) && eExecute == Param.eExecute)
        {
          oNewHist.eExecute = eExecute;
          break;
        }
      }
      // The second pass runs only when the first found nothing. It compares against the new
      // entry's own execute value, which is EExecute.None whenever Param.bHistExe is false, so an
      // existing entry with the same text and None still counts as a duplicate.
      if (Ind == iCnt)
      {
        Ind = 0;
        for (; Ind < iCnt; Ind++)
        {
          FindHistory oListHist = (FindHistory)cmCmbBox.Items[Ind];
          EExecute eExecute = oListHist.eExecute;

          if (sItem == sHistItem(bAllList, oListHist, false) && eExecute == oNewHist.eExecute)
          {
            oNewHist.eExecute = eExecute;
            break;
          }
        }
      }
      // Ind equal to iCnt means neither pass found a duplicate; otherwise the old copy is removed,
      // so the search appears once, at the top.
      if (Ind < iCnt)
      {
        cmCmbBox.Items.RemoveAt(Ind);
      }

      cmCmbBox.Items.Insert(0, oNewHist);
      IgnoreChange = true;   // 今の条件のままにする（履歴からの復元はしない）
      cmCmbBox.SelectedIndex = 0;
      IgnoreChange = false;
      
      iCnt = cmCmbBox.Items.Count;
      // Items.Count is read again after the insert, and each call adds at most one item, so
      // removing the last item keeps a full list at Param.iHistory entries. For example, with
      // iHistory 10, ten items and no duplicate, the insert makes eleven and the oldest is
      // dropped.
      if (iCnt > Param.iHistory)
      {
        cmCmbBox.Items.RemoveAt(iCnt - 1);
      }
    }
    /// <summary>
    /// Copies the file-date controls into Param.oFndFileDt for writing to the ini file;
    /// ReadFindDirDate does the same for the folder tab into Param.oFndDirDt. bListFile and
    /// bListDirectory call these after a successful input check.
    /// </summary>
    internal void ReadFindFileDate()
    {
      Param.oFndFileDt.bWrite = cxFileWrite.Checked;
      Param.oFndFileDt.bCreate = cxFileCreate.Checked;
      Param.oFndFileDt.bBefore = cxFileBefore.Checked;
      Param.oFndFileDt.bAfter = cxFileAfter.Checked;
      Param.oFndFileDt.dtBefore = dtpFileBefore.Value;
      Param.oFndFileDt.dtAfter = dtpFileAfter.Value;
    }
    internal void ReadFindDirDate()
    {
      Param.oFndDirDt.bWrite = cxDirWrite.Checked;
      Param.oFndDirDt.bCreate = cxDirCreate.Checked;
      Param.oFndDirDt.bBefore = cxDirBefore.Checked;
      Param.oFndDirDt.bAfter = cxDirAfter.Checked;
      Param.oFndDirDt.dtBefore = dtpDirBefore.Value;
      Param.oFndDirDt.dtAfter = dtpDirAfter.Value;
    }
    /// <summary>
    /// The AddMenuItem overloads all lead to the CheckState version: this one passes no tag, and
    /// the next maps bChecked to Checked or Unchecked.
    /// </summary>
    internal ToolStripMenuItem AddMenuItem(ContextMenuStrip oMenu, string sText, string sShortCut, bool bContinue,
      bool bChecked, bool bSeparate, bool bEnable)
    {
      return AddMenuItem(oMenu, sText, sShortCut, null, bContinue, bChecked, bSeparate, bEnable);
    }
    internal ToolStripMenuItem AddMenuItem(ContextMenuStrip oMenu, string sText, string sShortCut, object oTag,
      bool bContinue, bool bChecked, bool bSeparate, bool bEnable)
    {
      CheckState oCheck = CheckState.Unchecked;
      if (bChecked)
      {
        oCheck = CheckState.Checked;
      }
      return AddMenuItem(oMenu, sText, sShortCut, oTag, bContinue, oCheck, bSeparate, bEnable);
    }
    /// <summary>
    /// Builds a ToolStripMenuItem, optionally preceded by a separator, appends it to oMenu and
    /// returns it, so callers can attach handlers or sub-items.
    /// </summary>
    internal ToolStripMenuItem AddMenuItem(ContextMenuStrip oMenu, string sText, string sShortCut, object oTag,
      bool bContinue, CheckState oCheck, bool bSeparate, bool bEnable)
    {
      ToolStripMenuItem oNewItem = new ToolStripMenuItem();
      if (bSeparate)
      {
        oMenu.Items.Add(new ToolStripSeparator());
      }

      string sMenuName = sText;
      // When shortcuts are on, the last character of sShortCut, upper-cased, becomes the mnemonic.
      // For example, sShortCut "s" with text "Open" gives "Open(&S)", and bContinue then makes it
      // "Open(&S)...". An empty sShortCut adds nothing.
      if (bMenuShortCut && sShortCut != "") sMenuName += "(&" + sShortCut.Substring(sShortCut.Length - 1, 1).ToUpper() + ")";
      if (bContinue) sMenuName += "...";
      oNewItem.Text = sMenuName;
      oNewItem.CheckState = oCheck;
      oNewItem.Enabled = bEnable;
      if (oTag != null) oNewItem.Tag = oTag;

      oMenu.Items.Add(oNewItem);

      return oNewItem;
    }
    /// <summary>
    /// AddSubMenuItem mirrors AddMenuItem but adds to the DropDownItems of an existing item, with
    /// the same mnemonic and ellipsis rules.
    /// </summary>
    private ToolStripMenuItem AddSubMenuItem(ToolStripMenuItem oMenu, string sText, string sShortCut, object oTag,
      bool bContinue, bool bChecked, bool bSeparate, bool bEnable)
    {
      CheckState oCheck = CheckState.Unchecked;
      if (bChecked) oCheck = CheckState.Checked;
      return AddSubMenuItem(oMenu, sText, sShortCut, oTag, bContinue, oCheck, bSeparate, bEnable);
    }
    private ToolStripMenuItem AddSubMenuItem(ToolStripMenuItem oMenu, string sText, string sShortCut, object oTag,
      bool bContinue, CheckState oCheck, bool bSeparate, bool bEnable)
    {
      ToolStripMenuItem oNewItem = new ToolStripMenuItem();
      if (bSeparate)
      {
        oMenu.DropDownItems.Add(new ToolStripSeparator());
      }

      string sMenuName = sText;
      if (bMenuShortCut && sShortCut != "") sMenuName += "(&" + sShortCut.Substring(sShortCut.Length - 1).ToUpper() + ")";
      if (bContinue) sMenuName += "...";
      oNewItem.Text = sMenuName;
      oNewItem.CheckState = oCheck;
      oNewItem.Enabled = bEnable;
      if (oTag != null) oNewItem.Tag = oTag;

      oMenu.DropDownItems.Add(oNewItem);

      return oNewItem;
    }

    /// <summary>
    /// Disables the three start buttons and every direct child of the settings tab; EnableFind
    /// turns them all back on unconditionally.
    /// </summary>
    private void DisableFind()
    {
      if (btFileStart.Enabled) btFileStart.Enabled = false;
      if (btDirStart.Enabled) btDirStart.Enabled = false;
      if (btUpdateStart.Enabled) btUpdateStart.Enabled = false;
      SetEnabledPgSettings(false);
    }
    private void EnableFind()
    {
      btFileStart.Enabled = true;
      btDirStart.Enabled = true;
      btUpdateStart.Enabled = true;
      SetEnabledPgSettings(true);
    }
    private void SetEnabledPgSettings(bool enable)
    {
      foreach (Control ctl in pgSettings.Controls)
      {
        ctl.Enabled = enable;
      }
    }

    #endregion

    #region ファイル一覧メソッド

    /// <summary>
    /// クリップボードに書き込む
    /// </summary>
    /// <param name="sText">書き込む文字列</param>
    /// <param name="sError">失敗した場合のエラーメッセージ</param>
    /// <returns>書き込み成功すれば true。失敗すれば false。</returns>
    /// <remarks>C# ウインドウアプリケーションで STA 属性が必要。</remarks>
    internal static bool bWriteToClipboard(string sText, out string sError)
    {
      // 戻り値
      sError = "";
      bool bRes = true;
      // Clipboard.SetText throws on failures such as the clipboard being unavailable; the
      // exception becomes a false return with its message in sError.
      try
      {
        Clipboard.SetText(sText);
      }
      catch (Exception e)
      {
        sError = e.Message;
        bRes = false;
      }
      return bRes;
    }
    /// <summary>
    /// 共通メニュー
    /// </summary>
    private void AddMenuItemSet(ContextMenuStrip oMenu,
      string sItem, string sShortCut, object oTag, ListViewItem oLVI, bool? bEna = null)
    {
      // When the menu opened over the tab control, the selected tab page stands in for it, so the
      // check below matches pgUpdate while that tab is shown.
      Control oCont = oMenu.SourceControl;
      if (oCont == taFind)
      {
        oCont = taFind.SelectedTab;
      }
      bool bFind = oLVI != null;
      bool bEnaGiven = bEna != null;
      // An explicit bEna decides whether the item is enabled; otherwise the item is enabled only
      // when a list item was passed in (oLVI not null).
      bool bEnable = bEnaGiven && (bool)bEna;
      ToolStripMenuItem oMn = AddMenuItem(oMenu, sItem, sShortCut, oTag,
        false, false, false, bEnaGiven ? bEnable : bFind);
      // On the subfolder tab or its name box, the item gets a drop-down of five sub-items, each
      // tagged with oLVI, and clicks on them are routed to ctMenuStrip_ItemClicked.
      if (oCont == pgUpdate || oCont == cmUpdateName)
      {
        oMn.DropDownItemClicked += ctMenuStrip_ItemClicked;
        ((ToolStripDropDownMenu)oMn.DropDown).ShowImageMargin = false;
        ((ToolStripDropDownMenu)oMn.DropDown).ShowCheckMargin = true;
        AddSubMenuItem(oMn, "サブフォルダ", "S", oLVI, false, false, false, true);
        // Without bEna, each date sub-item is enabled only when its list column (1, 3, 5 or 7) has
        // text. bFind is tested first, so a null oLVI never reaches SubItems.
        AddSubMenuItem(oMn, "ファイル更新", "U", oLVI, false, false, false,
          bEnaGiven ? bEnable : (bFind && oLVI.SubItems[1].Text != ""));
        AddSubMenuItem(oMn, "ファイル作成", "C", oLVI, false, false, false,
          bEnaGiven ? bEnable : (bFind && oLVI.SubItems[3].Text != ""));
        AddSubMenuItem(oMn, "フォルダ更新", "V", oLVI, false, false, false,
          bEnaGiven ? bEnable : (bFind && oLVI.SubItems[5].Text != ""));
        AddSubMenuItem(oMn, "フォルダ作成", "D", oLVI, false, false, false,
          bEnaGiven ? bEnable : (bFind && oLVI.SubItems[7].Text != ""));
      }

    }

    #endregion

    #region プログラム情報表示メソッド

    /// <summary>
    /// 「取扱説明」を表示する。
    /// </summary>
    private void ShowHelp()
    {
      EHelp eHelp;
      // Holding Shift always opens the top help page; otherwise the page follows the selected tab,
      // and any other tab falls back to the top page.
      if (ModifierKeys.HasFlag(Keys.Shift))
      {
        eHelp = EHelp.Top;
      }
      else
      {
        TabPage tp = taFind.SelectedTab;
        eHelp = tp == pgFile ? EHelp.File : tp == pgDir ? EHelp.Dir : tp == pgUpdate ? EHelp.Update :
          tp == pgError ? EHelp.Error : tp == pgSettings ? EHelp.Settings : EHelp.Top;
      }

      if (!FindFile.ShowHelp(eHelp, out string sErr))
      {
        MsgBoxA.MBox(this, sErr);
      }
    }
    /// <summary>
    /// 「正規表現」の説明を表示
    /// </summary>
    private void ShowHelpRegex()
    {
      if (!FindFile.ShowHelp(EHelp.Regex, out string sErr))
      {
        MsgBoxA.MBox(this, sErr);
      }
    }
    /// <summary>
    /// 「バージョン情報」を表示する。
    /// </summary>
    internal static void ShowAbout(Form owner)
    {
      #region 初期化
      // The fixed about text is built only while AboutC.About is still null, and the build time is
      // computed at most once and cached in dtBuild.
      if (AboutC.About == null)
      {
        // アプリケーションのバージョン情報を初期化
        if (dtBuild == null)
        {
          dtBuild = FindFile.dtBuildDateTime(null);
        }
        AboutC.MakeFixed("ファイル・フォルダ検索と日時設定",
          "ファイル・フォルダを検索します。ファイル・フォルダの日時を設定します。", "Release", dtBuild.Value);
      }
      AboutC.Icon = owner == null ? Resources.FindFile02 : owner.Icon;
      // Which settings files are shown depends on which forms exist. With no find form, only the
      // file-date ini is shown; with no file-date form, only this form's ini; with both, the two
      // file names are listed under this form's ini folder.
      if (FindFile.oUfFindFile == null)
      {
        // ファイル処理／日時設定
        AboutC.SetSettings(UfFileDate.Param.PathIni, UfFileDate.Param.IniRead, true);
      }
      else if (UfFileDate.This == null)
      {
        // ファイル・フォルダ検索
        AboutC.SetSettings(Param.sPathIni, Param.bIniRead, false);
      }
      else
      {
        AboutC.CStgsFile[] oStFiles = new AboutC.CStgsFile[] {
          new AboutC.CStgsFile() { Name = Path.GetFileName(Param.sPathIni), Read = Param.bIniRead },
          new AboutC.CStgsFile() { Name = Path.GetFileName(UfFileDate.Param.PathIni), Read = UfFileDate.Param.IniRead }
        };
        AboutC.SetSettings(Path.GetDirectoryName(Param.sPathIni), oStFiles, false);
      }
      #endregion
      // ダイアログを開く
      AboutC.Show(null, false);
    }

    #endregion

    #region イベント
    private void cxFileDateChanged()
    {
      // The date pickers and the before and after boxes are usable only while last-write or
      // creation time is ticked; the constructor also calls these, so the initial state matches
      // the loaded settings.
      bool bEn = cxFileWrite.Checked || cxFileCreate.Checked;
      dtpFileBefore.Enabled = bEn; dtpFileAfter.Enabled = bEn;
      cxFileBefore.Enabled = bEn; cxFileAfter.Enabled = bEn;
    }
    private void cxDirDateChanged()
    {
      bool bEn = cxDirWrite.Checked || cxDirCreate.Checked;
      dtpDirBefore.Enabled = bEn; dtpDirAfter.Enabled = bEn;
      cxDirBefore.Enabled = bEn; cxDirAfter.Enabled = bEn;
    }
    private void cxFileWrite_Click(object sender, EventArgs e)
    {
      cxFileDateChanged();
    }
    private void cxFileCreate_Click(object sender, EventArgs e)
    {
      cxFileDateChanged();
    }
    private void cxDirWrite_Click(object sender, EventArgs e)
    {
      cxDirDateChanged();
    }
    private void cxDirCreate_Click(object sender, EventArgs e)
    {
      cxDirDateChanged();
    }
    /// <summary>
    /// 正規表現のヒントを表示するかどうかを切り替える
    /// </summary>
    private void TipRegex_DoubleClick(object sender, EventArgs e)
    {
      // The flag is kept in Param, and ttRegex.Active is set from it.
      Param.bTtRegex = !Param.bTtRegex;
      ttRegex.Active = Param.bTtRegex;
    }
    private void laListUpdate_DoubleClick(object sender, EventArgs e)
    {
      Param.bTtListUpdate = !Param.bTtListUpdate;
      // The rate-warning tooltip is active only while it is enabled and the list-update value is
      // 0, which is the setting the warning is about.
      ttListUpdate.Active = Param.bTtListUpdate && nudListUpdate.Value == 0;
    }
    private void laError_TextChanged(object sender, EventArgs e)
    {
      pgError.ToolTipText = laError.Text;   // タブの表示名（"検索エラー"）は変えない
    }

    #endregion

    #region コンテキスト

    /// <summary>
    /// コンテキストメニュー(Windows のもの)を表示する 
    /// </summary>
    internal bool bShowContextMenu(string sPath)
    {
      return bShowContextMenu(sPath, Cursor.Position);
    }
    internal bool bShowContextMenu(string sPath, Point oLocation)
    {
      // Only EResult.Error counts as failure; any other result from the shell menu returns true.
      return ShellContextMenu.PopupMenu(sPath, Handle, oLocation) != ShellContextMenu.EResult.Error;
    }
    private void GetSelectedPath(ListView oListView, int iColA, int iColB,
      out ListView oLV, out ListViewItem oLVI, out string sPath)
    {
      oLV = oListView;
      oLVI = null;
      sPath = null;
      // With no selection, oLVI and sPath stay null; otherwise the first selected item is used,
      // even when several are selected.
      if (oLV.SelectedItems.Count <= 0)
      {
        return;
      }

      oLVI = oLV.SelectedItems[0];

      sPath = sItemPath(oLVI, iColA, iColB);
    }
    private static string sItemPath(ListViewItem oLVI, int iColA, int iColB)
    {
      // Builds the path from column iColA, then column iColB when iColB is not negative, then puts
      // the list view's Tag in front when it holds a non-empty folder. For example, columns "sub"
      // and "a.txt" with Tag "base" give base\sub\a.txt. Path.Combine drops earlier parts when a
      // later part is rooted, so a rooted column ignores the Tag.
      string sPath = oLVI.SubItems[iColA].Text;
      if (iColB >= 0)
      {
        sPath = Path.Combine(sPath, oLVI.SubItems[iColB].Text);
      }
      string sSrDir = ((string)oLVI.ListView.Tag);
      if (!string.IsNullOrEmpty(sSrDir))
      {
        sPath = Path.Combine(sSrDir, sPath);
      }
      return sPath;
    }

    #endregion

    #region メソッド

    internal void StartListViewTimer()
    {
      // A rate of 0 leaves the timer stopped; the timer started is the one on the form instance
      // stored in FindFile.oUfFindFile.
      if (Find.iListRate != 0)
      {
        FindFile.oUfFindFile.tmListView.Interval = Find.iListRate;
        FindFile.oUfFindFile.tmListView.Start();
      }
    }
    /// <summary>
    /// After the user confirms, this saves pending settings, hides the form, opens the ini file in
    /// an editor and waits for the editor to exit, then starts a new instance with the same ini
    /// file and closes this one.
    /// </summary>
    private void CustomizeFindFile()
    {
      // 確認
      DialogResult eRes = MsgBoxA.MBox(this, "カスタマイズを開始（iniファイルを編集）します。\n" +
        "上書き保存して編集を終了すると再起動します。\n\n" +
        "（注意）カスタマイズには事前の調査が必要です。",
        MsgBoxA.MBBtns.OKCancel, default, MsgBoxA.MBDBtn.Bt2);
      if (eRes != DialogResult.OK)
      {
        return;
      }

      // If writing the ini fails, the method stops before hiding the form or opening the editor,
      // so the form stays visible.
      if (bWriteIni)
      {
        // iniファイル書き込みが必要の場合
        if (!Param.bWriteIniFile(out string sErr))
        {
          MsgBoxA.MBox(this, sErr);
          return;
        }
      }

      if (Visible)
      {
        // 非表示にする。
        Hide();
      }

      ProcessStartInfo psInfo = new ProcessStartInfo(Param.sPathIni)
      {
        // iniファイル
        FileName = Param.sPathIni,
        // 指定したファイルを編集
        Verb = "edit"
      };
      string sRun = "";
      int iExitCode = -1;

      try
      {
        Process process;
        // Verbs lists the shell verbs registered for the file's type; if none contains "edit",
        // Notepad from the system directory is started with the ini path instead. sRun records
        // which route was taken, for the error message.
        if (string.Join(",", psInfo.Verbs).ToLower().IndexOf("edit") >= 0)
        {
          // iniファイルが編集可能
          sRun = "Verb edit";
          process = Process.Start(psInfo);
        }
        else
        {
          // iniファイルが編集不可
          sRun = Path.Combine(Environment.SystemDirectory, "notepad.exe");
          process = Process.Start(sRun, Param.sPathIni);
        }

        // メモ帳プロセスが終了するまで待機
        process?.WaitForExit();
        // Process.Start can return null when no new process is started; iExitCode then stays -1,
        // and the nonzero-exit question below is asked.
        iExitCode = process?.ExitCode ?? iExitCode;

        process?.Dispose();
      }
      catch (Exception e)
      {
        MsgBoxA.MBox(this,
          @"ini ファイルを編集できません。 起動情報： " + sRun + "\n" + e.Message + "\n\n手動で編集ください。" + CMy.Name + @" は終了します。");
        bWriteIni = false;
        Close();
        return;
      }
      // A nonzero exit code asks whether to restart, and declining closes the form without
      // restarting; the "#,0" format shows 1234 as "1,234". A zero code restarts without asking.
      if (iExitCode != 0)
      {
        if (MsgBoxA.MBox(this,
          "ini ファイル編集処理の終了コードは " + iExitCode.ToString("#,0") + " でした。\n" +
          CMy.Name + " を再起動しますか。", MsgBoxA.MBBtns.YesNo)
          != DialogResult.Yes)
        {
          // 終了
          bWriteIni = false;
          Close();
          return;
        }
      }

      // 自身を再起動
      Text = "";
      // The title is cleared and pending messages are processed before the new instance is
      // launched, so the blank title is painted first.
      Application.DoEvents();
      try
      {
        // The new instance receives the ini file through the -ini: argument, quoted so a path with
        // spaces stays one argument; the returned Process is disposed at once because this
        // instance does not wait for it.
        Process.Start(CMy.Path, "-ini:\"" + Param.sIniFile + "\"").Dispose();
      }
      catch (Exception e)
      {
        // 再起動に失敗した。
        MsgBoxA.MBox(this, "再起動に失敗しました。\r\n" + e.Message);
      }
      // この実行の終了
      bWriteIni = false;
      Close();
    }
    /// <summary>
    /// 正規表現のヒントを切り替える
    /// </summary>
    private void SetTooltipRegex()
    {
      // Installs the regex help on the three name labels, replacing every ';' in the text with the
      // separator chosen in settings, so the examples show the character SplitNameAndExcept
      // actually splits on.
      char cR = csExcept[Param.oSetgs.iExcept];
      string sRegex = "(1) 書式は“対象[;除外]”です。対象、除外、共に指定しない場合はすべてを対象にします。\r\n" +
      "     例えば、名前に“ABC”を含むものを対象にするには“ABC”とします。\r\n" +
      "     “ABC”を含むものを対象にするが“DEF”を含むものを除外する場合は“ABC;DEF”とします。\r\n" +
      "(2) ファイル名、フォルダ名の先頭の指定：（例）^ABC\r\n" +
      "     例えば、名前が“ABC”で始まるものを検索する場合は“^ABC”とします。\r\n" +
      "(3) ファイル名の最後（拡張子）の指定：（例）\\.txt$\r\n" +
      "     “\\.”は、“.”が特別な意味を持たないことを指定しています。“$”は最後を意味します。\r\n" +
      "     “.xls”、“.xlsm”、“.xlsb”の 3 種類にマッチさせるには、“\\.xls$|\\.xlsm$|\\.xlsb$”、または、括弧と\r\n" +
      "     併用して“\\.(xls|xlsm|lxlb)$”などとします。\r\n" +
      "(4) 数字の指定：（例）\\d\r\n" +
      "     数字を指定する場合は“\\d”または“[0-9]”を使います。前者の場合は半角数字、全角数字のどちらも\r\n" +
      "     マッチしますが、後者では指定に従います（半角で指定すれば半角だけ）。\r\n" +
      "(5) 大文字、小文字の区別をする：（例）(?-i)^README\r\n" +
      "     “(?-i)”を指定します。 例では、先頭が“RADME”と大文字だけにマッチします。 途中で元に戻したい\r\n" +
      "     （大小文字を区別しない）場合は“(?i)”を指定します。（例）(?-i)^README\\.(?i)TXT$\r\n" +
      "     例は“README”は大文字だけ対象で、拡張子は大小文字の何れでも対象とする場合です。\r\n" +
      "(6) “データ”または“data”を含むファイル名を指定：（例）データ|data\r\n" +
      "     “製品データ”と“製品data”を検索する場合は、括弧と併用して“製品(データ|data)”とします。\r\n" +
      "(7) 文字グループの指定その1：（例）[DEF]\r\n" +
      "     ファイル名に“D”か“E”か“F”の1文字の製品コードが含まれていている場合などでマッチさせるには、\r\n" +
      "     “[DEF]”または、“[D-F]”とします。\r\n" +
      "(8) 文字グループの指定その2：（例）[^HIJ]\r\n" +
      "     “H”、“I”、“J”以外のファイルにマッチさせる場合は“[^HIJ]”とします。\r\n" +
      "(9) 任意の 1 文字：.\r\n" +
      "     直前の文字の 0 回以上の繰り返し“*”と併用して“.*”は、空を含む任意の文字列を意味します。\r\n" +
      "\r\n" +
      "（このラベルをダブル・クリックすると、この説明を表示するかどうかが切り替わります。）";
      ttRegex.SetToolTip(laFileName, sRegex.Replace(';', cR));
      ttRegex.SetToolTip(laDirName, sRegex.Replace(';', cR));
      ttRegex.SetToolTip(laUpdateName, sRegex.Replace(';', cR));
    }
    /// <summary>
    /// Works like the end of CustomizeFindFile but without editing: it saves the ini if needed,
    /// starts a new instance with the same ini and closes this form. It returns false, leaving the
    /// form open, when saving or starting fails.
    /// </summary>
    internal bool Restart()
    {
      if (bWriteIni)
      {
        // iniファイル書き込みが必要の場合
        if (!Param.bWriteIniFile(out string sErr))
        {
          MsgBoxA.MBox(this, sErr);
          return false;
        }
      }

      // 自身を再起動
      string sTitle = Text;
      Text = "";
      Application.DoEvents();
      try
      {
        Process.Start(CMy.Path, "-ini:\"" + Param.sIniFile + "\"").Dispose();
      }
      catch (Exception e)
      {
        // On failure, the saved title is restored, because the form stays open.
        Text = sTitle;
        // 再起動に失敗した。
        MsgBoxA.MBox(this, "再起動に失敗しました。\r\n" + e.Message);
        return false;
      }
      // この実行の終了
      bWriteIni = false;
      Close();
      return true;
    }
    #endregion
  }
}
