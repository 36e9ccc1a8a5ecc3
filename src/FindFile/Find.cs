// 検索処理クラス

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using Library;

namespace NsFindFile
{
  /// <summary>
  /// Static search engine behind the file, folder and update searches. Each entry point runs a
  /// setup delegate through Initialize, walks the folder tree with a recursive worker that collects
  /// matches in the static lists, and then runs a delegate that writes the summary and puts the
  /// list sorting back. Conditions, counters and results are all static fields, so the entry points
  /// and workers share them through these fields rather than through parameters.
  /// </summary>
  internal static class Find
  { //------------------------------------------
    /// <summary>
    /// One result row for a file or folder search. The "?" and -1 defaults mark values that were
    /// not filled in. FileSize is set only for files, and Dirs/Files only for folders, where -1
    /// means the count could not be read.
    /// </summary>
    internal class ObjectInfo
    {
      internal string FileName = "?";
      internal string DirName = "?";
      internal DateTime DateWrite = DateTime.MinValue;
      internal DateTime DateCreate = DateTime.MinValue;
      internal long FileSize = -1;
      internal int Dirs = -1;
      internal int Files = -1;
      internal FileAttributes Attr;
    }
    /// <summary>
    /// Per-subfolder result of the update search. For each of the four kinds it keeps the newest
    /// timestamp seen and the path of the entry that had it. The path is relative to the subfolder
    /// unless absolute paths are chosen. An empty path means nothing of that kind was found, and
    /// the list row then shows a blank date.
    /// </summary>
    internal class UpdateInfo
    {
      internal string SubDir = "";
      internal string PathFileWrite = "";
      internal DateTime DateFileWrite = DateTime.MinValue;
      internal string PathFileCreate = "";
      internal DateTime DateFileCreate = DateTime.MinValue;
      internal string PathDirWrite = "";
      internal DateTime DateDirWrite = DateTime.MinValue;
      internal string PathDirCreate = "";
      internal DateTime DateDirCreate = DateTime.MinValue;
    }

    /// <summary>
    /// Shown in the folder list in place of a subfolder or file count that could not be read.
    /// </summary>
    internal const string csUnknown = "不明";

    internal static UfFindFile oUfFindFile;

    /// <summary>
    /// Results of the latest file, folder and update searches. Each entry point clears its own list
    /// during setup, and the final found counts are taken from these lists.
    /// </summary>
    internal static List<ObjectInfo> loFileInfo = new List<ObjectInfo>();
    internal static List<ObjectInfo> loDirInfo  = new List<ObjectInfo>();
    internal static List<UpdateInfo> loUpdateInfo = new List<UpdateInfo>();

    private static Form  oOwnerForm = null;
    private static Label laResult   = null;
    /// <summary>
    /// Polled by every recursive worker before each folder and file. It is reset at the end of
    /// Initialize and set by ShowError and bCountOver. Once set, the workers return true and unwind
    /// without reporting an error result.
    /// </summary>
    internal static bool bCancel = false;
    /// <summary>
    /// Copy of the error-dialog setting for the current search. Answering Yes in ShowError clears
    /// it, so later errors are only listed and no longer asked about.
    /// </summary>
    internal static bool bShowError = true;

    /// <summary>
    /// Fixed formats. csDateFmt is used for update-search rows; csTimeFmt is used for error-list
    /// times and the start message. File and folder rows use sDateFmt instead.
    /// </summary>
    internal const string csDateFmt = "yyyy/MM/dd HH:mm:ss";
    internal const string csTimeFmt = "HH:mm:ss";

    /// <summary>
    /// Created lazily by Initialize and then reused for later searches.
    /// </summary>
    internal static ufStatus oUfStatus = null;
    /// <summary>
    /// True when the entry point passed a status callback; the workers then publish the current
    /// folder to the status form.
    /// </summary>
    private static bool bStatus = false;
    /// <summary>
    /// Number of leading characters cut from full paths so that folders display relative to the
    /// search root. It is zero when absolute paths are chosen.
    /// </summary>
    private static int iRelPath = 0;

    /// <summary>
    /// Conditions of the running search. ShowError and bCountOver add the time their dialogs stay
    /// open to its tsWait.
    /// </summary>
    internal static FindParam oFindParam;
    internal static ListView lvList = null;
    /// <summary>
    /// IgnoreCase unless case-sensitive matching is set. Used for every name, exception and
    /// exclusion match.
    /// </summary>
    private static RegexOptions oRegexOpt = RegexOptions.None;

    /// <summary>
    /// Search conditions, together with the counters (iFolder, iFile, error counts) and timings
    /// that are filled in while the search runs.
    /// </summary>
    internal class FindParam
    {
      internal bool bAbs;
      internal string sName;
      internal string sExcept;
      internal string sDir;
      internal bool bSubDir;
      internal bool bWrite;
      internal bool bCreate;
      /// <summary>
      /// With bBefore, entries dated after dtBefore are rejected; with bAfter, entries dated before
      /// dtAfter are rejected. The dates apply only when bWrite or bCreate is set.
      /// </summary>
      internal DateTime dtBefore = DateTime.MinValue;
      internal DateTime dtAfter = DateTime.MinValue;
      internal bool bBefore;
      internal bool bAfter;
      /// <summary>
      /// In folder search this selects what the size limits count: 1 means subfolders, 0 means
      /// files, and any other value means both added together.
      /// </summary>
      internal int iUnitKind;
      /// <summary>
      /// Upper (Le) and lower (Ge) limits, where a negative value means no limit. In file search
      /// they are compared directly with the file length in bytes.
      /// </summary>
      internal long nSizeLe = -1;
      internal long nSizeGe = -1;
      /// <summary>
      /// Or and And select how eAttrSet (bits wanted) and eAttrUnset (bits unwanted) are combined.
      /// Off skips the attribute test.
      /// </summary>
      internal EFindAttr eFindAttr;
      internal FileAttributes eAttrSet;
      internal FileAttributes eAttrUnset;
      internal DateTime dtStart = DateTime.MinValue;
      internal DateTime dtEnd = DateTime.MinValue;
      internal string sExcl;
      internal int iErrorDir;
      internal int iErrorFile;
      internal bool bCancel;
      internal int iFind;
      internal int iFolder;
      internal int iFile;
      /// <summary>
      /// Time spent paused or in dialogs. sSecs subtracts it from the elapsed time in the summary.
      /// </summary>
      internal TimeSpan tsWait = TimeSpan.FromTicks(0);

