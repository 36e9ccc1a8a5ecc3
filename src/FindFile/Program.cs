/*
 * Starts the program: parses the command-line options, finds and reads the ini settings file in
 * the roaming application-data folder, then runs one of three windows chosen by Param.eMode, and
 * disposes them when they close. PrepareDpi runs early in Main so that the static DPI fields read
 * by DpiScl, DpiUnS and SetForDpiScalingIf are filled before any form is created. Static helpers
 * shared with the forms open files, folders and the PDF help, read shortcut targets, restart the
 * process with the same ini, delete the settings files and clamp window positions to a screen
 * area. Main returns a RetCode value as the exit code, and eRetCode and bRestart let other code
 * change what happens at the end.
 */
using Library;
using Microsoft.CSharp.RuntimeBinder;
using NsFindFile.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NsFindFile {
  internal static class FindFile {
    // 対象のファイルがリンクか判定する。
    internal const string csExtLink = ".lnk";
    internal const string csDateFmt = "yyyy/MM/dd HH:mm:ss";
    internal const string csDateFmtF = "yyyy/MM/dd HH:mm:ss.fff";
    internal const string csTimeFmt = "HH:mm:ss";                   // 既定値は HH:mm:ss

    // 標準の DPI
    internal const float cfStdDpi = 96f;

    /// <summary>
    /// True only when a project folder named after the product exists under the user's Documents
    /// folder; it enables extra diagnostic message boxes throughout.
    /// </summary>
    internal static bool bDevEnv;
    /// <summary>
    /// Effective DPI divided by cfStdDpi, set once by PrepareDpi; for example 144 DPI gives 1.5.
    /// DpiScaling is true whenever this is not exactly 1.
    /// </summary>
    internal static float DpiScale;
    internal static bool DpiScaling;
    internal static int DpiRaw;
    /// <summary>
    /// Raw DPI of the primary screen at start-up; PrepareDpi copies it into DpiRaw as well.
    /// </summary>
    internal static int DpiRawStart;
    internal static int DpiEffective;
    /// <summary>
    /// Set by the -r option: reading the ini is skipped and both settings files are deleted before
    /// the window opens.
    /// </summary>
    internal static bool bReset;
    /// <summary>
    /// When true after the window closes, Main launches a new copy of the program through
    /// bDoRestart and replaces eRetCode with the result.
    /// </summary>
    internal static bool bRestart;

    // --------------------------------------------------
    // Main()絡み

    // 起動時引数:
    //    なし：ini の設定どおり起動する
    //    -ini:ファイル名 (-i)：指定の ini で起動
    //    -r (-reset)：設定ファイルをごみ箱へ移動してから起動
    //    -h (/h, /?, -help, /help)：ヘルプを表示
    //    -l (-latest)、-fd (-filedate)
    internal static RetCode eRetCode = RetCode.Success;

    /// <summary>
    /// Numeric values are the process exit codes; Main casts them to int when returning.
    /// </summary>
    internal enum RetCode {
      Success = 0,
      Cancel = 1,
      ArgError = 2,
      IniFileError = 3,
      InitError = 4,
      OtherError = 5,
    }

    internal static UfFindFile oUfFindFile = null;
    internal static ufOpenFile oUfOpenFile = null;

    [STAThread]
    public static int Main(string[] saArg) {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      // 開発環境か使用者環境かを判定する
      bDevEnv = Directory.Exists(Path.Combine(Path.Combine(
          Environment.GetFolderPath(Environment.SpecialFolder.Personal), "VS Projects"), sAppName));
      // The file-date window gets the same flag because it shows its own diagnostics.
      UfFileDate.bDevEnv = bDevEnv;

      MsgBoxA.MBIconTitle = Resources.FindFile02;
      MsgBoxA.MBTitleDefault = CMy.Name;
      MsgBoxA.MBIconDefault = MsgBoxA.MBIcon.Information;

      // デバッグ実行中はUnhandledExceptionは邪魔なので
      if (!Debugger.IsAttached) {
        AppDomain.CurrentDomain.UnhandledException += ProgramUnhandledException;
        // ThrowException keeps Windows Forms from catching exceptions raised on the UI thread, so
        // they also reach ProgramUnhandledException.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
      }

      PrepareDpi();
      Util.OsBuildUbr(out CMy.OsBuild, out CMy.OsUbr);
      AboutC.DevEnv = bDevEnv;
      AboutC.LatestInfoUrl = CMy.LatestInfoUrl;
      // The OS text is the build and the UBR joined by a dot, or null when either value came back
      // negative.
      AboutC.Prepare(null, 60d, (CMy.OsBuild >= 0 && CMy.OsUbr >= 0) ? string.Format("{0}.{1}", CMy.OsBuild, CMy.OsUbr) : null);
      AboutC.OnHelp = () => {
        if (!ShowHelp(EHelp.About, out string sErr)) MsgBoxA.MBox(sErr);
      };

      // 自動追加されない埋め込みリソースの読み込み設定
      AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => {
        string sName = args.Name;
        if (sName.StartsWith("Interop.IWshRuntimeLibrary,")) {
          return Assembly.Load(Resources.Interop_IWshRuntimeLibrary);
        }

        // 読込に失敗した名前は一度だけ記録する。
        if( !lsFailLoad.Exists(na => (na == sName)) ) {
          lsFailLoad.Add(sName);
          if (bDevEnv && !sName.StartsWith("OptaneShellExt.resources,"))
            MsgBoxA.MBox("Error in AssemblyResolve.\r\n" + sName, CMy.Name);
        }
        return null;
      };

      // Defaults are set first; the ini and then the command-line arguments overwrite them.
      Param.SetDefault();

      // 起動時引数の処理
      string sWk = "", sIni = "";
      bool bReadIni = true;
      for (int iArg = 0 ; (iArg < saArg.Length) ; iArg++) {
        string sParamArg = saArg[iArg];
        // Only the first colon splits, so "-ini:Work.ini" gives sParam "-ini" and sArg "Work.ini",
        // and any later colons stay in the argument.
        string[] saParamA = sParamArg.Split(new char[] { ':' }, 2);  // ファイル名指定には:が入る。
        string sParam = saParamA[0].ToLower();
        string sArg = "";
        sWk = string.Format("起動時のオプション指定に誤りがあります。\nオプション: {0}", sParamArg);
        if (saParamA.Length > 1) sArg = saParamA[1];
        switch(sParam) {
          case "-ini": case "-i":
            // A bare "-ini" with nothing after the colon keeps the error message.
            if (sArg.Length != 0) {
              sIni = sArg;
              sWk = "";
            }
            break;
          case "-r": case "-reset":
            bReset = true;
            sWk = "";
            break;
          case "-h": case "/h": case "/?": case "-help": case "/help":
            // Help is shown and the program ends at once, whatever other arguments follow.
            if (ShowHelp(EHelp.Top, out sWk)) return (int)RetCode.Success;
            else return (int)RetCode.OtherError;
          case "-l": case "-latest":
            bReadIni = false;
            sWk = "";
            break;
          case "-filedate": case "-fd":
            if ((Control.ModifierKeys == Keys.Shift) && (saArg.Length == iArg + 2)) {
              sWk = "";
            } else {
              bReadIni = false;
              sWk = "";
            }
            break;
          default:
            sWk = "";
            break;
        }
        if (sWk != "") break;
      }

      if (sWk != "") {
        MsgBoxA.MBox(sWk);
        return (int)RetCode.ArgError;
      }

      if (bReadIni) {
        // Column layouts start with the identity order and width -1 before the ini is read; the
        // column counts here must match the lists they describe.
        InitLvInfo(ref Param.LvFile, 6);
        InitLvInfo(ref Param.LvDir, 7);
        InitLvInfo(ref Param.LvUpdate, 9);
        InitLvInfo(ref Param.LvError, 4);
        if (sIni.Length == 0) {
          Param.sIni = CMy.Name;              // "FindFile"
        } else {
          // Only a bare name is accepted, because the ini is always placed in sAppData.
          if (sIni.IndexOf(Path.DirectorySeparatorChar) >= 0) {
            MsgBoxA.MBox("起動時のオプション \"-ini\" ではフォルダは指定はできません。");
            return (int)RetCode.ArgError;
          }
          // The ".ini" suffix is stripped before the test below, so both "MyDate" and "MyDate.ini"
          // are rejected.
          if (sIni.EndsWith(".ini", StringComparison.CurrentCultureIgnoreCase))
            sIni = sIni.Substring(0, sIni.Length - 4);
          if (sIni.EndsWith("date", StringComparison.CurrentCultureIgnoreCase)) {
            MsgBoxA.MBox("起動時のオプション \"-ini\" では、ini ファイル名の末尾が Date.ini となる値は指定できません。" +
                "\r\n\r\n（ファイル日時設定用と混同する恐れがあるため制限しています）");
            return (int)RetCode.ArgError;
          }
          Param.sIni = sIni;
        }

        // 設定値まわりの読み込み。
        Param.sIniFile = Param.sIni + ".ini";    // "FindFile.ini"
        // For example, with no -ini option this becomes FindFile.ini inside the per-user roaming
        // folder named after the product.
        Param.sPathIni = Path.Combine(sAppData, Param.sIniFile);

        // 実際にiniファイルを読んで設定する。
        if (!bReset && !Param.bReadIniFile(out sWk)) {
          var mbb = MsgBoxA.MBox(sWk +
              "\r\n\r\n終了後してファイルを修正するか、初期化が必要です。終了しますか。" +
              "\r\n\r\n［はい］終了する\r\n［いいえ］初期化する", MsgBoxA.MBBtns.YesNo, MsgBoxA.MBDBtn.Bt1);
          if (mbb != DialogResult.No) return (int)RetCode.IniFileError;
          DeleteIni(true, "初期化に失敗しました。");
          return bDoRestart() ? (int)RetCode.Success : (int)RetCode.OtherError;
        }
        // The user is asked only when another instance with the same ini is found; any answer
        // except Yes exits with Cancel.
        if (bSameIni(out string sProcs)
            && MsgBoxA.MBox("同じ ini ファイルで既に起動中です。継続しますか？\r\n"
            + "ini ファイル：" + Param.sIniFile + "\r\n" + sProcs +
            "\r\n\r\n継続した場合、ini ファイルの内容は、結果的に最後に終了させた方の値になります。" +
            "\r\n\r\n（参考）ini ファイルは、設定や履歴を保存復元するためのものです。", MsgBoxA.MBBtns.YesNo) != DialogResult.Yes) {
          return (int)RetCode.Cancel;
        }
        // NumericUpDownB の背景色（ini に設定がある場合）
        if (Param.iNudNormal != 0 || Param.iNudRange != 0 || Param.iNudError != 0) {
          NumericUpDownB.BgNormal = ColorFromRgb(Param.iNudNormal);
          NumericUpDownB.BgRange = ColorFromRgb(Param.iNudRange);
          NumericUpDownB.BgError = ColorFromRgb(Param.iNudError);
        }
      } // if (bReadIni)

      if (bReset) {
        // null deletes both the file-search and the file-date settings files; command-line
        // arguments are not parsed in this case.
        if (!DeleteIni(null, "リセットに失敗しました。")) return (int)RetCode.OtherError;
      } else {
        if (!Param.bReadArgument(out sWk)) {
          MsgBoxA.MBox(sWk);
          return (int)RetCode.ArgError;
        }
      }

      // A Latest setting other than IdNone needs a target file name; an empty name ends Main with
      // ArgError.
      if (Param.eLatest != Param.Latest.IdNone && Param.sObjName == "") {
        MsgBoxA.MBox("対象のファイルが指定されていません。\n中止します。");
        return (int)RetCode.ArgError;
      }

      // --------------------------------------------------

      bool bErr;
      // Application.Run blocks until the form closes. A form reports a failed constructor through
      // bErr, and Main then returns InitError without showing it.
      if (Param.eMode == Param.EMode.NearFile) {
        oUfFindFile = new UfFindFile(out bErr);
        if (bErr) return (int)RetCode.InitError;
        Application.Run(oUfFindFile);
      } else if (Param.eMode == Param.EMode.Latest) {
        oUfOpenFile = new ufOpenFile(out bErr);
        if (bErr) return (int)RetCode.InitError;
        Application.Run(oUfOpenFile);
      } else if (Param.eMode == Param.EMode.FileDate) {
        // File-date mode shows its dialog directly, using the folder of the first given file as
        // the start folder.
        UfFileDate.ShowDialog(FileDateMode.CmdLine, null, Path.GetDirectoryName(Param.saFiles[0]), Param.saFiles);
      }

      // --------------------------------------------------

      // 後始末
      {
        // Either form may still be null, since only one of them was created.
        oUfFindFile?.Dispose();
        oUfOpenFile?.Dispose();

        UfFileDateTarget.This?.Dispose();

        // The file-date window may still be open when the main form closes, so it is closed before
        // being disposed, and the static reference is cleared.
        if (UfFileDate.This != null) {
          if (UfFileDate.This.Visible) UfFileDate.This.Close();
          UfFileDate.This.Dispose();
          UfFileDate.This = null;
        }
      }

      AboutC.ReleaseResource();
      Library.MsgBoxA.ClearResource();

      if (bRestart) {
        eRetCode = bDoRestart() ? RetCode.Success : RetCode.OtherError;
      }
      return (int)eRetCode;
    }

    internal static string sAppName = Application.ProductName;                                            // = FindFile

    // AppData(Roaming)
    internal static string sAppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);    // = FindFile

    /// <summary>
    /// Names of assemblies that failed to resolve, so each is reported only once.
    /// </summary>
    private static List<string> lsFailLoad = new List<string>();

    // WSH(Windows Script Host Object Model)で.lnkのターゲットを得る。
    internal class GetShortcutTarget {
      internal IWshRuntimeLibrary.IWshShell_Class oWsh;     // IWshShellインスタンス構築時、正常はnull以外。異常は例外。

      internal GetShortcutTarget() {
        Type oIwshShellClass =
            Type.GetTypeFromCLSID(new Guid("F935DC22-1CF0-11D0-ADB9-00C04FD58A0B"));
        // The type is looked up from its registered CLSID; if the class is not registered, the
        // constructor throws instead of leaving oWsh null.
        oWsh = (IWshRuntimeLibrary.IWshShell_Class)Activator.CreateInstance(oIwshShellClass);
      }
      internal void ReleaseResource() {
        Marshal.FinalReleaseComObject(oWsh);
      }

      /// <summary>
      /// Checks the extension, case-insensitively, and that the file exists before calling COM.
      /// sTarget is left unchanged on failure. The shortcut object is released at once because only
      /// TargetPath is needed.
      /// </summary>
      internal bool bGetShortcutTarget(string sShortcut, ref string sTarget, out string sError) {
        if (Path.GetExtension(sShortcut).ToLower() != csExtLink) {
          sError = "指定されたファイルは、ショートカットではありません。\n" + sShortcut;
          return false;
        } else if (!File.Exists(sShortcut)) {
          sError = "指定されたファイルがありません。\n" + sShortcut;
          return false;
        }
        IWshRuntimeLibrary.IWshShortcut_Class oShortCut = (IWshRuntimeLibrary.IWshShortcut_Class)oWsh.CreateShortcut(sShortcut);
        sTarget = oShortCut.TargetPath;
        Marshal.FinalReleaseComObject(oShortCut);
        sError = "";
        return true;
      }
    }
    internal static GetShortcutTarget oGetShortcutTarget = null;

    /// <summary>
    /// Mirrors the 20-byte COFF file header that follows the PE signature; dtBuildDateTime reads
    /// TimeDateStamp from it.
    /// </summary>
    private struct IMAGE_FILE_HEADER {
      public ushort Machine;
      public ushort NumberOfSections;
      public uint TimeDateStamp;
      public uint PointerToSymbolTable;
      public uint NumberOfSymbols;
      public ushort SizeOfOptionalHeader;
      public ushort Characteristics;
    };

    /// <summary>
    /// Replaces lvInfo with a new instance of iCols columns in their natural order, each with width
    /// -1.
    /// </summary>
    private static void InitLvInfo(ref Param.LvInfo lvInfo, int iCols) {
      lvInfo = new Param.LvInfo();
      lvInfo.ColIndex = new int[iCols];
      lvInfo.ColWidth = new int[iCols];
      for (int i = 0; i < iCols; i++) {
        lvInfo.ColIndex[i] = i;
        lvInfo.ColWidth[i] = -1;
      }
    }

    private static void ProgramUnhandledException(object sender, UnhandledExceptionEventArgs ueea) {
      string sMain = "予期しない例外エラーを検知しました。終了します。";
      if (ueea.ExceptionObject is Exception ex) {
        string stackTrace = ex.StackTrace;
        bool bEmpty = string.IsNullOrEmpty(stackTrace);
        if (!bEmpty) {
          int iPositionTenth = 0;
          for (int i = 0; i < 10; i++) {
            int j = stackTrace.IndexOf("\n", iPositionTenth);
            if (j == -1) {
              iPositionTenth = 0;
              break;
            }
            iPositionTenth = j + 1;
          }
          if (iPositionTenth != 0 && iPositionTenth != stackTrace.Length) {
            stackTrace = stackTrace.Substring(0, iPositionTenth) + "...";
          }
        }
        string sText = "TargetSite: " + ex.TargetSite?.Name
            + "\r\nMessage: " + ex.Message + (bEmpty ? null : "\r\n" + stackTrace);

        // Copying to the clipboard can fail, for example while another program holds it open; the
        // note in the message is added only when the copy succeeds.
        try {
          Clipboard.SetText(sText);
          sMain += "（下記内容はクリップボードにコピー済み）";
        } catch (Exception exC) {
          if (bDevEnv) sText = sText + "  DEVENV Clipboard.SetText(): " + exC.Message;
        }
        sMain += "\r\n" + sText;
      }
      MsgBoxA.MBox(new MsgBoxA.MBData {
        Msg = sMain, Title = CMy.Name, WiMax = 1024, DateTitle = DateTime.Now
      });
      // The process ends here with OtherError, so no cleanup in Main runs.
      Environment.Exit((int)RetCode.OtherError);
    }

    /// <summary>
    /// Starts a new process from the program's own path and returns false if starting it throws.
    /// The current process is not ended here; callers return from Main afterwards.
    /// </summary>
    internal static bool bDoRestart() {
      bool bRes = true;
      try {
        // 既定の ini なら -ini は付けない。
        string sIni = Path.GetFileNameWithoutExtension(Param.sIniFile);
        // For example, an sIniFile of "Work.ini" gives -ini:"Work", while the default name,
        // compared without case, adds no argument.
        string sArg = string.Compare(sIni, CMy.Name, true) == 0 ? null : "-ini:\"" + sIni + "\"";
        Process.Start(CMy.Path, sArg).Dispose();
      } catch {
        bRes = false;
      }
      return bRes;
    }

    // find: true=ファイル検索の設定、false=ファイル日時設定、null=両方
    internal static bool DeleteIni(bool? find, string hdr) {
      bool Delete(string path, string kind) {
        // A file that is already missing counts as deleted.
        if (!File.Exists(path)) return true;
        bool bRes = Util.DeleteFile(path, null, true, null);
        if (!bRes) {
          MsgBoxA.MBox((hdr != null ? hdr + "\r\n" : null)
            + kind + " 設定ファイル " + Path.GetFileName(path) + " をごみ箱へ移動できません。");
        }
        return bRes;
      }

      bool bF = !find.HasValue || find == true;
      bool bD = !find.HasValue || find == false;
      if (bF && !Delete(Param.sPathIni, "ファイル検索")) return false;
      if (bD && !Delete(UfFileDate.IniPath(), "ファイル日時設定")) return false;
      return true;
    }

    // 同じ ini ファイルで起動中の同じアプリのプロセスを探す。
    private static bool bSameIni(out string sProcs) {
      sProcs = null;
      string path = CMy.Path.ToLower();
      string ini = Param.sIniFile.ToLower();
      string defaultIni = CMy.Name.ToLower() + ".ini";
      List<string> lsProcs = null;
      DateTime dtNow = DateTime.Now;
      foreach (var prc in Process.GetProcesses()) {
        try {
          if (prc.Id == CMy.ProcId) continue;
          if (prc.ProcessName != CMy.Name) continue;
          // Reading MainModule of another process can throw, for example for processes of other
          // users; the catch below skips such a process.
          if (prc.MainModule.FileName.ToLower() == path) {
            string[] split = prc.MainWindowTitle.Split(new[] { ' ' }, 4);
            string s0 = split.Length > 0 ? split[0] : null;
            if (s0 != "ファイル検索" && s0 != "フォルダ検索" && s0 != "更新検索" && s0 != "検索エラー" && s0 != "設定") continue;
            // Split with a limit of 4 puts the whole rest of the title into split[3], so an ini
            // name containing spaces still compares whole.
            if ((split.Length == 4 ? split[3].Trim().ToLower() : defaultIni) == ini) {
              if (lsProcs == null) lsProcs = new List<string>();
              lsProcs.Add(string.Format("プロセス ID：{0}（起動 {1}）", prc.Id,
                  Util.sDateTimeSimple(prc.StartTime, dtNow, false, false, false, true)));
            }
          }
        } catch (Exception exP) {
          if (bDevEnv) MsgBoxA.MBox("bSameIni() Exception: " + exP.Message, "DEVENV");
          // いずれも無条件で無視
        } finally {
          prc.Dispose();
        }
      }
      if (lsProcs == null || lsProcs.Count == 0) return false;
      sProcs = string.Join("\r\n", lsProcs);
      return true;
    }

    /// <summary>
    /// With no program set, the file itself is started, so Windows opens it with its associated
    /// application; otherwise the file is passed, quoted, after sOpenArg. iWaitMax is in
    /// milliseconds, and 0 or less means no wait.
    /// </summary>
    internal static bool bOpenFile(string sProg, string sFile, string sOpenArg, int iWaitMax, out string sError) {
      sError = "";
      // プログラム未設定なら、ファイルに関連付られたアプリで開く。
      string sProcFile, sProcArg;
      if (string.IsNullOrEmpty(sProg)) {
        sProcFile = sFile;
        sProcArg = null;
      } else {
        sProcFile = sProg;
        sProcArg = sOpenArg + " \"" + sFile + "\"";
      }
      // Quoting keeps a program path that contains spaces as one file name.
      if (!sProcFile.StartsWith("\"")) sProcFile = "\"" + sProcFile + "\"";

      Process oPrc = null;
      try {
        oPrc = Process.Start(sProcFile, sProcArg);
      } catch (Exception exso) {
        sError = "ファイルを開けません。\n" + sFile + "\n" + exso.Message;
      }
      if (oPrc != null && iWaitMax > 0) {
        try {
          // Waiting for input idle throws for a process without a window; that exception is
          // ignored, because the start itself succeeded.
          oPrc.WaitForInputIdle(iWaitMax);
        } catch { }
      }
      oPrc?.Dispose();
      return (sError == "");
    }

    /// <summary>
    /// With bSelect, Explorer opens the parent folder with the item selected and the item must
    /// exist; otherwise a file path opens its parent folder.
    /// </summary>
    internal static bool bOpenFolder(string sPath, bool bSelect, out string sError) {
      sError = "";
      string sArgs;
      if (bSelect) {
        if (!File.Exists(sPath) && !Directory.Exists(sPath)) {
          sError = "ファイル/フォルダが見つかりません。\n" + sPath;
          return false;
        }
        sArgs = "/select,\"" + sPath + "\"";
      } else {
        sArgs = sPath;
        if (!Directory.Exists(sPath)) {    // ファイルのときはその親フォルダ
          sArgs = Path.GetDirectoryName(sPath);
          if (!Directory.Exists(sArgs)) {
            sError = "フォルダが見つかりません。\n" + sPath;
            return false;
          }
        }
      }
      try {
        // explorer.exe is taken from the parent of the system directory, that is the Windows
        // folder, so no search path is involved.
        Process.Start(Path.Combine(Path.GetDirectoryName(Environment.SystemDirectory), "explorer.exe"), sArgs);
      } catch (Exception exso) {
        sError = "フォルダを開けません。\n" + exso.Message;
      }
      return (sError == "");
    }

    internal static bool ShowHelp(EHelp help, out string err) {
      return ShowHelp(help.ToString(), null, out err);
    }

    // oPageOrBm: ページ番号(int)またはブックマーク(string)。null ならヘルプファイルをそのまま開く。
    private static bool ShowHelp(object oPageOrBm, Point? oLoc, out string sError) {
      string sPath = Path.ChangeExtension(CMy.Path, ".pdf");
      sError = null;

      // PDF に関連付けられたプログラム
      string sAsc = Util.AssociatedExecutable(".pdf");
      if (string.IsNullOrEmpty(sAsc)) {
        sError = "ヘルプ・ファイルに関連付けられたプログラムがありません。\r\n" + sPath;
        return false;
      }
      string sArg = null;

      // ヘルプファイルが無ければ、そのショートカットのリンク先を使う
      if (!File.Exists(sPath)) {
        string sShortcut = sPath + csExtLink;
        if (!File.Exists(sShortcut)) {
          sError = "ヘルプ・ファイルが見つかりません。\r\n" + sPath;
          return false;
        }
        Util.ShortcutFile.Data sdt = Util.ShortcutFile.Read(sShortcut);
        if (sdt.Error != null) {
          sError = sdt.Error + "\r\n" + sShortcut;
          return false;
        }
        sPath = sdt.TargetPath;
      }

      // 開く位置とプロセス起動
      if (oPageOrBm != null) {
        // For example, page 12 gives /A "page=12=OpenActions", and a bookmark "About" gives /A
        // "nameddest=About"; the public overload always passes the EHelp name as a string.
        if (oPageOrBm is int iPage) {
          sArg = string.Format("/A \"page={0}=OpenActions\"", iPage);
        } else if (oPageOrBm is string sBm) {
          sArg = "/A \"nameddest=" + sBm + "\"";
        } else {
          throw new ArgumentException("oPageOrBm はページ番号(int)またはBookmark(string)でなくてはいけない。");
        }
        sArg += " \"" + sPath + "\"";
      } else {
        // With nothing to position, the PDF itself is started, and the shell opens it with the
        // associated viewer.
        sAsc = sPath;
      }

      try {
        Process.Start(new ProcessStartInfo {
          FileName = sAsc, UseShellExecute = true, Arguments = sArg
        })?.Dispose();
      } catch (Exception exso) {
        sError = "ヘルプのビューアを起動できません。\n" + exso.Message + "\r\n" + sAsc;
        return false;
      }
      return true;
    }

    internal static void AdjustLoc(ref Point oLoc, Size oSize) {
      AdjustLoc(ref oLoc, oSize, Screen.PrimaryScreen.WorkingArea);
    }
    /// <summary>
    /// Moves oLoc so a box of oSize fits inside oArea. The right and bottom checks run last, so a
    /// box wider or taller than the area ends up aligned to the right or bottom edge. For example,
    /// in a 1920-wide area, X 1800 with width 300 becomes 1620.
    /// </summary>
    internal static void AdjustLoc(ref Point oLoc, Size oSize, Rectangle oArea) {
      if (oLoc.X < oArea.Left) oLoc.X = oArea.Left;
      if (oLoc.Y < oArea.Top) oLoc.Y = oArea.Top;
      if (oLoc.X + oSize.Width > oArea.Right) oLoc.X = oArea.Right - oSize.Width;
      if (oLoc.Y + oSize.Height > oArea.Bottom) oLoc.Y = oArea.Bottom - oSize.Height;
    }

    // IMAGE_FILE_HEADERのTimeDateStampをビルド時刻とする。
    internal static DateTime dtBuildDateTime(Assembly oAsm) {
      if (oAsm == null) oAsm = Assembly.GetExecutingAssembly();
      if (!File.Exists(oAsm.Location)) return new DateTime();

      byte[] b = new byte[Math.Max(Marshal.SizeOf<IMAGE_FILE_HEADER>(), 4)];
      using (FileStream oFs = new FileStream(oAsm.Location, FileMode.Open, FileAccess.Read)) {
        // Offset 60 of the DOS header holds the file offset of the PE signature, read here as a
        // little-endian 32-bit value.
        oFs.Position = 60;      // PE signature の位置ポインタを得る
        oFs.Read(b, 0, 4);
        oFs.Position = BitConverter.ToUInt32(b, 0);
        oFs.Read(b, 0, 4);      // PE signature を読み飛ばす
        oFs.Read(b, 0, b.Length);
      }
      GCHandle handle = GCHandle.Alloc(b, GCHandleType.Pinned);
      try {
        IMAGE_FILE_HEADER oHd =
            (IMAGE_FILE_HEADER)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(IMAGE_FILE_HEADER));
        // TimeDateStamp counts seconds, and a TimeSpan tick is 100 ns, hence the factor of
        // 10,000,000.
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1) + new TimeSpan(oHd.TimeDateStamp * 10000000L));
      } finally {
        handle.Free();
      }
    }

    // --------------------------------------------------
    // DPI まわり

    internal static int ScreenDpi(Screen screen, NativeMethods.MDT_DPI typ, out string error) {
      if (screen == null) screen = Screen.PrimaryScreen;
      int hr = GetScreenDpi(screen, typ, out int dpiX, out int dpiY);
      if (hr != 0) {
        error = Marshal.GetExceptionForHR(hr).Message;
        return 96;
      }
      error = null;
      return dpiX;
    }

    internal static int GetScreenDpi(Screen screen, NativeMethods.MDT_DPI dpiType, out int dpiX, out int dpiY) {
      // One pixel inside the screen's top-left corner is used to find the monitor, and the flag
      // makes the lookup fall back to the nearest monitor.
      return NativeMethods.GetDpiForMonitor(
          NativeMethods.MonitorFromPoint(new Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1), 2u),   // MONITOR_DEFAULTTONEAREST
          dpiType, out dpiX, out dpiY);
    }

    /// <summary>
    /// Uses only the primary screen. If the effective-DPI query fails, ScreenDpi returns 96, so
    /// DpiScale stays 1 and no scaling is done.
    /// </summary>
    private static void PrepareDpi() {
      Screen oScreen = Screen.PrimaryScreen;
      string sErr;
      DpiRawStart = ScreenDpi(oScreen, NativeMethods.MDT_DPI.RAW, out sErr);
      if (sErr != null && bDevEnv) MsgBoxA.MBox("PrepareDpiScaling(): ScreenDpi(RAW): " + sErr);
      DpiRaw = DpiRawStart;
      DpiEffective = ScreenDpi(oScreen, NativeMethods.MDT_DPI.EFFECTIVE, out sErr);
      if (sErr != null && bDevEnv) MsgBoxA.MBox("PrepareDpiScaling(): ScreenDpi(EFFECTIVE): " + sErr);
      DpiScale = 1f;
      if (sErr == null) {
        float fScale = DpiEffective / cfStdDpi;
        if (fScale != 0f) DpiScale = fScale;
      }
      DpiScaling = DpiScale != 1f;
    }

    /// <summary>
    /// Scales a 96-DPI design value to the current DPI; DpiUnS reverses it. For example, at 1.5,
    /// 100 becomes 150 and 150 becomes 100. Math.Round rounds ties to even.
    /// </summary>
    internal static int DpiScl(int v) {
      if (!DpiScaling) return v;
      return (int)Math.Round(v * DpiScale);
    }

    internal static int DpiUnS(int v) {
      if (!DpiScaling) return v;
      return (int)Math.Round(v / DpiScale);
    }

    internal static Color ColorFromRgb(int rgb) {
      // Forces the alpha byte to 255, so an ini value like 0x00FF00 gives opaque green.
      return Color.FromArgb(rgb | unchecked((int)0xFF000000));
    }

    /// <summary>
    /// Scales sizes that Windows Forms leaves unscaled: ListView columns, DataGridView rows, header
    /// heights and fixed-size columns, and TabControl tab sizes, visiting child controls first.
    /// Each call multiplies again, so calling it twice on one control at 1.5 turns 100 into 225.
    /// With menu set, text boxes in the context menu are also scaled.
    /// </summary>
    internal static void SetForDpiScalingIf(Control control, bool menu) {
      void SetForDpiScaling(Control ctl) {
        if (ctl.Controls.Count != 0) {
          foreach (object oChild in ctl.Controls) SetForDpiScaling((Control)oChild);
        }
        if (ctl is ListView lv) {
          foreach (ColumnHeader ch in lv.Columns) ch.Width = DpiScl(ch.Width);
        } else if (ctl is DataGridView dgv) {
          dgv.RowTemplate.Height = DpiScl(dgv.RowTemplate.Height);
          dgv.ColumnHeadersHeight = DpiScl(dgv.ColumnHeadersHeight);
          foreach (DataGridViewColumn col in dgv.Columns) {
            if (col.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet) col.Width = DpiScl(col.Width);
          }
          foreach (DataGridViewRow row in dgv.Rows) row.Height = DpiScl(row.Height);
        } else if (ctl is TabControl tc) {
          tc.ItemSize = new Size(DpiScl(tc.ItemSize.Width), DpiScl(tc.ItemSize.Height));
        }
      }
      void SetForDpiScalingTsi(ToolStripItem tsi) {
        // Only menu items with drop-downs are descended into, and only ToolStripTextBox items with
        // AutoSize off get a new width.
        if (tsi is ToolStripMenuItem tsmi && tsmi.HasDropDown) {
          foreach (object oItem in tsmi.DropDownItems) SetForDpiScalingTsi((ToolStripItem)oItem);
        } else if (tsi is ToolStripTextBox tstb && !tstb.AutoSize) {
          tstb.Width = DpiScl(tstb.Width);
        }
      }

      // At scale 1 nothing changes, so the whole walk is skipped.
      if (!DpiScaling) return;
      SetForDpiScaling(control);
      if (!menu) return;
      ContextMenuStrip cms = control.ContextMenuStrip;
      if (cms != null && cms.Items.Count != 0) {
        foreach (object oItem in cms.Items) SetForDpiScalingTsi((ToolStripItem)oItem);
      }
    }
  }
}
