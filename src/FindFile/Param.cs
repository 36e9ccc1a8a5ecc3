/*
 * Holds the program's settings as static fields, fills them with defaults, and moves them between
 * these fields, a UTF-8 ini file of key=value1,value2 entries, and the command line. SetDefault
 * must run first, since it builds the objects and lists that the readers and bWriteIniFile fill
 * in. bReadArgument applies start-up options, and bReadIniFile overlays saved values key by key.
 * bReadIniFile keeps every line it read in saIniLines, and bWriteIniFile rewrites only the keys it
 * knows, so entries for other keys survive a save. When the search form exists, bWriteIniFile
 * first copies its controls' state into these fields and then writes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace NsFindFile {
  internal static class Param {
    // --------------------------------------------------
    // ini ファイル
    internal static string sIni, sIniFile, sPathIni;
    /// <summary>
    /// Set only after the file was actually read. A missing file leaves it false, yet bReadIniFile
    /// still returns success.
    /// </summary>
    internal static bool bIniRead;
    /// <summary>
    /// Every line of the last file read or written, unknown keys included. It is null until then,
    /// and in that case bWriteIniFile starts from an empty list.
    /// </summary>
    private static string[] saIniLines;

    // --------------------------------------------------
    // 起動モード
    internal enum EMode { NearFile, Latest, FileDate }
    /// <summary>
    /// Set to Latest by -l and to FileDate by -fd in bReadArgument; otherwise it stays NearFile.
    /// </summary>
    internal static EMode eMode;
    internal enum Latest { IdNone, FileName, DateLastWrite, DateCreate }
    internal static Latest eLatest;
    internal static string[] saFiles;                 // -fd の対象

    // 検索画面の起動時の値（起動時引数、保存しない）
    internal static int iFindPage;
    internal static string sObjName, sObjDir, sExclude;
    internal enum AtError { Dialog, Cancel, Skip }    // エラー時：表示する、中止する、黙ってスキップ
    internal class Run {
      internal bool bRun, bCopyTopLine, bExitEnd;
      internal string sExportTo;
      internal AtError eAtError = AtError.Dialog;
    }
    /// <summary>
    /// Filled by the -run, -copy, -exit, -export and -error options; eAtError starts as Dialog.
    /// </summary>
    internal static Run oRun;

    // 最新を開く（-l）
    internal static bool bSubDir, bLatestLocFix;
    internal static string sProg, sOpenArg;
    internal static int iDispTime, iWaitIdleMax;
    /// <summary>
    /// An X of int.MaxValue marks a centred window, both as the default and after -pos:center.
    /// </summary>
    internal static Point oLatestLoc;

    // --------------------------------------------------
    // ini に保存する値
    internal class LvInfo {
      /// <summary>
      /// Indexed by column number, these hold each column's display position and width as
      /// bWriteIniFile takes them from a ListView.
      /// </summary>
      internal int[] ColIndex, ColWidth;
      /// <summary>
      /// -1 means no sort column.
      /// </summary>
      internal int SortCol = -1;
      internal bool Ascending = true;
    }
    /// <summary>
    /// SetDefault does not create these. bReadIniFile reads ColIndex.Length from each one, so their
    /// arrays must already be sized to the list's column count before it runs.
    /// </summary>
    internal static LvInfo LvFile, LvDir, LvUpdate, LvError;
    internal static Rectangle oFormRect;

    internal enum StatusLoc { Top, Bottom, Fixed, WinDef }   // cmStatus の順
    internal enum EAttributes { English, Japanese, Short }   // cmAttribute の順
    /// <summary>
    /// State of the settings page, saved under the Setgs key in this field order.
    /// </summary>
    internal class Setgs {
      internal bool bAbsPath, bDelimLf, bExportParam = true, bRestoreLoc = true, bCaseSensitive, bErrorDialog = true,
          bListPossible = true, bAddMatch = true, bChangeAttr, bDayWeek;
      internal StatusLoc eStsLoc;
      /// <summary>
      /// Index into saDateFmt. bReadIniFile accepts only 0 to 8, matching the nine default formats.
      /// </summary>
      internal int iDateFmt = 5;
      internal decimal dListRate = 1000;
      internal EAttributes eAttributes = EAttributes.Japanese;
      /// <summary>
      /// Index into UfFindFile.csExcept, range-checked when read.
      /// </summary>
      internal int iExcept;
    }
    internal static Setgs oSetgs;

    internal class FndDt {
      internal bool bWrite, bCreate, bBefore, bAfter;
      /// <summary>
      /// The date picker's MinimumDateTime stands for a date that is not set.
      /// </summary>
      internal DateTime dtBefore = DateTimePicker.MinimumDateTime, dtAfter = DateTimePicker.MinimumDateTime;
    }
    internal static FndDt oFndFileDt, oFndDirDt;

    internal static bool bFileSize, bDirItems;
    internal static ESizeUnit FileSizeUnit;
    internal static decimal FileSizeLe, FileSizeGe, DirItemsLe, DirItemsGe;   // 符号はチェックボックスの状態
    internal static int DirItemsKind;                                         // 0 ファイル、1 フォルダ、2 両方
    internal static EFindAttr FileAttr, DirAttr;
    internal static FileAttributes FileAttrSet, FileAttrUnset, DirAttrSet, DirAttrUnset;

    internal static EExecute eExecute;
    internal static bool bHistExe;
    internal static CExecute oExeA, oExeB, oExeC;

    internal static List<FindHistory> loHistFile, loHistDir, loHistUpdt;     // 新しい順
    internal static int iHistory, iMaxCount;
    /// <summary>
    /// The nine formats selected by Setgs.iDateFmt. The DateFmt key replaces the whole array, and
    /// it must split into nine fields.
    /// </summary>
    internal static string[] saDateFmt;
    internal static string sAttribSep;
    internal static int iStatusRate;
    internal static bool bStatusWidth;
    internal static Point oStsLoc;
    internal static int iNudNormal, iNudRange, iNudError;                    // RGB、0 は既定値
    internal static bool bTtRegex, bTtListUpdate;
    internal static int iTtRegex, iTtListUpdate;

    /// <summary>
    /// Resets every field to its start value and creates fresh objects for the settings, date
    /// conditions, execute entries and history lists, dropping anything read earlier. The ListView
    /// layouts LvFile to LvError are left as they are.
    /// </summary>
    internal static void SetDefault() {
      sIni = CMy.Name;
      sIniFile = sIni + ".ini";
      sPathIni = Path.Combine(FindFile.sAppData, sIniFile);
      bIniRead = false;
      saIniLines = null;
      eMode = EMode.NearFile;
      eLatest = Latest.IdNone;
      saFiles = null;
      iFindPage = 0;
      sObjName = ""; sObjDir = ""; sExclude = "";
      oRun = new Run();
      bSubDir = false; bLatestLocFix = false;
      sProg = ""; sOpenArg = "";
      iDispTime = 3000; iWaitIdleMax = 10000;
      oLatestLoc = new Point(int.MaxValue, 0);
      oFormRect = Rectangle.Empty;
      oSetgs = new Setgs();
      oFndFileDt = new FndDt(); oFndDirDt = new FndDt();
      bFileSize = false; bDirItems = false;
      FileSizeUnit = ESizeUnit.KB;
      FileSizeLe = -1; FileSizeGe = -1; DirItemsLe = -1; DirItemsGe = -1;
      DirItemsKind = 0;
      FileAttr = EFindAttr.Off; DirAttr = EFindAttr.Off;
      FileAttrSet = 0; FileAttrUnset = 0; DirAttrSet = 0; DirAttrUnset = 0;
      eExecute = EExecute.Open;
      bHistExe = false;
      // Each execute entry is bound to its EExecute value here; the ini file only overrides Menu,
      // Button and Command.
      oExeA = new CExecute { Exe = EExecute.ExeA, Button = "実行A", Menu = "実行A(&A)" };
      oExeB = new CExecute { Exe = EExecute.ExeB, Button = "実行B", Menu = "実行B(&B)" };
      oExeC = new CExecute { Exe = EExecute.ExeC, Button = "実行C", Menu = "実行C(&C)" };
      loHistFile = new List<FindHistory>(); loHistDir = new List<FindHistory>(); loHistUpdt = new List<FindHistory>();
      iHistory = 20;
      iMaxCount = 100000;
      saDateFmt = new string[] { "yyyy", "yyyy/MM", "yyyy/MM/dd", "yyyy/MM/dd HH", "yyyy/MM/dd HH:mm",
          "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm:ss.f", "yyyy/MM/dd HH:mm:ss.ff", "yyyy/MM/dd HH:mm:ss.fff" };
      sAttribSep = " ";
      iStatusRate = 0;
      bStatusWidth = false;
      oStsLoc = Point.Empty;
      iNudNormal = 0; iNudRange = 0; iNudError = 0;
      bTtRegex = true; iTtRegex = 30000;
      bTtListUpdate = true; iTtListUpdate = 10000;
    }

    // --------------------------------------------------
    // ini ファイル：キー=値1,値2,... （UTF-8、知らない行はそのまま残す）

    // 履歴の文字列は , を含みうるのでエスケープする。
    private static string Esc(string s) => (s ?? "").Replace("%", "%25").Replace(",", "%2C");
    /// <summary>
    /// Undoes Esc in the reverse order, commas first and then %25, so "%252C" comes back as "%2C".
    /// </summary>
    private static string UnEsc(string s) => s.Replace("%2C", ",").Replace("%25", "%");

    /// <summary>
    /// Overlays saved values on the current fields, key by key; a missing key leaves its field
    /// untouched, and a missing file returns true with nothing read. It returns false with a
    /// message on a read failure, a wrong field count, or the first field that fails to parse.
    /// Fields parsed before that failure keep their new values, because each TryParse writes
    /// straight into its target field.
    /// </summary>
    internal static bool bReadIniFile(out string error) {
      error = null;
      bIniRead = false;
      if (!File.Exists(sPathIni)) return true;
      try {
        saIniLines = File.ReadAllLines(sPathIni, Encoding.UTF8);
      } catch (Exception ex) {
        error = $"iniファイルを読めません。\r\n{ex.Message}";
        return false;
      }
      bIniRead = true;

      // sa holds the fields of the last key found and index the field last parsed; the Er label
      // reports both.
      string[] sa = null;
      string key, entry;
      int index = -1;

      //-------------------- 画面
      key = "Form";
      // ReadKey returns the whole entry, or null if the key is absent. It sets error only for a
      // found entry with too few fields, so the null check comes first.
      entry = ReadKey(key, 4, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = -1;
        // Each ++index moves to the next field, so the order of the conditions must match the
        // order of the fields in the entry.
        if (!int.TryParse(sa[++index], out int x) ||
            !int.TryParse(sa[++index], out int y) ||
            !int.TryParse(sa[++index], out int w) ||
            !int.TryParse(sa[++index], out int h)
          ) goto Er;
        oFormRect = new Rectangle(x, y, w, h);
      }
      // Each list layout is stored as sort column, ascending flag, then a display-index and width
      // pair per column. That gives 2 + 2n fields, for example 10 for four columns.
      foreach (var (k, lv) in new[] { ("LvFile", LvFile), ("LvDir", LvDir), ("LvUpdate", LvUpdate), ("LvError", LvError) }) {
        key = k;
        int n = lv.ColIndex.Length;
        entry = ReadKey(key, 2 + n * 2, out error, ref sa);
        if (entry == null) continue;
        if (error != null) return false;
        index = -1;
        if (!int.TryParse(sa[++index], out lv.SortCol) ||
            !bool.TryParse(sa[++index], out lv.Ascending)
          ) goto Er;
        for (int i = 0; i < n; i++) {
          if (!int.TryParse(sa[++index], out lv.ColIndex[i]) ||
              !int.TryParse(sa[++index], out lv.ColWidth[i])
            ) goto Er;
        }
      }

      //-------------------- 設定
      key = "Setgs";
      // Fifteen fields, in the order bWriteIniFile writes them. dListRate is parsed with the
      // invariant culture to match how it is written.
      entry = ReadKey(key, 15, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        var s = oSetgs; index = -1;
        if (!bool.TryParse(sa[++index], out s.bAbsPath) ||
            !bool.TryParse(sa[++index], out s.bDelimLf) ||
            !bool.TryParse(sa[++index], out s.bExportParam) ||
            !bool.TryParse(sa[++index], out s.bRestoreLoc) ||
            !bool.TryParse(sa[++index], out s.bCaseSensitive) ||
            !bool.TryParse(sa[++index], out s.bErrorDialog) ||
            !bool.TryParse(sa[++index], out s.bListPossible) ||
            !bool.TryParse(sa[++index], out s.bAddMatch) ||
            !bool.TryParse(sa[++index], out s.bChangeAttr) ||
            !bool.TryParse(sa[++index], out s.bDayWeek) ||
            !Enum.TryParse(sa[++index], out s.eStsLoc) ||
            !int.TryParse(sa[++index], out s.iDateFmt) || s.iDateFmt < 0 || s.iDateFmt > 8 ||
            !decimal.TryParse(sa[++index], NumberStyles.Number, CultureInfo.InvariantCulture, out s.dListRate) ||
            !Enum.TryParse(sa[++index], out s.eAttributes) ||
            !int.TryParse(sa[++index], out s.iExcept) || s.iExcept < 0 || s.iExcept >= UfFindFile.csExcept.Length
          ) goto Er;
      }

      //-------------------- 日時の条件
      foreach (var (k, dt) in new[] { ("FileDate", oFndFileDt), ("DirDate", oFndDirDt) }) {
        key = k;
        entry = ReadKey(key, 6, out error, ref sa);
        if (entry == null) continue;
        if (error != null) return false;
        index = -1;
        // Both dates are stored as the hex of DateTime.ToBinary. HexNumber parsing into a long
        // restores the same signed value, including the negative values of local-kind times, and
        // FromBinary turns it back into the date.
        if (!bool.TryParse(sa[++index], out dt.bWrite) ||
            !bool.TryParse(sa[++index], out dt.bCreate) ||
            !bool.TryParse(sa[++index], out dt.bBefore) ||
            !long.TryParse(sa[++index], NumberStyles.HexNumber, null, out long b) ||
            !bool.TryParse(sa[++index], out dt.bAfter) ||
            !long.TryParse(sa[++index], NumberStyles.HexNumber, null, out long a)
          ) goto Er;
        dt.dtBefore = DateTime.FromBinary(b);
        dt.dtAfter = DateTime.FromBinary(a);
      }

      //-------------------- サイズ・項目数・属性の条件
      key = "FileCond";
      // The attribute sets are written as integers, and Enum.TryParse accepts that numeric text as
      // well as names.
      entry = ReadKey(key, 7, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = -1;
        if (!bool.TryParse(sa[++index], out bFileSize) ||
            !Enum.TryParse(sa[++index], out FileSizeUnit) ||
            !decimal.TryParse(sa[++index], NumberStyles.Number, CultureInfo.InvariantCulture, out FileSizeLe) ||
            !decimal.TryParse(sa[++index], NumberStyles.Number, CultureInfo.InvariantCulture, out FileSizeGe) ||
            !Enum.TryParse(sa[++index], out FileAttr) ||
            !Enum.TryParse(sa[++index], out FileAttrSet) ||
            !Enum.TryParse(sa[++index], out FileAttrUnset)
          ) goto Er;
      }
      key = "DirCond";
      entry = ReadKey(key, 7, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = -1;
        if (!bool.TryParse(sa[++index], out bDirItems) ||
            !int.TryParse(sa[++index], out DirItemsKind) ||
            !decimal.TryParse(sa[++index], NumberStyles.Number, CultureInfo.InvariantCulture, out DirItemsLe) ||
            !decimal.TryParse(sa[++index], NumberStyles.Number, CultureInfo.InvariantCulture, out DirItemsGe) ||
            !Enum.TryParse(sa[++index], out DirAttr) ||
            !Enum.TryParse(sa[++index], out DirAttrSet) ||
            !Enum.TryParse(sa[++index], out DirAttrUnset)
          ) goto Er;
      }

      //-------------------- 実行キー
      key = "Execute";
      entry = ReadKey(key, 2, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = -1;
        if (!Enum.TryParse(sa[++index], out eExecute) ||
            !bool.TryParse(sa[++index], out bHistExe)
          ) goto Er;
      }
      foreach (var (k, exe) in new[] { ("ExeA", oExeA), ("ExeB", oExeB), ("ExeC", oExeC) }) {
        key = k;
        entry = ReadKey(key, 3, out error, ref sa);
        if (entry == null) continue;
        if (error != null) return false;
        // Fields are taken as plain text. An empty button label or command becomes null, while an
        // empty menu label stays empty. Because ReadKey splits into at most three parts, any
        // further commas stay inside the command.
        exe.Menu = sa[0];
        exe.Button = sa[1] == "" ? null : sa[1];
        exe.Command = sa[2] == "" ? null : sa[2];
      }

      //-------------------- その他
      key = "MaxCount";
      entry = ReadKey(key, 1, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = 0;
        // Only a positive count is accepted; index 0 names the single field in an error message.
        if (!int.TryParse(sa[index], out iMaxCount) || iMaxCount <= 0) goto Er;
      }
      key = "History";
      entry = ReadKey(key, 1, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = 0;
        if (!int.TryParse(sa[index], out iHistory) || iHistory <= 0) goto Er;
      }
      key = "DateFmt";
      entry = ReadKey(key, 9, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        // The split array itself becomes the format list, replacing the defaults.
        saDateFmt = sa;
      }
      key = "AttribSep";
      entry = ReadKey(key, 1, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        // Splitting with a count of one never splits, so the separator may itself contain commas.
        sAttribSep = sa[0];
      }
      key = "Status";
      entry = ReadKey(key, 4, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = -1;
        if (!int.TryParse(sa[++index], out iStatusRate) ||
            !bool.TryParse(sa[++index], out bStatusWidth) ||
            !int.TryParse(sa[++index], out int x) ||
            !int.TryParse(sa[++index], out int y)
          ) goto Er;
        oStsLoc = new Point(x, y);
      }
      key = "NudColor";
      entry = ReadKey(key, 3, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = -1;
        // The three colours are parsed as hex, matching the :X format bWriteIniFile uses.
        if (!int.TryParse(sa[++index], NumberStyles.HexNumber, null, out iNudNormal) ||
            !int.TryParse(sa[++index], NumberStyles.HexNumber, null, out iNudRange) ||
            !int.TryParse(sa[++index], NumberStyles.HexNumber, null, out iNudError)
          ) goto Er;
      }
      key = "ToolTip";
      entry = ReadKey(key, 4, out error, ref sa);
      if (entry != null) {
        if (error != null) return false;
        index = -1;
        if (!bool.TryParse(sa[++index], out bTtRegex) ||
            !int.TryParse(sa[++index], out iTtRegex) ||
            !bool.TryParse(sa[++index], out bTtListUpdate) ||
            !int.TryParse(sa[++index], out iTtListUpdate)
          ) goto Er;
      }

      //-------------------- 履歴
      foreach (var (k, lo) in new[] { ("HistFile", loHistFile), ("HistDir", loHistDir), ("HistUpdt", loHistUpdt) }) {
        // Each list is cleared, then refilled from HistFile0, HistFile1 and so on until the first
        // missing number, so a gap in the numbering ends the list.
        lo.Clear();
        for (int i = 0; ; i++) {
          key = k + i;
          // Nineteen fields: dates and flags first, then the four escaped text values (directory,
          // exclusion, except, name) at indexes 15 to 18.
          entry = ReadKey(key, 19, out error, ref sa);
          if (entry == null) break;
          if (error != null) return false;
          index = -1;
          if (!long.TryParse(sa[++index], NumberStyles.HexNumber, null, out long d) ||
              !bool.TryParse(sa[++index], out bool bSub) ||
              !bool.TryParse(sa[++index], out bool bModify) ||
              !bool.TryParse(sa[++index], out bool bCreate) ||
              !bool.TryParse(sa[++index], out bool bBefore) ||
              !long.TryParse(sa[++index], NumberStyles.HexNumber, null, out long b) ||
              !bool.TryParse(sa[++index], out bool bAfter) ||
              !long.TryParse(sa[++index], NumberStyles.HexNumber, null, out long a) ||
              !int.TryParse(sa[++index], out int iUnit) ||
              !long.TryParse(sa[++index], out long nLe) ||
              !long.TryParse(sa[++index], out long nGe) ||
              !Enum.TryParse(sa[++index], out EFindAttr eAttr) ||
              !Enum.TryParse(sa[++index], out FileAttributes eSet) ||
              !Enum.TryParse(sa[++index], out FileAttributes eUnset) ||
              !Enum.TryParse(sa[++index], out EExecute eExe)
            ) goto Er;
          // The constructor takes the texts in a different order than they are stored, so they are
          // picked by fixed index: name 18, except 17, directory 15, exclusion 16.
          lo.Add(new FindHistory(DateTime.FromBinary(d), UnEsc(sa[18]), UnEsc(sa[17]), UnEsc(sa[15]), bSub, UnEsc(sa[16]),
              bModify, bCreate, bBefore, DateTime.FromBinary(b), bAfter, DateTime.FromBinary(a),
              iUnit, nLe, nGe, eAttr, eSet, eUnset, eExe));
        }
      }
      error = null;
      return true;
    // Reached by goto from any failed parse or range check. sa[index] is the field that failed,
    // and the whole entry is appended to the message.
    Er:
      error = @"ini ファイルに記入されている値が不正です。" + "\r\n" +
          $"キー { key }、インデックス { index } 値 { sa[index] }" + "\r\n\r\n" + entry;
      return false;

      //--------------------
      string ReadKey(string key1, int count, out string er1, ref string[] sa1) {
        er1 = null;
        string prefix = $@"{key1}=";
        string line = Array.Find(saIniLines, tx => tx.StartsWith(prefix));
        if (line != null) {
          sa1 = line.Substring(prefix.Length).Split(new char[] { ',' }, count);
          if (sa1.Length != count)
            er1 = @"ini ファイルの内容が不正です。項目数が期待数と異なります。" + "\r\n" +
                $@"キー { key1 }、項目数 { sa1.Length }、期待数 { count }";
        }
        return line;
      }
    }

    /// <summary>
    /// Starts from the lines last read or written, replaces or appends one entry per known key,
    /// writes the file, and keeps the result as saIniLines. When the search form exists, its
    /// bounds, list layouts, history combos and settings controls are copied into the fields first.
    /// Returns false with a message if the folder cannot be created or the file cannot be written.
    /// </summary>
    internal static bool bWriteIniFile(out string error) {
      error = null;
      var ls = saIniLines == null ? new List<string>() : new List<string>(saIniLines);

      //-------------------- 指定キーの行を探してセット
      void Update(string key, string data) {
        string prefix = $@"{key}=";
        var index = ls.FindIndex(tx => tx.StartsWith(prefix));
        var line = prefix + data;
        if (index == -1) {    // 見つからない
          ls.Add(line);
          return;
        }
        ls[index] = line;
      }

      //-------------------- 画面の現在値を取り込む
      UfFindFile uf = FindFile.oUfFindFile;
      if (uf != null) {
        // When the window is maximised or minimised, RestoreBounds gives the normal-window
        // rectangle, so that is what gets saved.
        oFormRect = uf.WindowState == FormWindowState.Normal ? uf.Bounds : uf.RestoreBounds;
        // Copies each column's DisplayIndex and Width in column order, together with the sort
        // state passed in.
        LvInfo Lv(ListView lv, int col, bool asc) {
          var o = new LvInfo { ColIndex = new int[lv.Columns.Count], ColWidth = new int[lv.Columns.Count], SortCol = col, Ascending = asc };
          for (int i = 0; i < lv.Columns.Count; i++) {
            o.ColIndex[i] = lv.Columns[i].DisplayIndex;
            o.ColWidth[i] = lv.Columns[i].Width;
          }
          return o;
        }
        LvFile = Lv(uf.lvFile, uf.oFileSorter.Column, uf.oFileSorter.Ascending);
        LvDir = Lv(uf.lvDir, uf.oDirSorter.Column, uf.oDirSorter.Ascending);
        LvUpdate = Lv(uf.lvUpdate, uf.oUpdateSorter.Column, uf.oUpdateSorter.Ascending);
        // The error list's previous sort column and direction are passed back unchanged.
        LvError = Lv(uf.lvError, LvError.SortCol, LvError.Ascending);
        List<FindHistory> Hist(ComboBox cm) {
          var lo = new List<FindHistory>();
          foreach (object o in cm.Items) lo.Add((FindHistory)o);
          return lo;
        }
        loHistFile = Hist(uf.cmFileName);
        loHistDir = Hist(uf.cmDirName);
        loHistUpdt = Hist(uf.cmUpdateName);
        var s = oSetgs;
        s.bAbsPath = uf.cxAbsPath.Checked;
        s.bDelimLf = uf.cxDelimLf.Checked;
        s.bExportParam = uf.cxExportParam.Checked;
        s.bRestoreLoc = uf.cxRestoreLoc.Checked;
        s.bCaseSensitive = uf.cxCase.Checked;
        s.bErrorDialog = uf.cxErrorDialog.Checked;
        s.bListPossible = uf.CxListPossible.Checked;
        s.bAddMatch = uf.cxAddMatch.Checked;
        s.bChangeAttr = uf.cxChangeAttr.Checked;
        s.bDayWeek = uf.cxDayWeek.Checked;
        // The combo index is cast straight to the enum, so the combo's item order must match the
        // enum order.
        s.eStsLoc = (StatusLoc)uf.cmStatus.SelectedIndex;
        s.iDateFmt = uf.cmDateFmt.SelectedIndex;
        s.dListRate = uf.nudListUpdate.Value;
        s.eAttributes = (EAttributes)uf.cmAttribute.SelectedIndex;
        s.iExcept = uf.cmExcept.SelectedIndex;
        // These are called before the FileDate and DirDate entries are built below, so whatever
        // they store in the date conditions gets saved.
        uf.ReadFindFileDate();
        uf.ReadFindDirDate();
      }

      //-------------------- 現時刻情報
      string nows = DateTime.Now.ToString(@"yyyy/MM/dd HH:mm:ss zzz");
      bool iniExists = File.Exists(sPathIni);
      // Written only when no file exists yet, so it keeps the first creation time.
      if (!iniExists) Update("Create", $@"{nows},{CMy.Name} {CMy.Version}");
      var osVer = Environment.OSVersion.Version;
      Update("Version",
          $@"{CMy.Name} {CMy.Version}," +
          $@"Windows {osVer.Major}.{osVer.Minor} {osVer.Build} {osVer.MajorRevision}," +
          $@".NET CLR {Environment.Version}"
      );
      Update("Update", nows);

      Update("Form", $@"{oFormRect.X},{oFormRect.Y},{oFormRect.Width},{oFormRect.Height}");
      foreach (var (k, lv) in new[] { ("LvFile", LvFile), ("LvDir", LvDir), ("LvUpdate", LvUpdate), ("LvError", LvError) }) {
        var sb = new StringBuilder($@"{lv.SortCol},{lv.Ascending}");
        for (int i = 0; i < lv.ColIndex.Length; i++) sb.Append($@",{lv.ColIndex[i]},{lv.ColWidth[i]}");
        Update(k, sb.ToString());
      }
      var g = oSetgs;
      // Values are joined in the order bReadIniFile parses them. The invariant part writes
      // dListRate with a '.' decimal point whatever the current culture.
      Update("Setgs", $@"{g.bAbsPath},{g.bDelimLf},{g.bExportParam},{g.bRestoreLoc},{g.bCaseSensitive},{g.bErrorDialog}," +
          FormattableString.Invariant($@"{g.bListPossible},{g.bAddMatch},{g.bChangeAttr},{g.bDayWeek},{g.eStsLoc},{g.iDateFmt},{g.dListRate},{g.eAttributes},{g.iExcept}"));
      foreach (var (k, dt) in new[] { ("FileDate", oFndFileDt), ("DirDate", oFndDirDt) }) {
        Update(k, $@"{dt.bWrite},{dt.bCreate},{dt.bBefore},{dt.dtBefore.ToBinary():X},{dt.bAfter},{dt.dtAfter.ToBinary():X}");
      }
      // Attribute sets are cast to int so they are written as numbers.
      Update("FileCond", FormattableString.Invariant($@"{bFileSize},{FileSizeUnit},{FileSizeLe},{FileSizeGe},{FileAttr},{(int)FileAttrSet},{(int)FileAttrUnset}"));
      Update("DirCond", FormattableString.Invariant($@"{bDirItems},{DirItemsKind},{DirItemsLe},{DirItemsGe},{DirAttr},{(int)DirAttrSet},{(int)DirAttrUnset}"));
      Update("Execute", $@"{eExecute},{bHistExe}");
      foreach (var (k, exe) in new[] { ("ExeA", oExeA), ("ExeB", oExeB), ("ExeC", oExeC) }) {
        Update(k, $@"{exe.Menu},{exe.Button},{exe.Command}");
      }
      Update("MaxCount", $@"{iMaxCount}");
      Update("History", $@"{iHistory}");
      Update("DateFmt", string.Join(",", saDateFmt));
      Update("AttribSep", sAttribSep);
      Update("Status", $@"{iStatusRate},{bStatusWidth},{oStsLoc.X},{oStsLoc.Y}");
      Update("NudColor", $@"{iNudNormal:X},{iNudRange:X},{iNudError:X}");
      Update("ToolTip", $@"{bTtRegex},{iTtRegex},{bTtListUpdate},{iTtListUpdate}");
      foreach (var (k, lo) in new[] { ("HistFile", loHistFile), ("HistDir", loHistDir), ("HistUpdt", loHistUpdt) }) {
        // Every entry starting with the list name is removed first, so entries from an earlier,
        // longer list do not survive. If a list shrinks from 5 to 3 entries, HistFile3 and
        // HistFile4 are gone, and the rewritten entries are appended at the end.
        ls.RemoveAll(tx => tx.StartsWith(k));
        for (int i = 0; i < lo.Count; i++) {
          var h = lo[i];
          // Fields follow the order bReadIniFile expects, with the four free-text values escaped
          // and placed last.
          Update(k + i, $@"{h.dtFind.ToBinary():X},{h.bSub},{h.bModify},{h.bCreate},{h.bBefore},{h.dtBefore.ToBinary():X}," +
              $@"{h.bAfter},{h.dtAfter.ToBinary():X},{h.iUnitKind},{h.nSizeLe},{h.nSizeGe},{h.eAttr},{(int)h.eAttrSet},{(int)h.eAttrUnset}," +
              $@"{h.eExecute},{Esc(h.sDir)},{Esc(h.sExcl)},{Esc(h.sExcept)},{Esc(h.sName)}");
        }
      }

      // The folder is created on the first save if it does not exist.
      if (!Directory.Exists(Path.GetDirectoryName(sPathIni))) {
        try { Directory.CreateDirectory(Path.GetDirectoryName(sPathIni)); }
        catch (Exception ex) {
          error = @"iniファイル用フォルダを作成できません。" + "\r\n" + @"このため設定された値は保持できません。" + "\r\n\r\n" + ex.Message;
          return false;
        }
      }
      try {
        File.WriteAllLines(sPathIni, ls.ToArray(), Encoding.UTF8);
      } catch (Exception ex) {
        error = @"iniファイル" + (iniExists ? @"に書き込め" : @"を作成でき") + @"ませんでした。" + "\r\n" + ex.Message;
        return false;
      }
      // Stored so a later save starts from what was just written.
      saIniLines = ls.ToArray();
      return true;
    }

    // --------------------------------------------------
    // 起動時引数（-ini, -r, -h は Main で処理済み）
    internal static bool bReadArgument(out string sError, string[] saArg = null) {
      saArg = saArg ?? Environment.GetCommandLineArgs();    // [0] はプログラム
      var lsFiles = new List<string>();
      string sBad = null, sNoOpt = null;
      for (int iArg = 1; iArg < saArg.Length && sBad == null; iArg++) {
        string sParamArg = saArg[iArg];
        // Splitting only at the first colon keeps paths whole: "-dir:C:\work" gives sParam "-dir"
        // and sArg "C:\work".
        string[] saParamA = sParamArg.Split(new char[] { ':' }, 2);  // ファイル名指定には:が入る。
        string sParam = saParamA[0].ToLower();
        string sArg = saParamA.Length > 1 ? saParamA[1] : null;
        bool bOk = true;
        switch (sParam) {
          case "-ini": case "-i": case "-r": case "-reset":
            break;
          case "-l": case "-latest":
            eMode = EMode.Latest;
            switch (sArg?.ToLower()) {
              // No value means last-write time.
              case null: case "write": eLatest = Latest.DateLastWrite; break;
              case "create": eLatest = Latest.DateCreate; break;
              case "name": eLatest = Latest.FileName; break;
              default: bOk = false; break;
            }
            break;
          case "-fd": case "-filedate":
            eMode = EMode.FileDate;
            // -fd takes no value; its files come from the plain arguments.
            bOk = sArg == null;
            break;
          case "-name": sObjName = sArg ?? ""; break;
          case "-dir": sObjDir = sArg ?? ""; break;
          case "-exclude": sExclude = sArg ?? ""; break;
          case "-sub": bSubDir = true; bOk = sArg == null; break;
          case "-prog": sProg = sArg ?? ""; break;
          case "-arg": sOpenArg = sArg ?? ""; break;
          case "-time": bOk = int.TryParse(sArg, out iDispTime); break;
          case "-idle": bOk = int.TryParse(sArg, out iWaitIdleMax) && iWaitIdleMax >= 0; break;
          case "-pos":
            bLatestLocFix = true;
            string[] saXY = (sArg ?? "").Split(',');
            // "center" restores the int.MaxValue marker. Any other value must be two integers, for
            // example "-pos:100,200".
            if (sArg?.ToLower() == "center") {
              oLatestLoc = new Point(int.MaxValue, 0);
            } else if (saXY.Length == 2 && int.TryParse(saXY[0], out int iX) && int.TryParse(saXY[1], out int iY)) {
              oLatestLoc = new Point(iX, iY);
            } else {
              bOk = false;
            }
            break;
          // The page index must be 0 to 4.
          case "-page": bOk = int.TryParse(sArg, out iFindPage) && iFindPage >= 0 && iFindPage <= 4; break;
          case "-run": oRun.bRun = true; bOk = sArg == null; break;
          case "-copy": oRun.bCopyTopLine = true; bOk = sArg == null; break;
          case "-exit": oRun.bExitEnd = true; bOk = sArg == null; break;
          case "-export": oRun.sExportTo = sArg; bOk = !string.IsNullOrEmpty(sArg); break;
          // The value is matched case-insensitively. Enum.TryParse also accepts any number, so
          // IsDefined rejects values such as "-error:7".
          case "-error": bOk = Enum.TryParse(sArg, true, out oRun.eAtError) && Enum.IsDefined(typeof(AtError), oRun.eAtError); break;
          default:
            if (sParamArg.StartsWith("-")) {
              bOk = false;
            } else {
              try {
                // Only the first plain argument is remembered, to name it in the error message
                // outside FileDate mode.
                sNoOpt = sNoOpt ?? sParamArg;
                // GetFullPath throws on a malformed path, and the catch then marks the argument as
                // bad.
                lsFiles.Add(Path.GetFullPath(sParamArg));
              } catch {
                bOk = false;
              }
            }
            break;
        }
        if (!bOk) sBad = sParamArg;
      }
      if (sBad == null && eMode != EMode.FileDate) sBad = sNoOpt;
      if (sBad != null) {
        sError = string.Format("起動時のオプション指定に誤りがあります。\nオプション: {0}", sBad);
        return false;
      }
      if (eMode == EMode.FileDate) {
        if (lsFiles.Count == 0) {
          sError = "日時を設定するファイルが指定されていません。\nオプション: -fd";
          return false;
        }
        saFiles = lsFiles.ToArray();
      }
      sError = null;
      return true;
    }
  }
}