      /// <summary>
      /// Fills the conditions from the search form's controls. Passing null for the date checkboxes
      /// turns the date filter off, and passing null for the exclusion box leaves sExcl null.
      /// </summary>
      internal void Set ( ComboBox oName, TextBox oDir, CheckBox oSub,
          CheckBox oWr, CheckBox oCr, DateTimePicker oDtpBfr, DateTimePicker oDtpAft,
          CheckBox oBfr, CheckBox oAft, TextBox oExcl,
          int iUK, long nLe, long nGe,
          EFindAttr eAttr, FileAttributes eSet, FileAttributes eUnset )
      { // インスタンスの各変数をセットする。
        if (Find.oUfFindFile != null)
        { bAbs = Find.oUfFindFile.cxAbsPath.Checked; }
        // The name box text is split into the match pattern and an exception pattern; matches of
        // the exception pattern are rejected.
        UfFindFile.SplitNameAndExcept( oName.Text, out sName, out sExcept );
        // FullName makes the typed folder absolute, so iRelPath is counted against the same form
        // of path that the Directory methods return.
        DirectoryInfo oDI = new DirectoryInfo(oDir.Text);
        sDir = oDI.FullName;
        bSubDir = oSub.Checked;
        // Without date controls, only bWrite and bCreate are cleared. bBefore, bAfter and the
        // dates keep their old values, but the workers read them only under bWrite or bCreate.
        if (oWr != null)
        {
          bWrite = oWr.Checked;
          bCreate = oCr.Checked;
          dtBefore = oDtpBfr.Value;
          dtAfter = oDtpAft.Value;
          bBefore = oBfr.Checked;
          bAfter = oAft.Checked;
        }
        else
        { bWrite = false;   bCreate = false; }
        sExcl = null;
        if (oExcl != null)
        { sExcl = oExcl.Text; }
        iUnitKind = iUK;
        nSizeLe = nLe;
        nSizeGe = nGe;
        // When neither set nor unset bits are chosen, the mode is forced to Off so the workers
        // skip the attribute test whatever eAttr says.
        eFindAttr =(eSet==0 && eUnset==0) ? EFindAttr.Off : eAttr;
        eAttrSet = eSet;  eAttrUnset = eUnset;
      }
      /// <summary>
      /// Variant used for a plain name search: sFileName is used directly as the regex, and sizes,
      /// attributes and exclusions keep the values already in the instance.
      /// </summary>
      internal void Set ( string sFileName, string sDirectory, bool bSubDirectory )
      { // インスタンスの各変数をセットする。
        if (Find.oUfFindFile != null)
        { bAbs = Find.oUfFindFile.cxAbsPath.Checked; }
        sName = sFileName;
        DirectoryInfo oDI = new DirectoryInfo(sDirectory);
        sDir = oDI.FullName;
        bSubDir = bSubDirectory;
        bWrite = false;
        bCreate = false;
      }
    }// FindParam

    /// <summary>
    /// Delegates passed to Control.Invoke; a dlgBool result comes back as object and is cast to
    /// bool by the caller.
    /// </summary>
    internal delegate bool dlgBool();
    internal delegate void dlgVoid();

