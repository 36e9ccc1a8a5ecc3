/*
 * Status window for a running search: tmStatus periodically invokes the caller-supplied dlgStatus
 * to refresh the labels, and WriteElapsed shows elapsed time minus pauses and waits. The pause
 * button takes mStatus on the UI thread and holds it until resume, cancel or End, so code waiting
 * on that mutex is held meanwhile. The static dtPause is non-null exactly while a pause is active.
 * SetLocation and SetWidth place and size the window against the main form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Library;

namespace NsFindFile {

  public partial class ufStatus : Form {
    private const string csPause = "一時停止(&P)";
    private const string csContinue = "検索続行(&R)";
    /// <summary>
    /// Lower bound for the timer interval in milliseconds; SetRate(10) gives 30.
    /// </summary>
    internal const int ciStatusRateMin = 30;

    internal Find.dlgVoid dlgStatus;
    internal static DateTime? dtPause;
    internal Mutex mStatus = new Mutex();
    /// <summary>
    /// Total of finished pauses, excluded from the elapsed time.
    /// </summary>
    internal TimeSpan tsPause = TimeSpan.FromTicks(0L);

    private readonly UfFindFile oUfFindFile;
    private readonly System.Drawing.Size initialSize;
    private readonly int marginLaStatus;

    public ufStatus(Form oOwnerForm) {
      InitializeComponent();
      oUfFindFile = FindFile.oUfFindFile;
      initialSize = this.Size;
      // Form width minus label width, added back to the label's preferred width in SetWidth.
      marginLaStatus = this.Width - laStatus0.Width;
      if (oOwnerForm != null) {
        Owner = oOwnerForm;
      }
      Param.StatusLoc eLoc = Param.oSetgs.eStsLoc;
      if (eLoc != Param.StatusLoc.WinDef) {
        // WinDef, or Fixed with no saved point, keeps the Windows default position; Top and Bottom
        // switch to manual here and get their point from SetLocation.
        if (eLoc != Param.StatusLoc.Fixed || !Param.oStsLoc.IsEmpty) {
          StartPosition = FormStartPosition.Manual;
          if (eLoc == Param.StatusLoc.Fixed) {
            FindFile.AdjustLoc(ref Param.oStsLoc, this.Size, Screen.FromControl(oUfFindFile).WorkingArea);
            Location = Param.oStsLoc;
          }
        }
      }
      if (Param.iStatusRate > 0) {
        SetRate(Param.iStatusRate);
      }
      TsmiWidth.Checked = Param.bStatusWidth;
    }

    internal void SetLocation() {
      Param.StatusLoc eLoc = (Param.StatusLoc)oUfFindFile.cmStatus.SelectedIndex;
      if (eLoc == Param.StatusLoc.Top || eLoc == Param.StatusLoc.Bottom) {
        NativeMethods.RECT rcDif = oUfFindFile.RcExfDif;
        Param.oStsLoc.X = oUfFindFile.Left;
        Param.oStsLoc.Y = eLoc == Param.StatusLoc.Top
          ? oUfFindFile.Top - this.Height - rcDif.Height
          : oUfFindFile.Bottom + rcDif.Bottom;
        int iY = Param.oStsLoc.Y;
        FindFile.AdjustLoc(ref Param.oStsLoc, this.Size, Screen.FromControl(oUfFindFile).WorkingArea);
        Location = Param.oStsLoc;
        // If AdjustLoc moved the window, the main form shifts by the same amount so the two stay
        // adjacent; for example, a Y of -80 moved to 0 lowers the main form by 80.
        if (Param.oStsLoc.Y != iY) {
          oUfFindFile.Top = oUfFindFile.Top + Param.oStsLoc.Y - iY;
        }
      }
    }

    private void ResetPause() {
      if (dtPause.HasValue) {
        btPause.Text = csPause;
        // Released on the same UI thread that took the mutex in btPause_Click, since a Mutex can
        // only be released by its owning thread.
        mStatus.ReleaseMutex();
        tsPause += DateTime.Now - dtPause.Value;
        dtPause = null;
      }
    }

    internal void End() {
      tmStatus.Stop();
      if (this.Visible) {
        this.Hide();
      }
      ResetPause();
    }

    internal void SetWidth(bool growOnly) {
      int iWidth;
      if (Param.bStatusWidth) {
        iWidth = oUfFindFile.Width;
      } else {
        int iMax = Screen.FromPoint(Location).WorkingArea.Right - this.Left;
        int iMin = growOnly ? this.Width : initialSize.Width;
        int iPref = Math.Max(laStatus0.PreferredWidth, laStatus1.PreferredWidth);
        // Clamped between iMin and the distance to the screen's right edge, with the edge taking
        // priority; for example, a preferred 500 plus a margin of 14 gives 514 when iMin is 370
        // and iMax is 800.
        iWidth = Math.Min(iMax, Math.Max(iPref + marginLaStatus, iMin));
      }
      this.Width = iWidth;
    }

    internal void Clear() {
      laStatus0.ResetText();
      laStatus1.ResetText();
      laStatus2.ResetText();
    }

    internal void SetRate(int iRate) {
      tmStatus.Interval = Math.Max(ciStatusRateMin, iRate);
    }

    /// <summary>
    /// Pass msec to force or suppress tenths; by default, tenths appear when the timer fires faster
    /// than once a second.
    /// </summary>
    internal void WriteElapsed(bool? msec = null) {
      DateTime dtNow = DateTime.Now;
      Find.FindParam oParam = Find.oFindParam;
      TimeSpan tsExclude = oParam.tsWait + tsPause;
      DateTime? dtWait = Find.dtWait;
      if (dtWait.HasValue) {
        tsExclude += dtNow - dtWait.Value;
      }
      // Read once into a local so that HasValue and Value come from the same snapshot.
      DateTime? dtPaused = dtPause;
      if (dtPaused.HasValue) {
        tsExclude += dtNow - dtPaused.Value;
      }
      bool bMsec = msec.HasValue ? msec.Value : tmStatus.Interval < 1000;
      laStatus2.Text = dtNow.ToString(bMsec ? "HH:mm:ss.f" : "HH:mm:ss") + "、"
        + Find.sSecs(dtNow.Subtract(oParam.dtStart), tsExclude, bMsec ? "#,0.0" : "#,0") + "経過";
    }

    private void btCancel_Click(object sender, EventArgs e) {
      tmStatus.Stop();
      Find.bCancel = true;
      // Ends any pause so the mutex is released as the search is cancelled.
      ResetPause();
      this.Hide();
    }

    private void tmStatus_Tick(object sender, EventArgs e) {
      // dlgStatus must be set before the timer starts.
      dlgStatus.Invoke();
    }

    private void ufStatus_FormClosing(object sender, FormClosingEventArgs e) {
      if (e.CloseReason == CloseReason.UserClosing) {
        // When the user closes the window it is only hidden, and this is refused while paused,
        // because resuming needs the pause button on this window.
        e.Cancel = true;
        if (dtPause.HasValue) {
          MsgBoxA.MBox("一時停止中です。\r\n続行できなくなるので閉じることはできません。");
          return;
        }
        this.Hide();
        tmStatus.Stop();
      }
    }

    private void btPause_Click(object sender, EventArgs e) {
      string sText;
      if (dtPause.HasValue) {
        sText = csPause;
        mStatus.ReleaseMutex();
        tsPause += DateTime.Now - dtPause.Value;
        dtPause = null;
      } else {
        sText = csContinue;
        mStatus.WaitOne();
        dtPause = DateTime.Now;
      }
      btPause.Text = sText;
    }

    private void Cms_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
      ToolStripItem oItem = e.ClickedItem;
      if (oItem == TsmiTopMost) {
        TopMost = !TopMost;
        TsmiTopMost.Checked = TopMost;
        return;
      }
      if (oItem == TsmiWidth) {
        Param.bStatusWidth = !Param.bStatusWidth;
        if (Param.bStatusWidth) {
          Util.bAdjustLocation(this);
        }
        TsmiWidth.Checked = Param.bStatusWidth;
      }
    }
  }
}
