/*
 * Runs one find-then-open pass in a small top-most window. The constructor shows the search name
 * and folder, then the Shown event runs the search, picks the latest match by name, write date or
 * creation date, and passes its path to FindFile.bOpenFile. The lower pair of labels shows errors
 * and the chosen file, and WriteLabel resizes the form after every change. Param.iDispTime decides
 * whether the form closes at once or after a timer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Library;

namespace NsFindFile {

  public partial class ufOpenFile : Form {
    private const string csButtonOK = "&OK";
    private const string csButtonClose = "閉じる (&C)";
    private static readonly string[] SaSep = new string[] { "\r\n", "\r", "\n" };

    /// <summary>
    /// Space around the labels: the left padding counted twice plus the window frame, added to the
    /// widest label in WriteLabel.
    /// </summary>
    private int iWidthPlus;
    /// <summary>
    /// Height below the button panel, kept constant while the docked labels push the panel down.
    /// </summary>
    private int iHeightPlus;
    private Find.FindParam oOpenParam = new Find.FindParam();
    private bool bGrowOnly = true;

    public ufOpenFile(out bool bError) {
      InitializeComponent();
      FindFile.SetForDpiScalingIf(this, false);
      iWidthPlus = la00.Location.X * 2 + this.Size.Width - ClientSize.Width;
      iHeightPlus = this.Height - pnPanel.Bottom;
      bError = true;
      string sDir = Param.sObjDir;
      if (Param.sObjDir == "") {
        sDir = "(" + Directory.GetCurrentDirectory() + ")";
      }
      // The first line goes to la00 and everything after the first line break to la01, so the
      // folder and subfolder lines share la01.
      string sText = "ファイル： " + Param.sObjName + "\nフォルダ： " + sDir;
      if (Param.bSubDir) {
        sText = sText + "\nサブフォルダ： " + Param.bSubDir.ToString();
      }
      if (!string.IsNullOrEmpty(Param.sProg) && !string.IsNullOrEmpty(Param.sOpenArg)) {
        sText = sText + (Param.bSubDir ? "、" : "\n") + "パラメータ: " + Param.sOpenArg;
      }
      WriteLabel(sText, "");
      if (Param.bLatestLocFix) {
        StartPosition = FormStartPosition.Manual;
        Point ptLoc = Param.oLatestLoc;
        // An X of int.MaxValue marks no saved position, so the form is centred on the primary
        // working area; for example, left 0, width 1920 and a form width of 480 give X = 0 + 960 -
        // 240 = 720.
        if (ptLoc.X == int.MaxValue) {
          Rectangle rcWork = Screen.PrimaryScreen.WorkingArea;
          ptLoc.X = rcWork.Left + rcWork.Width / 2 - this.Width / 2;
          ptLoc.Y = rcWork.Top + rcWork.Height / 2 - this.Height / 2;
        } else {
          FindFile.AdjustLoc(ref ptLoc, this.Size);
        }
        Location = ptLoc;
      }
      bError = false;
    }

    private void WriteLabel(string sText0, string sText1) {
      void UpdateLa(string s, Label laA, Label laB) {
        string[] saLines = s.Split(SaSep, 2, StringSplitOptions.RemoveEmptyEntries);
        laA.Text = saLines.Length != 0 ? saLines[0] : null;
        laB.Text = saLines.Length > 1 ? saLines[1] : null;
      }
      // A null text leaves that label pair untouched, which is how FindAndOpenFile updates only
      // the lower pair.
      if (sText0 != null) {
        UpdateLa(sText0, la00, la01);
      }
      if (sText1 != null) {
        UpdateLa(sText1, la02, la03);
      }
      // The labels are AutoSize and docked to the top, so the panel's bottom already reflects the
      // new text height.
      this.Height = pnPanel.Bottom + iHeightPlus;
      int iWidth = Math.Max(la00.Width, Math.Max(la01.Width, Math.Max(la02.Width, la03.Width))) + iWidthPlus;
      // For example, a widest label of 300 plus an iWidthPlus of 32 gives 332, which is less than
      // the current 459, so the width stays.
      if (bGrowOnly && iWidth < this.Width) {
        return;
      }
      this.Width = iWidth;
    }

    private void FindAndOpenFile() {
      try {
        // The match result is ignored; the call only tests Param.sObjName as a regular expression,
        // and a bad pattern's message is shown instead of searching.
        Regex.IsMatch("abc", Param.sObjName);
      } catch (Exception ex) {
        WriteLabel(null, "名前が正しくありません。\n" + ex.Message);
        return;
      }
      string sDir = Param.sObjDir;
      if (sDir == "") {
        sDir = Environment.CurrentDirectory;
      }
      if (!Directory.Exists(sDir)) {
        WriteLabel(null, "フォルダが見つかりません。");
        return;
      }
      sDir = Path.GetFullPath(sDir);
      oOpenParam.Set(Param.sObjName, sDir, Param.bSubDir);
      oOpenParam.bAbs = false;
      Application.DoEvents();
      if (!Find.bFindFile(oOpenParam, this, null, false)) {
        return;
      }
      // After a cancel with nothing found, the form closes; otherwise the user chooses whether to
      // open the latest of the partial results.
      if (Find.bCancel) {
        if (Find.loFileInfo.Count == 0) {
          Close();
          return;
        }
        if (MsgBoxA.MBox("キャンセルされるまでに見つかった " + Find.loFileInfo.Count.ToString("#,0") + " ファイルから最新を開きますか。",
              MsgBoxA.MBBtns.YesNo, MsgBoxA.MBDBtn.Bt2) != DialogResult.Yes) {
          Close();
          return;
        }
      }
      if (Find.loFileInfo.Count == 0) {
        WriteLabel(null, "対象のファイルはありませんでした。");
        return;
      }
      Find.ObjectInfo oLatest = null;
      int iSame = 0;
      bool bSame = false;
      // The first item seeds oLatest, and later items replace it only when strictly greater, so
      // among equal values the earliest found stays chosen.
      foreach (Find.ObjectInfo oInfo in Find.loFileInfo) {
        if (oLatest == null) {
          oLatest = oInfo;
          continue;
        }
        switch (Param.eLatest) {
          case Param.Latest.FileName:
            int iCmp = oLatest.FileName.CompareTo(oInfo.FileName);
            bSame = iCmp == 0;
            if (iCmp < 0) {
              oLatest = oInfo;
            }
            break;
          case Param.Latest.DateLastWrite:
            if (oLatest.DateWrite < oInfo.DateWrite) {
              oLatest = oInfo;
            } else {
              bSame = oLatest.DateWrite == oInfo.DateWrite;
            }
            break;
          case Param.Latest.DateCreate:
            if (oLatest.DateCreate < oInfo.DateCreate) {
              oLatest = oInfo;
            } else {
              bSame = oLatest.DateCreate == oInfo.DateCreate;
            }
            break;
          default:
            MsgBoxA.MBox("未定義の最新判定項目です。" + Param.eLatest.ToString());
            Close();
            return;
        }
        // iSame counts files that tie the current best and restarts at each new best; for example,
        // write dates 10, 12, 12, 11 leave iSame at 1, and the message reports 2 files.
        if (oLatest == oInfo) {
          iSame = 0;
        } else if (bSame) {
          iSame++;
        }
      }
      if (iSame != 0) {
        if (MsgBoxA.MBox("最新を判定する値が同一のファイルが " + (iSame + 1).ToString("#,0") + " あります。\n最初に見つかったファイルを開きます。",
              MsgBoxA.MBBtns.OKCancel) != DialogResult.OK) {
          Close();
          return;
        }
      }
      string sFile = Path.Combine(oLatest.DirName, oLatest.FileName);
      WriteLabel(null, Find.loFileInfo.Count.ToString("#,0") + " ファイルの候補から次の最新を開きます。\n" + sFile);
      btCancel.Text = csButtonOK;
      Application.DoEvents();
      int iWaitIdle = 0;
      // A negative display time makes bOpenFile wait for idle up to iWaitIdleMax, while its
      // absolute value still sets the close timer below.
      if (Param.iDispTime < 0) {
        iWaitIdle = Param.iWaitIdleMax;
      }
      string sPath = sFile;
      if (Param.sObjDir != "") {
        sPath = Path.Combine(oOpenParam.sDir, sFile);
      }
      string sError;
      if (!FindFile.bOpenFile(Param.sProg, sPath, Param.sOpenArg, iWaitIdle, out sError)) {
        MsgBoxA.MBox(sError);
        Close();
        return;
      }
      // Zero closes right after the open; any other value closes after |iDispTime| milliseconds
      // through tmDisplay_Tick.
      if (Param.iDispTime == 0) {
        Close();
        return;
      }
      tmDisplay.Interval = Math.Abs(Param.iDispTime);
      tmDisplay.Start();
    }

    private void ufOpenFile_Load(object sender, EventArgs e) {
      Application.DoEvents();
    }

    private void ufOpenFile_Shown(object sender, EventArgs e) {
      // The search runs synchronously once the window is on screen, and afterwards the button
      // reads OK, so a click closes the form instead of cancelling.
      FindAndOpenFile();
      btCancel.Text = csButtonOK;
    }

    private void ufOpenFile_FormClosing(object sender, FormClosingEventArgs e) {
    }

    private void btCancel_Click(object sender, EventArgs e) {
      // A Shift-click in Latest mode keeps the window open: the close timer stops and the button
      // becomes a Close button.
      if (Param.eMode == Param.EMode.Latest && Control.ModifierKeys == Keys.Shift) {
        tmDisplay.Stop();
        btCancel.Text = csButtonClose;
        return;
      }
      // During the search, the first click only raises Find.bCancel; once the search is cancelled
      // or finished, a click closes the form.
      if (Find.bCancel || btCancel.Text == csButtonOK || btCancel.Text == csButtonClose) {
        Close();
        return;
      }
      Find.bCancel = true;
    }

    private void tmDisplay_Tick(object sender, EventArgs e) {
      tmDisplay.Stop();
      Close();
    }
  }
}