    /// <summary>
    /// Read from the form in Initialize. With zero, each match is added to the list as soon as it
    /// is found. Otherwise the list timer adds rows, and the end step runs one last tick if the
    /// list is behind.
    /// </summary>
    internal static int iListRate = 0;
    /// <summary>
    /// Resets the shared state for a new search. It touches controls, so the entry points call it
    /// inside their setup delegate, which runs through Invoke when the form exists.
    /// </summary>
    private static void Initialize ( FindParam oParam, Form oOwner, ListView oLV, Label laRslt, dlgVoid dlgSts )
    { // 各変数の初期化
      oFindParam = oParam;
      if (oUfFindFile != null)
      { // oUf が存在している時だけ。
        iListRate = (int) oUfFindFile.nudListUpdate.Value;
        // The date display format is built on the first search only; SetDateFmt rebuilds it later.
        if (string.IsNullOrEmpty(sDateFmt))
        { SetDateFmt();}
        Param.oSetgs.bCaseSensitive = oUfFindFile.cxCase.Checked;
        Param.oSetgs.bErrorDialog = oUfFindFile.cxErrorDialog.Checked;
      }
      oRegexOpt = RegexOptions.IgnoreCase;
      if (Param.oSetgs.bCaseSensitive)
      { oRegexOpt = RegexOptions.None; }
      oOwnerForm = oOwner;
      lvList = oLV;
      laResult = laRslt;
      if (laResult != null)
      { SetStsBackColor(true); }
      bStatus = (dlgSts != null);
      // For example, root "C:\Data" gives 7 + 1 = 8, so "C:\Data\Sub" shows as "Sub". Root "C:\"
      // already ends with the separator and gives 3.
      iRelPath = 0;
      if (! oParam.bAbs)
      { iRelPath = oParam.sDir.Length;
        if (! oParam.sDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        { ++iRelPath; }
      }
      // The root is kept in the list's Tag so that relative folder names can be resolved against
      // it; an empty Tag means paths are absolute.
      if (oLV != null)
      { oLV.Tag = (oParam.bAbs) ? "" : oParam.sDir;  } //親フォルダ
      if (oUfFindFile != null)
      { // エラーリストをクリアする。
        oUfFindFile.lvError.Items.Clear();
        oUfFindFile.laError.Text = "";
      }
      // Counters restart at zero. The entry points then add the root or its first-level subfolders
      // to iFolder.
      oParam.iFind = 0;
      oParam.iFile = 0;
      oParam.iFolder = 0;
      oParam.iErrorDir = 0;
      oParam.iErrorFile = 0;
      bShowError = Param.oSetgs.bErrorDialog;
      if (bStatus)
      { // 検索ステータスを更新する。
        if (oUfStatus == null)
        { oUfStatus = new ufStatus(oOwner); }
        oUfStatus.Clear();
        oUfStatus.SetWidth(false);
        oUfStatus.SetLocation();
        oUfStatus.dlgStatus = dlgSts;
        if (oUfStatus.Text != CMy.Name)
        { oUfStatus.Text = CMy.Name; } // サブフォーム→メインフォームの順キャプションになる。
        oUfStatus.tsPause = TimeSpan.FromTicks(0);
      }
      // The list is cleared only when the form reference held by FindFile is set. oLV must then be
      // non-null.
      if (FindFile.oUfFindFile != null)
      { // 調整変数を読み込む
        // Clearing more than 10,000 rows takes noticeable time, so the status form shows a message
        // and hides Pause and Cancel while it happens. DoEvents lets the message paint first.
        bool bSlow = (bStatus && oLV.Items.Count > 10000);
        if (bSlow)
        { oUfStatus.laStatus1.Text = "前回の結果を消去しています。";
          oUfStatus.btPause.Visible = false;
          oUfStatus.btCancel.Visible = false;
          oUfStatus.Show();
          Application.DoEvents();
        }
        oLV.Items.Clear();
        oUfFindFile.SetOpenButtonEnable(oLV, false);
        if (bSlow)
        { oUfStatus.laStatus1.Text = "消去が終了しました。";
          oUfStatus.btPause.Visible = true;
          oUfStatus.btCancel.Visible = true;
        }
        if (bStatus)
        {
          if (Param.iStatusRate <= 0)
          { oUfStatus.SetRate(iListRate); }
          oUfStatus.tmStatus.Start();
        }
      }
      // The start time is taken after clearing, so the time spent clearing the list is not counted
      // as search time.
      oParam.dtStart = DateTime.Now;
      oParam.tsWait = TimeSpan.FromTicks(0);
      if (laResult != null)
      { laResult.Text = oParam.dtStart.ToString(csTimeFmt) +" 検索開始"; }
      // Cleared last, after all setup, so a cancel from the previous search cannot carry into this
      // one.
      bCancel = false;
    }

    /// <summary>
    /// Formats elapsed time, showing the wait separately. For example, ts 12.34 s, wait 2 s and
    /// "#,0.0" give "10.3 (2.0) 秒". A null fmt reads the status timer interval, so oUfStatus must
    /// exist in that case.
    /// </summary>
    internal static string sSecs ( TimeSpan ts, TimeSpan wait, string fmt )
    { // 時間文字列を準備する (XXX 秒)
      if (fmt == null)
      { fmt = (oUfStatus.tmStatus.Interval < 1000)  ?  "#,0.0"  :  "#,0"; }
      if (wait == TimeSpan.Zero)
      { return ts.TotalSeconds.ToString(fmt) +" 秒"; }
      else
      { return ts.Subtract(wait).TotalSeconds.ToString(fmt) +" ("
          + wait.TotalSeconds.ToString(fmt) +") 秒";
      }
    }

    /// <summary>
    /// Count with the error count in parentheses when it is nonzero, e.g. (1234, 5) gives "1,234
    /// (5)" and (1234, 0) gives "1,234".
    /// </summary>
    private static string sItems ( int iItems, int iErr ) {
      return string.Format("{0:#,0}{1}", iItems, (iErr!=0) ? string.Format(" ({0:#,0})", iErr) : null);
    }

    /// <summary>
    /// The result label turns transparent on reset or after a normal finish, and takes the
    /// inactive-caption colour after a cancelled search.
    /// </summary>
    private static void SetStsBackColor ( bool reset )
    { // ステータスの背景色を決める
      laResult.BackColor = (reset || ! bCancel) ? Color.Transparent : SystemColors.GradientInactiveCaption;
    }

    /// <summary>
    /// File search entry point. It runs setup on the form's thread, walks from the root with
    /// bFindFile(string), and then runs the summary step on the form's thread. Without the form,
    /// only the walk runs and its result is returned.
    /// </summary>
    internal static bool bFindFile ( FindParam oParam, Form oOwner, Label laRslt, bool bSts )
    { // フォルダを対象に指定範囲を検索する。
      // Status callback handed to Initialize. It reads the counters through oFileParam, and reads
      // sCurrentDir under mStatus because the walking code writes it under the same mutex.
      dlgVoid dlgStatus = delegate() {
        oUfStatus.laStatus0.Text =
            String.Format("見つけたファイル：{0:#,0}、", loFileInfo.Count)
            +"検索対象フォルダ：" + sItems(oFileParam.iFolder, oFileParam.iErrorDir)
            +"、ファイル："       + sItems(oFileParam.iFile, oFileParam.iErrorFile);
        oUfStatus.mStatus.WaitOne();
        oUfStatus.laStatus1.Text = "検索中フォルダ：" + sCurrentDir;
        oUfStatus.mStatus.ReleaseMutex();
        oUfStatus.WriteElapsed();
        oUfStatus.SetWidth(true);
        if (! oUfStatus.Visible)
        { oUfStatus.Show(); }
      };

      ListView oLV = null;
      IComparer oSorter = null;
      // The removed sorter is saved in oSorter so that dlgPostFind can restore it.
      dlgVoid dlgPreFind = delegate() {
        if (oUfFindFile != null)
        { oLV = oUfFindFile.lvFile;
          if (! oUfFindFile.cxSortFind.Checked)
          { //並び順維持のチェックが入っていな場合はソートしない。
            oSorter = oLV.ListViewItemSorter;
            oLV.ListViewItemSorter = null; // ソートを無効にする。
          }
        }
        Initialize(oParam, oOwner, oLV, laRslt, bSts ? dlgStatus : null );
        if (bSts)
        { oUfStatus.Text = "ファイル検索状況"; }
        loFileInfo.Clear();
        if (oUfFindFile != null)
        { oUfFindFile.StartListViewTimer(); }
        // oFileParam must be set before the walk, because the worker reads both conditions and
        // counters through it. The increment counts the root folder itself.
        oFileParam = oParam;
        ++(oFileParam.iFolder);
      };
      if (oUfFindFile != null)
      { oUfFindFile.Invoke(dlgPreFind); }
      else
      { dlgPreFind(); }

      // True unless a worker returned false. A cancel also unwinds with true, which is why the
      // summary reads bCancel separately.
      bool bRet = bFindFile(oParam.sDir);

      if (oUfFindFile == null)
      { return bRet; }

      // Time the user kept the status form paused is excluded from the search time.
      if (bSts)
      { oParam.tsWait += oUfStatus.tsPause; }

      dlgVoid dlgPostFind = delegate ()
      {
        // In timer mode the timer is stopped, and one last tick adds any rows still missing unless
        // the list is already at the display limit.
        if (iListRate != 0)
        { oUfFindFile.tmListView.Stop();
          if (oUfFindFile.lvFile.Items.Count != loFileInfo.Count && lvList.Items.Count < Param.iMaxCount)
          { // リストが未作成
            oUfFindFile.tmListView_Tick(null, null);
          }
        }
        oParam.dtEnd = DateTime.Now;
        oParam.bCancel = bCancel;
        oParam.iFind = loFileInfo.Count;
        if (bSts)
        { oUfStatus.End(); }
        if (laResult != null)
        { laResult.Text =
              String.Format("見つけたファイル：{0:#,0}、", oParam.iFind)
              +"検索対象フォルダ：" + sItems(oParam.iFolder, oParam.iErrorDir)
              +"、ファイル："       + sItems(oParam.iFile, oParam.iErrorFile)
              +"\r\n" + String.Format("{0:HH:mm:ss} 検索{1}、検索時間："
                  , oParam.dtEnd, bCancel ? "中止" : "終了")
              + sSecs( oParam.dtEnd.Subtract(oParam.dtStart), oParam.tsWait, "#,0.0" );
          SetStsBackColor(false);
        }
        // A non-null sorter here means the user picked a sort column during the search, so that
        // order is kept instead of the saved one.
        if (oLV.ListViewItemSorter != null) //並び順チェックなしの場合でクリック済の場合。
        { return; } //並び順を復元しない。
        oLV.ListViewItemSorter = oSorter; // ソートを有効にする。
        if (oLV.Items.Count != 0)
        { oLV.EnsureVisible(0); }
      };
      oUfFindFile.Invoke(dlgPostFind);
      return bRet;
    }

    /// <summary>
    /// Unlike file search, the root itself is never a candidate: only its immediate subfolders and
    /// everything below them are tested. If the root cannot be listed, an optional dialog is shown
    /// and false is returned before any setup.
    /// </summary>
    internal static bool bFindDirectory ( FindParam oParam, Form oOwner, Label laRslt, bool bSts )
    { // while ファイルの検索とは違って、配下）全件検索しないと規定条件に一致するフォルダか判定できない。

      string[] saDirs;
      try
      { saDirs = Directory.GetDirectories(oParam.sDir); }
      catch (Exception ex)
      { if (Param.oRun.eAtError == Param.AtError.Dialog)
        { dlgVoid dlgError = delegate () {
            MsgBoxA.MBox(oOwner, "サブフォルダを取得できません。\n" + ex.Message);
          };
          oUfFindFile.Invoke(dlgError);
        }
        // Pause time is added even on this early return, because the status form may still hold
        // time from earlier use.
        if (bSts && oUfStatus != null)
        { oParam.tsWait += oUfStatus.tsPause; }
        return false;
      }

      // Status callback for folder search, reading the counters through oDirParam and sCurrentDir
      // under the mutex.
      dlgVoid dlgSts = delegate() {
        oUfStatus.laStatus0.Text = "見つけたフォルダ："
            + sItems(loDirInfo.Count, oDirParam.iErrorDir)
            + "、" + String.Format("ファイル計：{0:#,0}、フォルダ計：{1:#,0}"
                , oDirParam.iFile, oDirParam.iFolder);
        oUfStatus.mStatus.WaitOne();
        oUfStatus.laStatus1.Text = "検索中フォルダ：" + sCurrentDir;
        oUfStatus.mStatus.ReleaseMutex();
        oUfStatus.WriteElapsed();
        oUfStatus.SetWidth(true);
        if (! oUfStatus.Visible)
        { oUfStatus.Show(); }
      };
      if (! bSts)
      { dlgSts = null; }

      IComparer oSorter = null;
      dlgVoid dlgPreFind = delegate() {
        if (! oUfFindFile.cxSortFind.Checked)
        { // 並び順維持のチェックが入っていな場合はソートしない。
          oSorter = oUfFindFile.lvDir.ListViewItemSorter;
          oUfFindFile.lvDir.ListViewItemSorter = null; // ソートを無効にする。
        }
        Initialize(oParam, oOwner, oUfFindFile.lvDir, laRslt, dlgSts);
        if (bSts)
        { oUfStatus.Text = "フォルダ検索状況"; }
        loDirInfo.Clear();
        if (FindFile.oUfFindFile != null)
        { oUfFindFile.StartListViewTimer(); }
        oDirParam = oParam;
        // iFolder starts with the number of first-level subfolders; each worker call adds the
        // count of its own subfolders.
        oParam.iFolder += saDirs.Length;
      };
      oUfFindFile.Invoke(dlgPreFind);

      bool bRet = true;
      // Stops at the first child whose walk returns false.
      foreach (string sChild in saDirs)
      { bRet = bFindDirectory(sChild);
        if (! bRet)
        { break; }
      }

      if (bSts)
      { oParam.tsWait += oUfStatus.tsPause; }

      // Same ending as the file search, but over lvDir and loDirInfo.
      dlgVoid dlgPostFind = delegate ()
      {
        if (iListRate != 0)
        { oUfFindFile.tmListView.Stop();
          if (oUfFindFile.lvDir.Items.Count != loDirInfo.Count && lvList.Items.Count < Param.iMaxCount)
          { // リストが未作成
            oUfFindFile.tmListView_Tick(null, null);
          }
        }
        oParam.dtEnd = DateTime.Now;
        oParam.bCancel = bCancel;
        oParam.iFind = loDirInfo.Count;
        if (bSts)
        { oUfStatus.End(); }
        if (laResult != null)
        { laResult.Text = "見つけたフォルダ："
              + sItems(oParam.iFind, oParam.iErrorDir) + "、"
              + String.Format("ファイル計：{0:#,0}、フォルダ計：{1:#,0}\r\n"
                  , oParam.iFile, oParam.iFolder)
              + String.Format("{0:HH:mm:ss} 検索{1}、", oParam.dtEnd, bCancel ? "中止" : "終了" )
              + "検索時間：" + sSecs( oParam.dtEnd.Subtract(oParam.dtStart), oParam.tsWait, "#,0.0" );
          SetStsBackColor(false);
        }
        if (oUfFindFile.lvDir.ListViewItemSorter != null) //並び順チェックなしの場合でクリック済の場合。
        { return; } //並び順を復元しない。
        oUfFindFile.lvDir.ListViewItemSorter = oSorter; // ソートを有効にする。
        if (oUfFindFile.lvDir.Items.Count != 0)
        { oUfFindFile.lvDir.EnsureVisible(0); }
      };
      oUfFindFile.Invoke(dlgPostFind);

      return bRet;
    }

    /// <summary>
    /// Update search entry point. Each immediate subfolder whose name matches becomes one row
    /// holding the newest file and folder write and creation times found anywhere beneath it.
    /// </summary>
    internal static bool bFindUpdate ( FindParam oParam, Form oOwner, Label laRslt, bool bSts )
    { //更新状況検索本体
      string[] saDirs;
      try
      { saDirs = Directory.GetDirectories(oParam.sDir); }
      catch (Exception ex)
      { if (Param.oRun.eAtError == Param.AtError.Dialog)
        { dlgVoid dlgError = delegate () {
            MsgBoxA.MBox(oOwner, "サブフォルダを取得できません。\n" + ex.Message);
          };
          oUfFindFile.Invoke(dlgError);
        }
        if (bSts && oUfStatus != null)
        { oParam.tsWait += oUfStatus.tsPause; }
        return false;
      }

      dlgVoid dlgSts = delegate() {
        oUfStatus.laStatus0.Text =
            String.Format("検索対象フォルダ：{0}、ファイル：{1}"
                , sItems(oUpdateParam.iFolder, oUpdateParam.iErrorDir)
                , sItems(oUpdateParam.iFile, oUpdateParam.iErrorFile));
        oUfStatus.mStatus.WaitOne();
        oUfStatus.laStatus1.Text = "検索中フォルダ：" + sCurrentDir;
        oUfStatus.mStatus.ReleaseMutex();
        oUfStatus.WriteElapsed();
        oUfStatus.SetWidth(true);
        if (! oUfStatus.Visible)
        { oUfStatus.Show(); }
      };

      IComparer oSorter = null;
      dlgVoid dlgPreFind = delegate() {
        if (! oUfFindFile.cxSortFind.Checked)
        { // 並び順維持のチェックが入っていな場合はソートしない。
          oSorter = oUfFindFile.lvUpdate.ListViewItemSorter;
          oUfFindFile.lvUpdate.ListViewItemSorter = null; // ソートを無効にする。
        }
        if (!bSts)
        { dlgSts = null; }
        Initialize(oParam, oOwner, FindFile.oUfFindFile.lvUpdate, laRslt, dlgSts);
        if (bSts)
        { oUfStatus.Text = "更新検索状況"; }
        loUpdateInfo.Clear();
        if (FindFile.oUfFindFile != null)
        { oUfFindFile.StartListViewTimer(); }
        oUpdateParam = oParam;
        // The first-level subfolders are counted here; bFindUpdate(string) adds deeper ones.
        oParam.iFolder += saDirs.Length;
      };
      oUfFindFile.Invoke(dlgPreFind);
      bool bRet = true;
      // Checked before each subfolder so a cancel stops the search between rows.
      foreach (string sSub in saDirs)
      { if (bCancel)
        { break; }
        // The subfolder name must match sName and must not match sExcept. A subfolder that fails
        // either test gets no row and is not scanned.
        if (Regex.IsMatch(Path.GetFileName(sSub), oUpdateParam.sName, oRegexOpt)) //指定サブフォルダ？
        { string sCancelPattern = oUpdateParam.sExcept;
          if (string.IsNullOrEmpty(sCancelPattern) || !Regex.IsMatch(Path.GetFileName(sSub), sCancelPattern, oRegexOpt))
          { oUpdateInfo = new UpdateInfo();
            oUpdateInfo.SubDir = (oParam.bAbs) ? sSub : Path.GetFileName(sSub);
            // Paths are made relative to the subfolder. For example, sSub "C:\Data\Proj" (length
            // 12) gives 13, so "C:\Data\Proj\src\a.cs" becomes "src\a.cs".
            iRelPathUpdate = (oParam.bAbs) ?  0 : sSub.Length +1;  //親フォルダ相対
            // A false result stops the loop and marks the search as cancelled, and the row of that
            // subfolder is not added.
            bRet = bFindUpdate(sSub);
            if (! bRet)
            { bCancel = true;  break; }
            loUpdateInfo.Add(oUpdateInfo);
            // With immediate listing, the row is built at once on the form's thread. Each date is
            // left blank when its path was never set.
            if (iListRate == 0)
            { dlgVoid dlgFind = delegate ()  //サブフォルダの検索途中で見つけたものをリストに追加。
              {
                string sFileWrite="", sDirWrite="", sDirCreate="", sFileCreate="";
                if (oUpdateInfo.PathFileWrite != "")
                { sFileWrite = oUpdateInfo.DateFileWrite.ToString(Find.csDateFmt); }
                if (oUpdateInfo.PathFileCreate != "")
                { sFileCreate = oUpdateInfo.DateFileCreate.ToString(Find.csDateFmt); }
                if (oUpdateInfo.PathDirWrite != "")
                { sDirWrite = oUpdateInfo.DateDirWrite.ToString(Find.csDateFmt); }
                if (oUpdateInfo.PathDirCreate != "")
                { sDirCreate = oUpdateInfo.DateDirCreate.ToString(Find.csDateFmt); }
                ListViewItem oItem = new ListViewItem(new string[]
                { Path.GetFileName(sSub),
                  oUpdateInfo.PathFileWrite, sFileWrite,
                  oUpdateInfo.PathFileCreate, sFileCreate,
                  oUpdateInfo.PathDirWrite, sDirWrite,
                  oUpdateInfo.PathDirCreate, sDirCreate
                });
                // The Tag records the position at which the row was added.
                oItem.Tag = oUfFindFile.lvUpdate.Items.Count;
                oUfFindFile.lvUpdate.Items.Add(oItem);
              };
              oUfFindFile.Invoke(dlgFind);
              //行数超過を確認
              if (Find.bCountOver())
              { break ; }
            }
          }
        }
      }//foreach

      if (bSts)
      { oParam.tsWait += oUfStatus.tsPause; }

      dlgVoid dlgPostFind = delegate ()
      {
        if (iListRate != 0)
        { oUfFindFile.tmListView.Stop();
          if (oUfFindFile.lvUpdate.Items.Count != loUpdateInfo.Count && lvList.Items.Count < Param.iMaxCount)
          { // リストが未作成
            oUfFindFile.tmListView_Tick(null, null);
          }
        }
        oParam.dtEnd = DateTime.Now;
        oParam.bCancel = bCancel;
        oParam.iFind = loUpdateInfo.Count;
        if (bSts)
        { oUfStatus.End(); }
        if (laResult != null)
        { laResult.Text =
              String.Format("サブフォルダ：{0:#,0}、", oParam.iFind)
              +"検索対象フォルダ：" + sItems(oParam.iFolder, oParam.iErrorDir)
              +"、" + String.Format("ファイル：{0:#,0}\r\n", oParam.iFile)
              +String.Format("{0:HH:mm:ss} 検索{1}、検索時間："
                  , oParam.dtEnd, bCancel ? "中止" : "終了")
              + sSecs( oParam.dtEnd.Subtract(oParam.dtStart), oParam.tsWait, "#,0.0" );
          SetStsBackColor(false);
        }
        if (oUfFindFile.lvUpdate.ListViewItemSorter != null) //並び順チェックなしの場合でクリック済の場合。
        { return; } //並び順を復元しない。
        oUfFindFile.lvUpdate.ListViewItemSorter = oSorter; // ソートを有効にする。
        if (oUfFindFile.lvUpdate.Items.Count != 0)
        { oUfFindFile.lvUpdate.EnsureVisible(0); }
      };
      oUfFindFile.Invoke(dlgPostFind);

      return bRet;
    }

    /// <summary>
    /// Recursive worker of file search. It tests the files of sDir against name, dates, size and
    /// attributes, records each match, and then descends into subfolders if bSubDir is set. It
    /// returns false only when a deeper call does.
    /// </summary>
    internal static bool bFindFile ( string sDir )
    { // フォルダ "sDir" を対象に指定範囲を検索する。
      if (bCancel)
      { return true; } // キャンセルして戻ってきた場合
      // Capped to the path length. For example, with root "C:\Data" and iRelPath 8, the root
      // itself gives Substring(7), an empty folder name.
      int iRel = iRelPath; // 表示用フォルダ名の長さ。
      if (iRel >= sDir.Length)
      { iRel = sDir.Length;  }
      // The mutex keeps sCurrentDir from being read by the status callback while it is being
      // replaced.
      if (bStatus)
      { oUfStatus.mStatus.WaitOne();
        sCurrentDir = sDir.Substring(iRel);
        oUfStatus.mStatus.ReleaseMutex();
      }

      string[] saPath = null;
      // フォルダ内ファイルのパス文字列を全取得する。
      try
      { saPath = Directory.GetFiles(sDir); }
      catch (Exception ex)
      { dlgBool dlgError = delegate () {
          // Runs on the owner form's thread. It counts the folder error, lists it, and asks
          // through ShowError. The true result makes this call return at once, so neither the
          // files nor the subfolders of sDir are searched, while the rest of the tree continues
          // unless bCancel was set.
          ++ (oFileParam.iErrorDir);
          if (oUfFindFile != null)
          { // エラーリストに詳細を加える。
            oUfFindFile.laError.Text = "ファイル検索： "
                + (oFileParam.iErrorDir + oFileParam.iErrorFile).ToString("#,0")
                + " 件のエラーを検出しました。";
            DateTime dtNow = DateTime.Now;
            ListViewItem oLVI = new ListViewItem ( new string[]
                { dtNow.ToString(csTimeFmt), sDir, ex.Message } );
            oUfFindFile.lvError.Items.Add(oLVI);
          }
          if (bShowError)
          { ShowError("フォルダ内のファイル名取得でエラーを検出しました。\r\n"
                      + sDir + "\r\n" + ex.Message
                      + "\r\n\r\nこのフォルダをスキップして以降確認せずに同様にしますか。"); }
          return true; };
        return (bool) oOwnerForm.Invoke(dlgError);
      }

      // Filled in just before dlgError2 is invoked, so that the shared delegate reports the right
      // step, path and exception.
      string sPathError = "", sFile = "";
      string sErrorAt = "";
      Exception oExcept = null;

      // Per-file error handler. It counts the error and lists it with the file name, and the
      // caller then skips that file.
      dlgBool dlgError2 = delegate () {
        ++ (oFileParam.iErrorFile);
        if (oUfFindFile != null)
        { // エラーリストに詳細を加える。
          oUfFindFile.laError.Text = "ファイル検索： "
              + (oFileParam.iErrorDir + oFileParam.iErrorFile).ToString("#,0")
              + " 件のエラーを検出しました。";
          DateTime dtNow = DateTime.Now;
          ListViewItem oLVI = new ListViewItem ( new string[]
              { dtNow.ToString(csTimeFmt), sDir, oExcept.Message, sFile } );
          oUfFindFile.lvError.Items.Add(oLVI);
        }
        if (bShowError)
        { ShowError(sErrorAt +"でエラーを検出しました。\r\n"
                    + sPathError + "\r\n" + oExcept.Message
                    + "\r\n\r\nこのファイルをスキップして以降確認せずに同様にしますか。"); }
        return true;
      };

      foreach (string sPath in saPath)
      { if (bCancel)
        { return true; }
        // Runs once. Any break leaves a file unmatched but still reaches the iFile count below.
        do
        { // 対象外のファイルは break で抜けて件数だけ数える。
          sFile = Path.GetFileName(sPath);
          // With both write and creation filters, a file must pass the date range on both times.
          if (oFileParam.bWrite || oFileParam.bCreate)
          { // 日付制限あり → ファイル情報の取得＆日付判定
            try
            { if (oFileParam.bWrite)
              { DateTime dtF = File.GetLastWriteTime(sPath);
                // For example, with bBefore and dtBefore of noon, a file written at 12:01 is
                // rejected.
                if (oFileParam.bBefore && dtF > oFileParam.dtBefore)
                { break; }
                if (oFileParam.bAfter && dtF < oFileParam.dtAfter)
                { break; }
              }
              if (oFileParam.bCreate)
              { DateTime dtF = File.GetCreationTime(sPath);
                if (oFileParam.bBefore && dtF > oFileParam.dtBefore)
                { break; }
                if (oFileParam.bAfter && dtF < oFileParam.dtAfter)
                { break; }
              }
            }
            catch (Exception ex)
            { sErrorAt = "ファイルの日時取得";
              oExcept = ex;  sPathError = sPath;
              oOwnerForm.Invoke(dlgError2);
              break;
            }
          }
          // ファイル名の判定
          if (Regex.IsMatch(sFile, oFileParam.sName, oRegexOpt))
          { string sCancelPattern = oFileParam.sExcept;
            // An empty exception pattern accepts every name that matches.
            if (string.IsNullOrEmpty(sCancelPattern)
                || !Regex.IsMatch(sFile, sCancelPattern, oRegexOpt))
            { FileInfo oFI;
              try
              { oFI = new FileInfo(sPath); }
              catch (Exception ex)
              { sErrorAt = "ファイルの情報取得";
                oExcept = ex;  sPathError = sPath;
                oOwnerForm.Invoke(dlgError2);
                break;
              }
              // Entries whose attributes read as -1 are not recorded but are still counted.
              FileAttributes fa = oFI.Attributes;
              if (fa != (FileAttributes)(-1))
              { // ファイル情報取得テストOK
                long nSize = oFI.Length; 
                // For example, with nSizeLe 1000 and nSizeGe -1, a 1500-byte file is rejected and
                // a 0-byte file is kept.
                if (oFileParam.nSizeLe < 0 || nSize <= oFileParam.nSizeLe)
                { // サイズ指定判定 （指定なし、または、指定有り＆判定OK）
                  // Inside this block, Or mode rejects only when none of eAttrSet is present and
                  // every eAttrUnset bit is present. And mode rejects unless all of eAttrSet are
                  // present and all of eAttrUnset are absent. For example, with set Hidden and
                  // unset ReadOnly, a Hidden|Archive file passes both modes.
                  if (oFileParam.nSizeGe < 0 || nSize >= oFileParam.nSizeGe)
                  { if (oFileParam.eFindAttr == EFindAttr.Or)
                    { if (((fa & oFileParam.eAttrSet) == 0)
                          && ((~((int)fa) & (int)oFileParam.eAttrUnset) == 0))
                      { break; }
                    }
                    else if (oFileParam.eFindAttr == EFindAttr.And)
                    { if (   ((fa & oFileParam.eAttrSet) != oFileParam.eAttrSet)
                          || ((~((int)fa) & (int)oFileParam.eAttrUnset) != (int)oFileParam.eAttrUnset))
                      { break; }
                    }
                    // ファイル属性なし、または、指定有り＆判定OK

                    ObjectInfo oInfo = new ObjectInfo();
                    // Folder name is relative to the root, using the capped iRel.
                    oInfo.DirName = sDir.Substring(iRel);
                    oInfo.FileName = sFile;
                    oInfo.DateWrite  = oFI.LastWriteTime;
                    oInfo.DateCreate = oFI.CreationTime;
                    oInfo.FileSize = nSize;
                    oInfo.Attr = oFI.Attributes;
                    loFileInfo.Add(oInfo);

                    // Immediate listing. When the list reaches the limit, bCountOver sets bCancel
                    // and this walk returns.
                    if (iListRate == 0 && oUfFindFile != null)
                    { // 見つけたらすぐにリストに追加する。
                      dlgVoid dlgFind = delegate() {
                        ListViewItem oItem = new ListViewItem(new string[]
                        { oInfo.FileName, oInfo.DirName,
                          oInfo.DateWrite.ToString(sDateFmt),
                          oInfo.DateCreate.ToString(sDateFmt),
                          oInfo.FileSize.ToString("#,0"), sAttributes(oInfo.Attr)
                        });
                        oItem.Tag = oUfFindFile.lvFile.Items.Count;
                        oUfFindFile.lvFile.Items.Add(oItem);
                      };
                      oUfFindFile.Invoke(dlgFind);
                      if (Find.bCountOver())
                      { return true; }
                    }
                  }
                }
              }
            }
          }
        } while (false);
        // Counts every file examined, matched or not.
        ++ (oFileParam.iFile); // 総件数のカウント
      }//foreach
      // Without subfolder search, only the root's files are examined.
      if (! oFileParam.bSubDir)
      { return true; }

      // 検索条件は満たしたので、フォルダを再起的に検索する。
      string[] saDir = Directory.GetDirectories(sDir);
      // Subfolders are counted as they are listed, before they are searched.
      oFileParam.iFolder += saDir.Length;
      foreach (string sChild in saDir)
      { bool bRet = bFindFile(sChild);
        if (! bRet)
        { return false; }
      }
      return true;
    }

    /// <summary>
    /// Recursive worker of folder search. It tests sDir itself against name, dates, size in units
    /// and attributes, and then recurses into its subfolders whether or not sDir matched.
    /// </summary>
    private static bool bFindDirectory ( string sDir )
    { //ディレクトリ検索の本体処理
      if (bCancel)
      { return true; } // キャンセルして戻ってきた場合
      int iRel = iRelPath; // 表示用フォルダ名の長さ。
      if (iRel >= sDir.Length)
      { iRel = sDir.Length;  }
      if (bStatus)
      { oUfStatus.mStatus.WaitOne();
        sCurrentDir = sDir.Substring(iRel);
        oUfStatus.mStatus.ReleaseMutex();
      }

      // 名前(除く無頓着)指定は検索後（追加する前に）に判定
      string sName = Path.GetFileName(sDir);
      // The display name is the parent path cut by iRelPath, capped to the parent's length. For
      // example, with root "C:\Data" (iRelPath 8), "C:\Data\A\B" shows "A", and a first-level
      // folder "C:\Data\A" shows "".
      string sDirName = Path.GetDirectoryName(sDir);  iRel = iRelPath;
      if (iRel > sDirName.Length)
      { iRel = sDirName.Length; }
      // Name matching is decided up front, but a folder that fails it is still descended into.
      bool bMatchName
          = Regex.IsMatch(sName, oDirParam.sName, oRegexOpt)
          && (string.IsNullOrEmpty(oDirParam.sExcept)
          || !Regex.IsMatch(sName, oDirParam.sExcept, oRegexOpt));

      string[] saPath = null;
      // -1 keeps a count that could not be read, and saPath stays null when listing subfolders
      // failed.
      int iDirs = -1, iFiles = -1; //フォルダ＆ファイル数
      // フォルダ数カウント＆件数取得の予備確認(作成日＆変更日に対して意味なし)
      try
      { saPath = Directory.GetDirectories(sDir);
        // Counts are added to the totals even when this folder does not match.
        iDirs = saPath.Length;
        oDirParam.iFolder += iDirs;
        iFiles = Directory.GetFiles(sDir).Length;
        oDirParam.iFile += iFiles;
      }
      catch (Exception ex)
      { dlgBool dlgPathError = delegate () {
          ++ (oDirParam.iErrorDir);
          if (oUfFindFile != null)
          { // エラーリストに詳細を加える。
            oUfFindFile.laError.Text = "フォルダ検索： "
                + (oDirParam.iErrorDir + oDirParam.iErrorFile).ToString("#,0")
                + " 件のエラーを検出しました。";
            DateTime dtNow = DateTime.Now;
            ListViewItem oLVI = new ListViewItem ( new string[]
                { dtNow.ToString(csTimeFmt), sDir, ex.Message } );
            oUfFindFile.lvError.Items.Add(oLVI);
          }
          if (bShowError)
          { ShowError("サブフォルダ名取得でエラーを検出しました。\r\n"
                      + ex.Message + "\r\n\r\nこのフォルダをスキップして以降確認せずに同様にしますか。"); }
          return true; };
        // When CxListPossible is checked, processing goes on after the error, so the folder can
        // still be listed with its unreadable counts shown as unknown.
        bool bRetDPE = (bool)oUfFindFile.Invoke(dlgPathError);
        if (! oUfFindFile.CxListPossible.Checked)
        { return bRetDPE; }
      }

      // Runs once. A break rejects this folder but still reaches the subfolder recursion below.
      do
      { // 条件に合わなければ break で抜けてサブフォルダの検索へ進む。
        if (bMatchName)
        { // 日付判断など
          if (oDirParam.bWrite)
          {DateTime dt = Directory.GetLastWriteTime(sDir);
           if ((oDirParam.bBefore && dt > oDirParam.dtBefore) || (oDirParam.bAfter && dt < oDirParam.dtAfter))
           { break; }
          }
          if (oDirParam.bCreate)
          {DateTime dt = Directory.GetCreationTime(sDir);
           if ((oDirParam.bBefore && dt > oDirParam.dtBefore) || (oDirParam.bAfter && dt < oDirParam.dtAfter))
           { break; }
          }
          // When the subfolders are unknown, any size limit rejects the folder because its size
          // cannot be computed.
          if (saPath == null)
          { if (oDirParam.nSizeLe >= 0) { break; }
            if (oDirParam.nSizeGe >= 0) { break; }
          }else
          { //フォルダ数の集計: Units に依存
            int iSize;
            // For example, 3 subfolders and 10 files with iUnitKind 2 give 13, which nSizeLe 12
            // rejects and nSizeGe 13 accepts.
            switch (oDirParam.iUnitKind)
            { case 1: iSize = saPath.Length; break;
              case 0: iSize = iFiles; break;
              default:iSize = iFiles + saPath.Length;
                break;
            }
            // サイズ上限(Files or Dirs)にかかっていて超過
            if ((oDirParam.nSizeLe >= 0 && iSize > oDirParam.nSizeLe)
                // サイズ下限(Files or Dirs)が指定してあり下回っている。
                || (oDirParam.nSizeGe >= 0 && iSize < oDirParam.nSizeGe))
            { break; }
          }
          // 存在属性の判定
          DirectoryInfo oDI = new DirectoryInfo(sDir);
          FileAttributes fa = oDI.Attributes;
          if (fa != (FileAttributes)(-1))
          { // ファイル情報取得テストOK
            // Same Or/And attribute rule as in file search.
            if (oDirParam.eFindAttr == EFindAttr.Or)
            { if (((fa & oDirParam.eAttrSet) == 0) && ((~((int)fa) & (int)oDirParam.eAttrUnset) == 0))
              { break; }
            }
            else if (oDirParam.eFindAttr == EFindAttr.And)
            { if (((fa & oDirParam.eAttrSet) != oDirParam.eAttrSet) || ((~((int)fa) & (int)oDirParam.eAttrUnset) != (int)oDirParam.eAttrUnset))
              { break; }
            }

            ObjectInfo oInfo = new ObjectInfo();
            oInfo.FileName = sName;
            oInfo.DirName = sDirName.Substring(iRel);
            oInfo.Dirs = (saPath == null) ? -1 : saPath.Length;
            oInfo.Files = iFiles;
            oInfo.DateWrite  = oDI.LastWriteTime;
            oInfo.DateCreate = oDI.CreationTime;
            oInfo.Attr = oDI.Attributes;
            loDirInfo.Add(oInfo);
            // Immediate listing, showing unknown counts with csUnknown and the attributes without
            // the directory bit.
            if (iListRate == 0)
            { // 見つけたらすぐにリストに追加する。
              dlgVoid dlgFind = delegate() {
                ListViewItem oItem = new ListViewItem(new string[]
                { sName, sDirName.Substring(iRel),
                  (saPath == null) ? csUnknown : string.Format("{0:#,0}", saPath.Length),
                  (iFiles < 0) ? csUnknown : string.Format("{0:#,0}", iFiles),
                  oInfo.DateWrite.ToString(sDateFmt), oInfo.DateCreate.ToString(sDateFmt),
                  Find.sAttributesWoDir(oInfo.Attr)
                });
                oItem.Tag = oUfFindFile.lvDir.Items.Count;
                oUfFindFile.lvDir.Items.Add(oItem);
              };
              oUfFindFile.Invoke(dlgFind);
              if (Find.bCountOver())
              { return true; }
            }
          }
        }
      } while (false);
      // Recursion needs both a readable subfolder list and subfolder search turned on.
      if (saPath == null || !(oDirParam.bSubDir))
      { return true; }
      // 検索条件を満たしたので、フォルダを再起的に検索する。
      foreach (string sChild in saPath)
      { bool bRet = bFindDirectory(sChild);
        if (! bRet)
        { return false; }
      }
      return true;
    }

    /// <summary>
    /// Recursive worker of update search. It folds the times of every non-excluded file and folder
    /// beneath sDir into the static oUpdateInfo, keeping the newest of each kind.
    /// </summary>
    internal static bool bFindUpdate ( string sDir )
    { //更新状況検索用
      if (bCancel)
      { return true; } // キャンセルして戻ってきた場合

      string[] saPath = null;
      // フォルダ内ファイルのパス文字列を全取得する。
      try
      { saPath = Directory.GetFiles(sDir); }
      catch (Exception ex)
      { dlgVoid dlgExcept = delegate () {
          // Counts and lists the error on the form's thread. The walk then returns true, so only
          // this folder is skipped.
          ++ (oUpdateParam.iErrorDir);
          if (Find.oUfFindFile != null)
          { // エラーリストに詳細を加える。
            oUfFindFile.laError.Text = "更新検索： " + string.Format("{0:#,0} 件のエラーを検出しました。"
                , oUpdateParam.iErrorDir + oUpdateParam.iErrorFile);
            DateTime dtNow = DateTime.Now;
            ListViewItem oLVI = new ListViewItem ( new string[]
                { dtNow.ToString(Find.csTimeFmt), sDir, ex.Message } );
            oUfFindFile.lvError.Items.Add(oLVI);
          }
          if (bShowError)
          { ShowError("フォルダ内のファイル名取得でエラーを検出しました。\r\n"
                      + ex.Message + "\r\n\r\nこのフォルダをスキップして以降確認せずに同様にしますか。");
          }
        };
        oUfFindFile.Invoke(dlgExcept);
        return true;
      }
      // Status display offset; a path shorter than iRelPath is shown in full.
      int iRel = iRelPath;
      if (iRel >= sDir.Length)
      { iRel = 0;  }
      if (bStatus)
      { oUfStatus.mStatus.WaitOne();
        sCurrentDir = sDir.Substring(iRel);
        oUfStatus.mStatus.ReleaseMutex();
      }
      //サブフォルダ部分の相対パスはバッファしておく
      foreach (string sFile in saPath)
      { if (bCancel)
        { return true;}
        // Relative to the current subfolder through iRelPathUpdate, or the full path when that is
        // 0.
        string sRelPath = sFile.Substring(iRelPathUpdate);
        string sFileNameUp = Path.GetFileName(sFile);

        // 除外判定
        if (oUpdateParam.sExcl == "" ||
          !Regex.IsMatch(sFileNameUp, oUpdateParam.sExcl, oRegexOpt))
        {
          //ファイル日付取得
          DateTime dtF = File.GetLastWriteTime(sFile);
          // Strict comparison, so among equal times the first one seen is kept. Starting from
          // MinValue, the first file examined always takes the slot.
          if (dtF > oUpdateInfo.DateFileWrite)
          {
            oUpdateInfo.PathFileWrite = sRelPath;
            oUpdateInfo.DateFileWrite = dtF;
          }
          dtF = File.GetCreationTime(sFile);
          if (dtF > oUpdateInfo.DateFileCreate)
          {
            oUpdateInfo.PathFileCreate = sRelPath;
            oUpdateInfo.DateFileCreate = dtF;
          }
          // Only files not excluded by sExcl are counted.
          ++(oUpdateParam.iFile); // 総件数のカウント
        }
      }

      string[] saDir = Directory.GetDirectories(sDir);
      // All subfolders are counted, including excluded ones.
      oUpdateParam.iFolder += saDir.Length;
      foreach (string sDirName in saDir)
      { //ディレクトリのパス文字列を取得する。

        // 除外判定
        if (oUpdateParam.sExcl == "" ||
          !Regex.IsMatch(Path.GetFileName(sDirName), oUpdateParam.sExcl, oRegexOpt))
        {
          //フォルダ日付取得
          DateTime dtD = Directory.GetLastWriteTime(sDirName);
          if (dtD > oUpdateInfo.DateDirWrite)
          {
            oUpdateInfo.PathDirWrite = sDirName.Substring(iRelPathUpdate);
            oUpdateInfo.DateDirWrite = dtD;
          }
          dtD = Directory.GetCreationTime(sDirName);
          if (dtD > oUpdateInfo.DateDirCreate)
          {
            oUpdateInfo.PathDirCreate = sDirName.Substring(iRelPathUpdate);
            oUpdateInfo.DateDirCreate = dtD;
          }
          // Only subfolders not excluded by sExcl are dated and descended into.
          if (oUpdateParam.bSubDir)
          {
            bool bRet = bFindUpdate(sDirName);
            if (!bRet)
            {
              return false;
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Reports an error according to the setting. In dialog mode, Yes stops further questions, No
    /// keeps asking, and Cancel or closing the box stops the search. The Cancel setting stops the
    /// search without asking.
    /// </summary>
    private static void ShowError ( string msg )
    { // エラー処理
      if (bShowError)
      { if (Param.oRun.eAtError == Param.AtError.Dialog)
        { string sText = msg
              + "\r\n\r\n［はい］"   + "スキップして以降確認しない"
              + "\r\n［いいえ］"     + "スキップして都度確認する"
              + "\r\n［キャンセル］" + "中止する";
          if (oUfFindFile != null)
          { sText += "\r\n\r\n（参考）" + "設定で「☑ "
                  + oUfFindFile.cxErrorDialog.Text + "」を解除できます。"; }
          // The time the dialog stays open is added to tsWait, so it is not counted as search
          // time.
          dtWait = DateTime.Now;
          DialogResult oDR = MsgBoxA.MBox(oOwnerForm,
              sText, MsgBoxA.MBBtns.YesNoCancel);
          oFindParam.tsWait += DateTime.Now -dtWait.Value;  dtWait = null;
          if (oDR == DialogResult.Yes)
          { bShowError = false; }
          else if (oDR != DialogResult.No)
          { bCancel = true; }
        }else if (Param.oRun.eAtError == Param.AtError.Cancel)
        { bCancel = true; }
      }
    }

    /// <summary>
    /// Holds the start of an open message box, and is null when none is open.
    /// </summary>
    internal static DateTime? dtWait;

    /// <summary>
    /// Stops the search once the visible list reaches Param.iMaxCount rows. It returns true after
    /// setting bCancel and telling the user.
    /// </summary>
    internal static bool bCountOver()
    {
      // The row count is read through Invoke on the list's own thread.
      if ((int)lvList.Invoke(new Func<int>(() => lvList.Items.Count)) >= Param.iMaxCount)
      { // 最大表示行数超過 (iMaxCount 行)
        bCancel = true;
        dtWait = DateTime.Now;
        MsgBoxA.MBox(oOwnerForm, "表示行数が制限値 "+ Param.iMaxCount.ToString("#,0")
            + " に達しました。\n" + "以降の検索をキャンセルします。\n\n"
            + "システムが許容する場合は ini ファイルの\n" + "MaxCount の値を増加できます。");
        oFindParam.tsWait += DateTime.Now -dtWait.Value;  dtWait = null;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Characters to cut from paths so they are relative to the subfolder being scanned; zero with
    /// absolute paths.
    /// </summary>
    private static int     iRelPathUpdate = 0;        // 更新状況検索用
    /// <summary>
    /// Written by the workers and read by the status callbacks, always under mStatus.
    /// </summary>
    private static string  sCurrentDir = null;        // 更新状況検索表示用
    /// <summary>
    /// Row currently being filled by bFindUpdate(string), set by the entry point before each
    /// subfolder.
    /// </summary>
    private static UpdateInfo oUpdateInfo = null;     // 更新状況検索用

    /// <summary>
    /// Parameters of the latest search of each kind, read by that kind's worker and status
    /// callback.
    /// </summary>
    internal static FindParam oFileParam = null;
    internal static FindParam oDirParam = null;
    internal static FindParam oUpdateParam = null;
    
    /// <summary>
    /// Three parallel attribute name tables (English, Japanese, letters), indexed by bit position 0
    /// to 16. Names starting with "_" are shown only when FindFile.bDevEnv is set.
    /// </summary>
    private static readonly string[][] saAttributes = new string[][] {
      new string[] { "Read only", "Hidden", "System", "_Bit3", "Directory", "Archive", "_Device", "_Normal", "Temporary", "Sparse file", "Reparse point", "Compressed", "Offline", "Not content indexed", "Encrypted", "Bit15", "_Virtual" },
      new string[] { "読専用", "隠し", "システム", "_Bit3", "ディレクトリ", "保存", "_Device", "_通常", "一時", "疎ファイル", "再解析ポイント", "圧縮", "オフライン", "索引付けない", "暗号化", "_Bit15", "_Bit16" },
      new string[] { "R", "H", "S", "_Bit3", "D", "A", "_Bit6", "_Normal", "T", "P", "L", "C", "O", "I", "E", "_Bit15", "_Virtual" }
    };

    /// <summary>
    /// The folder list holds only folders, so the directory bit is removed before formatting.
    /// </summary>
    internal static string sAttributesWoDir ( FileAttributes oAttributes )
    { // ディレクトリ表示なしで属性表示文字列の作成。
      return sAttributes(oAttributes & ~FileAttributes.Directory);
    } // なるべく sAttributes() だけで対応したかったが、表示の数がフォルダ検索と異なるので実装できない。

    internal static string sAttributes ( FileAttributes oAttributes )
    { // 属性の表示文字列を作成
      // Blank for no bits or Normal alone; Normal combined with other bits is still formatted.
      if (oAttributes == (FileAttributes) 0 || oAttributes == FileAttributes.Normal)
      { return "";  // 一般ファイルならブランク
      }
      // The table is chosen by the attribute display combo box.
      string[] sa = saAttributes[oUfFindFile.cmAttribute.SelectedIndex];
      int iAttr = (int)oAttributes;
      // Bit ii is tested with iBit = 1 << ii. For example, ReadOnly|Archive (0x21) with the letter
      // table gives "R" and "A", joined by Param.sAttribSep.
      int iBit = 1;
      List<string> lsAttr = new List<string>(); //result
      for (int ii = 0;  ii < sa.Length;  ++ ii)
      { if ((iAttr & iBit) != 0)
        { string s = sa[ii];
          if ((s[0] == '_' && FindFile.bDevEnv) || s[0] != '_')
          { lsAttr.Add(s); }
        }
        iBit += iBit;
      }
      return string.Join(Param.sAttribSep, lsAttr.ToArray() );
    }

    /// <summary>
    /// Date format for file and folder rows, built by SetDateFmt; empty until the first build.
    /// </summary>
    internal static string sDateFmt = "";

    /// <summary>
    /// Builds sDateFmt from the chosen entry of Param.saDateFmt and applies it, without fractional
    /// seconds, to the four date pickers. It does nothing without the form.
    /// </summary>
    internal static void SetDateFmt()
    { // 検索結果を作成する関数で使っている日付書式の文字列作成。
      if (oUfFindFile == null)
      { return; }
      sDateFmt = Param.saDateFmt[oUfFindFile.cmDateFmt.SelectedIndex];
      // 曜日指定が入っていれば、挿入する。
      int ii = sDateFmt.IndexOf("dd");
      // A weekday is inserted after the first "dd" when requested. For example, "yyyy/MM/dd HH:mm"
      // becomes "yyyy/MM/dd ddd HH:mm". A format starting with "dd" gets no weekday.
      if (ii > 0 && oUfFindFile.cxDayWeek.Checked)
      { sDateFmt = sDateFmt.Substring(0, ii+2) +" ddd" + sDateFmt.Substring(ii+2); }
      string sFmt = DtpFormat(sDateFmt);
      oUfFindFile.dtpFileBefore.CustomFormat = sFmt;
      oUfFindFile.dtpFileAfter.CustomFormat = sFmt;
      oUfFindFile.dtpDirBefore.CustomFormat = sFmt;
      oUfFindFile.dtpDirAfter.CustomFormat = sFmt;
      UfFileDate.FormatChangedS();
    }

    /// <summary>
    /// Cuts the format at the first ".f". For example, "yyyy/MM/dd HH:mm:ss.fff" becomes
    /// "yyyy/MM/dd HH:mm:ss", and a format without ".f" is returned unchanged.
    /// </summary>
    internal static string DtpFormat(string fmt)
    { //書式からミリ秒以下を除く。
      int ii = fmt.IndexOf(".f");  if (ii != -1)  ///i=4:".fff"
      { fmt = fmt.Substring(0, ii);  }
      return fmt;
    }
  } // class
} // namespace
