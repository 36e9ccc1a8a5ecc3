/*
 * Sets the modified, created and access timestamps of one or more target files or folders through
 * a Windows Forms dialog. The constructor restores every option from Param. IgnoreEvent starts
 * true, so the handlers that check it do nothing during that setup. A date can come from the
 * picker, the text box, the binary or ticks numeric boxes, the Now button or the target's own
 * timestamps. Each source builds a DateTime, passes it to SetDate and then refreshes the date
 * labels. BtOkClick validates the folder-tab pattern before calling SetFileDate, and closing the
 * form writes settings back when Param.WriteIni is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Library;
using static Library.MsgBoxA;
using NsFindFile.Properties;

namespace NsFindFile
{
	internal partial class UfFileDate : Form
	{
		internal const string csThisName = "日時設定";
		/// <summary>
		/// Display format to the second; csDateFmtFull adds seven fraction digits, one per
		/// 100-nanosecond tick, so a DateTime can be shown to its full precision.
		/// </summary>
		private const string csDateFmt = "yyyy/MM/dd ddd HH:mm:ss";
		private const string csDateFmtFull = "yyyy/MM/dd ddd HH:mm:ss.fffffff";
		/// <summary>
		/// Null when the form runs on its own; the constructor and FormClosing test this to
		/// subscribe and unsubscribe the system time-change handler and to apply the numeric-box
		/// colours from Param.
		/// </summary>
		internal static UfFindFile oFindFile = null;
		/// <summary>
		/// The most recently constructed instance, set in the constructor together with
		/// UfFileDateTarget.oFileDate.
		/// </summary>
		internal static UfFileDate This;
		internal static bool bDevEnv = false;
		/// <summary>
		/// Guard checked by several change handlers. It starts true so that control values set
		/// while loading settings are not treated as user edits, and handlers that change other
		/// controls set it true around those changes to stop the handlers re-entering each other.
		/// </summary>
		private bool IgnoreEvent = true;
		internal string FilePath;
		internal string[] Files;
		/// <summary>
		/// Target file information read by BtLoadDateClick and GetInitialDir; it can be null, which
		/// GetInitialDir checks before use.
		/// </summary>
		private FileInfo Info;
		private FileInfo InfoExists;
		private bool Dir;
		/// <summary>
		/// Date currently shown by the dialog; the picker handler takes its sub-second ticks,
		/// because it keeps only whole seconds from the picker.
		/// </summary>
		private DateTime Date;
		private DateTime DateZero;
		private Size PnDateFullSize;
		private FileDateMode Mode;
		private readonly List<string> LsFiles = new List<string>();
		private bool SubFolder;
		private string LaCopyInfText;
		private string TopDir;
		private Control[] Simple;
		private Button[]   BtInfos;
		private TabPage[]  TpsExManual;
		private bool IndMod,  IndCre,  IndAcs;   // 更新、作成、アクセス→不定状態での CxModify.Checked の元の値
		internal const FileAttributes ceNotExists = (FileAttributes)(-1); // ファイルが存在しない
		private static bool     PosP;
		private static string   LaDirText,  LaFileText;
		private static Color    LaDirFileBg;
		private static Control[]  TargetExists;
		private bool   NoTarget;		// フォルダダイアログ
		private bool IgnInfoError,  IgnROFolder,  IgnROFile,  IgnEnumError,  IgnEnumSubErr;  // 確認省略
		private static       string   Tz,  TzName;
		private string FoPatt,  FoPattExc;
		private int    FoMatchIndex;
		private RegexOptions FoOptCase;
		private static        bool ExifSame,  ExifSameNoExif,  ExifSameNoDate,  ExifSameEr,  ExifSameEr2,  ExifSameDir;
		private static DialogResult          ExifSameRes;
		private static bool FNaSameOk,  FNaSameEr;
		private static bool FoSameFile,  FoSameEr,  FoSameErFile,  FoSameErDir;
		private static TimeSpan   OffsetTimeSpan;
		private static string     OffsetTimeSpanEr;
		private Color BgTbFoMatch;
		private MsgBoxA.MBForm ResultBox;			// 結果表示の MsgBoxA
		private int ReactivateCount;				// その再アクティブ化の回数

		private IContainer components;
		internal DateTimePicker DtpDate;
		private Label LaModify;
		private CheckBox CxModify;
		private CheckBox CxCreate;
		private CheckBox CxAccess;
		private Label LaCreate;
		private Label LaAccess;
		private Button BtNow;
		private Button BtModify;
		private Button BtCreate;
		private Button BtAccess;
		private Button BtOk;
		private Button BtCancel;
		private Label LaLoad;
		private Label LaFile;
		private CheckBox CxCurrent;
		private TextBox TbDate;
		private Panel PnTbDate;
		internal CheckBox CxUpDown;
		internal CheckBox CxZero;
		private Label LaDir;
		internal CheckBox CxSimple;
		private Timer TmDate;
		private Panel PnDate;
		private Label LaCopyFrom;
		private Button BtFile;
		private Button BtFolder;
		internal TextBox TbCopy;
		private Label LaCopyInf;
		private CheckBox CxTest;
		private ToolStripMenuItem TsmiTest;
		private ToolStripMenuItem TsmiCopy;
		private ToolStripSeparator Tss0;
		private ToolTip TtGeneral;
		private ToolStripMenuItem TsmiHex;
		private ToolStripMenuItem TsmiFileTime;
		private ToolStripSeparator Tss1;
		private Label LaStatus;
		private Timer TmStatus;
		private ToolStripMenuItem TsmiExit;
		private ToolStripMenuItem TsmiUtc;
		private ToolStripMenuItem TsmiNud;
		private ToolStripMenuItem TsmiCopyFrom;
		private ToolStripMenuItem TsmiTextBox;
		private ToolStripMenuItem TsmiAutoHex;
		private ToolStripMenuItem TsmiReset;
		private ToolStripMenuItem TsmiOkToClose;
		private ToolStripMenuItem TsmiFormat;
		private Label LaFName;
		private Label LaFNameFmt;
		private CheckBox CxFNameUtc;
		private TextBox TbFName;
		private Label LaFNameF;
		private Label LaFNameFmtE;
		private TabControl TcFileDate;
		private TabPage TpManual;
		private TabPage TpCopy;
		private TabPage TpExif;
		private TabPage TpFName;
		private LabelA LaTicks;
		private NumericUpDownB NudFName;
		private LabelA LaBinary;
		private RadioButton RbModify;
		private RadioButton RbAuto;
		private RadioButton RbManual;
		private RadioButton RbOriginal;
		private RadioButton RbDigitized;
		private CheckBox CxExifShow;
		private CheckBox CxFNameShow;
		private ComboBox CmFName;
		private Label LaFNameN;
		private NumericUpDownB NudFNameL;
		private CheckBox CxFNameCul;
		private ToolStripMenuItem TsmiPosParent;
		private ToolStripSeparator Tss00;
		private ToolStripMenuItem TsmiPosMouseRB;
		private ToolStripMenuItem TsmiPosMouseC;
		private ToolStripMenuItem TsmiPosLast;
		private ToolStripMenuItem TsmiPosWindows;
		private ToolStripMenuItem TsmiPosMouseLB;
		internal ContextMenuStrip Cms;
		internal ToolStripMenuItem TsmiShowHelp;
		internal ToolStripMenuItem TsmiAbout;
		internal ToolStripMenuItem TsmiPosition;
		private ToolStripMenuItem TsmiLoadManual;
		private ToolStripMenuItem TsmiModify;
		private ToolStripMenuItem TsmiCreate;
		private ToolStripMenuItem TsmiAccess;
		private Label LaCpAD;
		private Label LaCpCD;
		private Label LaCpMD;
		private Label LaCpA;
		private Label LaCpC;
		private Label LaCpM;
		private Panel PnCopy;
		private LabelA LaUtc;
		private TabPage TpOffset;
		private NumericUpDownB NudOfsHour;
		private NumericUpDownB NudOfsDay;
		private RadioButton RbOfsAdd;
		private NumericUpDownB NudOfsMin;
		private RadioButton RbOfsSub;
		private NumericUpDownB NudBinary;
		private NumericUpDownB NudOfsMSec;
		private NumericUpDownB NudOfsSec;
		private Button BtOfsNormal;
		private Button BtOfsReset;
		private Label LaOfsMSecH;
		private Label LaOfsSH;
		private Label LaOfsHH;
		private Label LaOfsMinH;
		private Label LaOfsDH;
		private NumericUpDownB NudFNameE;
		private Label LaOfsMicroH;
		private NumericUpDownB NudOfsMicro;
		private Button BtRefresh;
		private Label LaExifOrg;
		private Label LaExifDig;
		private Label LaExifMod;
		private NumericUpDownB NudTicks;
		private CheckBox CxSetTo;
		private ToolStripSeparator Tss2;
		private TabPage TpFolder;
		private RadioButton RbFoCre;
		private RadioButton RbFoMod;
		private LabelA LaFoDateKind;
		private CheckBox CxFoWithFolder;
		private Panel PnFoMulti;
		private RadioButton RbFoOldest;
		private RadioButton RbFoNewest;
		private LabelA LaFoMulti;
		private ComboBox CmFoMatch;
		private TextBox TbFoMatch;
		private CheckBox CxFoSub;
		private ToolStripMenuItem TsmiFoCase;
		private ToolStripMenuItem TsmiFoDelim;
		internal ToolStripMenuItem TsmiHelp;
		private ToolStripMenuItem TsmiNew;
		private ToolStripMenuItem TsmiDev;
		private ToolStripMenuItem TsmiExcept;
		private ToolStripMenuItem TsmiTestU;
		private CheckBox CxOfsNegative;
		private CheckBox CxOfsDecPoint;
		private ToolStripMenuItem TsmiClearTgt;
		private ToolStripMenuItem TsmiClearCopySrc;

		internal UfFileDate()
		{
			this.InitializeComponent();
			FindFile.SetForDpiScalingIf(this, false);
			// Each label is placed flush against the left edge of its numeric box after DPI
			// scaling has run; for example, NudBinary at left 200 with a label width of 60 puts
			// LaBinary at 140.
			this.LaBinary.Left = this.NudBinary.Left - this.LaBinary.Width;
			this.LaTicks.Left = this.NudTicks.Left - this.LaTicks.Width;

			// True only when the program was started in FileDate mode; the dialog then gets a
			// minimize box.
			bool lbParent = NsFindFile.Param.eMode == NsFindFile.Param.EMode.FileDate;
			this.MinimizeBox = lbParent;
			this.ShowInTaskbar = lbParent;

			// ターゲットファイル欄
			LaDirText  = LaDir.Text;
			// The designer texts and background of the target labels are saved in static fields
			// before SetTargetExists(false) changes the target area, so they are still available
			// later.
			LaFileText = LaFile.Text;
			LaDirFileBg = LaFile.BackColor;
			// Controls grouped as depending on an existing target; the dialog starts in the
			// no-target state.
			TargetExists = new Control[]{CxSetTo, CxCurrent, CxModify, CxCreate, CxAccess, BtRefresh};
			this.BtInfos = new[]{BtModify, BtCreate, BtAccess};
			SetTargetExists(false);

			// コピー欄
			PnCopy.Top = TbCopy.Bottom + 5;
			LaCpMD.ResetText();
			LaCpCD.ResetText();
			LaCpAD.ResetText();

			// EXIF
			LaExifMod.ResetText();
			LaExifDig.ResetText();
			LaExifOrg.ResetText();

			// フォルダ
			this.TpsExManual  = new []{TpCopy, TpExif, TpFName, TpOffset, TpFolder};
			this.BgTbFoMatch  = TbFoMatch.BackColor;

			TpCopy.ToolTipText   = "既存ファイル/フォルダの\r\n日時をコピーして設定";
			TpExif.ToolTipText   = "EXIF の日時を設定";
			TpFName.ToolTipText  = "日時付きファイル名の\r\n日時を設定";
			TpOffset.ToolTipText = "日時に指定値を加算/減算";
			TpFolder.ToolTipText = "フォルダの日時をそのフォルダの\r\n中身の日時に設定";

			if( oFindFile == null ) {            // EXE 起動時
				// Standalone only: the local time zone is used and system clock changes are
				// watched. FormClosing removes the handler under the same oFindFile == null test,
				// so the two subscriptions stay paired only while oFindFile is unchanged.
				UfFindFile.TzInfo = TimeZoneInfo.Local;
				Microsoft.Win32.SystemEvents.TimeChanged += SystemEventsTimeChanged;
			}
			// Overrides the ShowInTaskbar value set above, so the taskbar button now depends only
			// on whether the form runs standalone.
			this.ShowInTaskbar = oFindFile == null;

			This = this;
			UfFileDateTarget.oFileDate = this;
			this.Simple = new Control[]{CxUpDown, CxZero, LaBinary,NudBinary, LaTicks,NudTicks, BtAccess,CxCurrent,CxAccess,LaAccess,BtRefresh};

			Icon = Resources.FileDate01;
			// The full panel size is remembered, and PnTbDate is laid exactly over the picker so
			// that the text box and the picker share one spot.
			PnDateFullSize = PnDate.Size;
			PnTbDate.Bounds = DtpDate.Bounds;
			LaCopyInfText = LaCopyInf.Text;

			// 数値
			if( oFindFile == null ) {            // EXE 起動時
				// All three colours are replaced as soon as any one parameter is nonzero, so a
				// zero left among them is still converted as a colour value.
				if( Param.iNudNormal != 0 || Param.iNudRange != 0 || Param.iNudError != 0 ) {
					Func<int,Color> colorFromRgb = FindFile.ColorFromRgb;
					NumericUpDownB.BgNormal = colorFromRgb(Param.iNudNormal);
					NumericUpDownB.BgRange = colorFromRgb(Param.iNudRange);
					NumericUpDownB.BgError = colorFromRgb(Param.iNudError);
				}
			}
			// Simple mode forces the up-down and zero options off whatever Param holds; for
			// example, Simple true with UpDown true still leaves CxUpDown unchecked.
			bool lbSimple = Param.Simple;
			CxSimple.Checked = lbSimple;
			CxUpDown.Checked = !lbSimple && Param.UpDown;
			CxZero.CheckState = lbSimple ? CheckState.Unchecked : Param.Zero;
			TbCopy.Text = Param.CopyFrom;
			TsmiFormat.Checked = Param.Format;
			SetSimple();
			((ToolStripDropDownMenu)this.TsmiLoadManual.DropDown).ShowImageMargin = false;     // メニューの左部分のスペース

			// Uses the stored date only when the settings file was actually read; otherwise the
			// dialog starts at the current local time.
			Date = Param.IniRead ? Param.Date : DateTime.Now;
			SetFileTime();
			SetHexadecimal();
			SetAutoHex();
			TsmiTextBox.Checked = Param.TextBox;
			// The menu check mirrors whether NudBinary has a TbNumeric.
			TsmiNud.Checked = this.NudBinary.TbNumeric != null;
			this.LaUtc.ResetText();
			if( Param.Utc ) {
				SetUtc();
			}
			SetTsmiPosition();
			TsmiOkToClose.Checked = Param.OkToClose;

			// EXIF タブ
			switch( Param.ExifDate ) {
				case EExif.Original:		RbOriginal.Checked = true;	break;
				case EExif.Digitized:		RbDigitized.Checked= true;	break;
				case EExif.Modify:			RbModify.Checked   = true;	break;
				case EExif.Auto:			RbAuto.Checked     = true;	break;
				case EExif.Manual:		default:
					RbManual.Checked   = true;	break;
			}
			CxExifShow.Checked = Param.ExifShow;

			// ファイル名タブ
			this.SetControlsFName(Param.FName);
			this.SetTextLaFNameFmtE();

			// 調整タブ
			(Param.OfsSubtract ? this.RbOfsSub : this.RbOfsAdd).Checked = true;
			this.CxOfsNegative.Checked = Param.OfsNegative;
			this.CxOfsDecPoint.CheckState = Param.OfsDecPoint;
			this.SetOfsDecPoints(Param.OfsDecPoint);
			this.NudOfsDay.SetValue(Param.OfsDay);
			this.NudOfsHour.SetValue(Param.OfsHour);
			this.NudOfsMin.SetValue(Param.OfsMin);
			this.NudOfsSec.SetValue(Param.OfsSec);
			this.NudOfsMSec.SetValue(Param.OfsMSec);
			this.NudOfsMicro.SetValue(Param.OfsMicro);
			this.UpdateOffsetTimeSpan();

			CxModify.Checked = Param.SetModify;
			CxCreate.Checked = Param.SetCreate;
			CxAccess.Checked = Param.SetAccess;
			// CheckState is restored before ThreeState, so an Indeterminate value is applied first
			// and the saved ThreeState flag then decides how user clicks cycle.
			CxSetTo.CheckState = Param.SetTo;
			CxSetTo.ThreeState = Param.SetToThreeState;

			// Saved individual states that an Indeterminate CxSetTo brings back.
			IndMod = Param.IndModify;
			IndCre = Param.IndCreate;
			IndAcs = Param.IndAccess;

			CxCurrent.Checked = Param.Current;
			CxTest.Checked    = Param.Test;

			// フォルダフィルタ
			(Param.FoCreate ? this.RbFoCre : this.RbFoMod).Checked = true;
			this.CxFoWithFolder.Checked = Param.FoWithFolder;
			this.CmFoMatch.SelectedIndex = Param.FoMatch;
			(Param.FoNewest ? this.RbFoNewest : this.RbFoOldest).Checked = true;
			this.CxFoSub.Checked = Param.FoSubFolder;
			SetMenuFolder();
			// 新バージョン情報メニュー
			this.TsmiNew.ToolTipText = CMy.LatestInfoUrl + "\r\nShift+ URL をコピー";
			SetTestVisible(Param.ShowTest);
			SetDevVisible(bDevEnv);
		}
		/// <summary>
		/// Load runs after the handles exist. The text-box handlers are attached here, and the
		/// saved tab is selected only when it is not the first one, since index 0 is already
		/// selected.
		/// </summary>
		private void UfFileDateLoad(object sender, EventArgs e)
		{
			// NumericUpDownBハンドラの設定は Load() で
			if( NumericUpDownB.UseTbNumeric ) {
				NumericUpDownB.SetTbNumberRecur(this, true);
				foreach (TabPage tp in TpsExManual) NumericUpDownB.SetTbNumberRecur(tp, true);	// シンプルモードで外したページも
				// Copies NudFNameE's tooltip to its inner text box so that hovering the text part
				// shows the same tip.
				TtGeneral.SetToolTip(this.NudFNameE.TbNumeric, TtGeneral.GetToolTip(this.NudFNameE));
			}
			int	liPageIndex = Param.PageIndex;
			if( liPageIndex != 0 ) {
				this.TcFileDate.SelectedIndex = liPageIndex;
			}
			SetVisibleTsmi();
		}
		/// <summary>
		/// Stops the timer and the clock-change subscription before writing settings; a write error
		/// is reported only in the development environment.
		/// </summary>
		private void UfFileDateFormClosing(object sender, FormClosingEventArgs e)
		{
			if( oFindFile == null ) {     // EXE 起動時
				Microsoft.Win32.SystemEvents.TimeChanged -= SystemEventsTimeChanged;
			}
			TmDate.Stop();

			if( Param.WriteIni ) {
				Param.Write(out string emErrName);
				if( emErrName!=null && bDevEnv )	MBox(emErrName, "DEVENV");
			}
		}
		/// <summary>
		/// Builds a new date from whichever control changed. It uses Utc or Local kind per
		/// Param.Utc, except for the binary box, whose value carries its own kind. It then hands
		/// the result to SetDate.
		/// </summary>
		private void DateValueChanged(object sender, EventArgs e)
		{
			if( IgnoreEvent ) return;
			DateTime ldt;
			bool lbUtc = Param.Utc;
			try{
				if( sender == DtpDate ) {
					// The picker supplies whole seconds and Date supplies the fraction; for
					// example, Date 12:00:00.1234567 and a picker value of 12:00:05 give
					// 12:00:05.1234567.
					long llSubSec = Date.Ticks % TimeSpan.TicksPerSecond;
					ldt = new DateTime(DtpDate.Value.Ticks - DtpDate.Value.Ticks % TimeSpan.TicksPerSecond + llSubSec, lbUtc ? DateTimeKind.Utc : DateTimeKind.Local);

				} else if( sender == TbDate ) {
					// A parse failure shows the error in the status label, colours the date panel
					// and leaves Date unchanged.
					if( !DateTimeTryParse(TbDate.Text, out ldt, out string lsError) ) {
						SetStatus(lsError, TbDate);
						SetPnDataBackColor(true);
						return;
					}
					// Clears the status only when TbDate set it, so messages from other controls
					// stay visible.
					if( LaStatus.Tag == TbDate )	SetStatus(null);
					ldt = new DateTime(ldt.Ticks, lbUtc ? DateTimeKind.Utc : DateTimeKind.Local);

				} else if( sender == NudBinary ) {
					// DateTime.FromBinary decodes both ticks and kind from the value, so Param.Utc
					// is not applied here.
					ldt = DateTime.FromBinary((long)NudBinary.Value);

				} else if( sender == NudTicks ) {
					long llFileTime = (long)NudTicks.Value;
					// In file-time mode the number counts 100-nanosecond units from 1601-01-01
					// UTC, so 0 gives 1601-01-01 00:00 UTC. Otherwise it counts DateTime ticks
					// from year 1, read as UTC and converted to local time unless UTC mode is on.
					if( Param.FileTime ) {
						ldt = lbUtc ? DateTime.FromFileTimeUtc(llFileTime) : DateTime.FromFileTime(llFileTime);
					} else {
						ldt = new DateTime(llFileTime, DateTimeKind.Utc);
						if( !lbUtc ) {
							ldt = ldt.ToLocalTime();
						}
					}

				} else {
					if( bDevEnv )	MBox(this, "UfFileDate.DateValueChanged(): 未作成 "+  ((Control)sender).Name, "DEVENV");
					return;
				}
			}catch( Exception e2 ) {
				// Out-of-range numbers make the DateTime constructors throw; the message names the
				// field the value came from, taken from its label text.
				string lsName = sender==DtpDate || sender==TbDate ? "日時入力" : sender==NudBinary ? LaBinary.Text : sender==NudTicks ? LaTicks.Text : "???";
				MBox(this, "「"+ lsName +"」の値が不正です。\r\n\r\n"+ e2.Message, this.Text);
				return;
			}
			// The second argument is true only for typed text.
			SetDate(ldt, sender == TbDate);
			SetLaFileDateText();
		}
		private void CxUpDownCheckedChanged(object sender, EventArgs e)
		{
			DtpDate.ShowUpDown = CxUpDown.Checked;
			SetNudIncrement();
		}
		/// <summary>
		/// Reapplies the current date after the zero option changes, so the display follows the new
		/// setting without a new input.
		/// </summary>
		private void CxZeroCheckStateChanged(object sender, EventArgs e)
		{
			SetNudIncrement();
			SetDate(Date, false);
			SetLaFileDateText();
		}
		private void CxCurrentCheckedChanged(object sender, EventArgs e)
		{
			if( IgnoreEvent ) return;
			SetLaFileDateText();
		}
		/// <summary>
		/// Applies the three-state master box to the individual boxes. Checked or Unchecked sets
		/// all of them, and Indeterminate restores the mix saved in IndMod, IndCre and IndAcs. In
		/// simple mode the access box is left as it is.
		/// </summary>
		private void CxSetToCheckStateChanged(object sender, EventArgs e)
		{
			if( IgnoreEvent ) return;
			CheckState leSetTo = CxSetTo.CheckState;
			bool  lbModify, lbCreate, lbAccess;
			if( leSetTo == CheckState.Indeterminate ) {
				lbModify = IndMod;
				lbCreate = IndCre;
				lbAccess = IndAcs;
			} else {
				lbModify = lbCreate = lbAccess = leSetTo == CheckState.Checked;
			}
			// Suppresses CxSetCheckedChanged while the boxes change, so it does not recompute
			// CxSetTo halfway through.
			IgnoreEvent = true;
			CxModify.Checked = lbModify;
			CxCreate.Checked = lbCreate;
			if( !CxSimple.Checked ) {
				CxAccess.Checked = lbAccess;
			}
			SetEnabledBtOk();
			IgnoreEvent = false;
			SetLaFileDateText();
		}
		/// <summary>
		/// Reverse direction: after one box changes, CxSetTo is derived from all of them.
		/// </summary>
		private void CxSetCheckedChanged(object sender, EventArgs e)
		{
			if( IgnoreEvent ) return;
			SetEnabledBtOk();

			Label laInfo = sender==CxModify ? LaModify : sender==CxCreate ? LaCreate : sender==CxAccess ? LaAccess : null;
			if( laInfo != null )	SetLaFileDateText(laInfo);

			// CheckBox の状態の結果を CxSetTo の 3状態に反映
			IgnoreEvent = true;
			{
				bool lbModify = CxModify.Checked;
				bool lbCreate = CxCreate.Checked;
				bool lbAccess = CxAccess.Checked;
				bool lbSimple = CxSimple.Checked;
				// In simple mode the access box is ignored; for example, modify on and create off
				// gives Indeterminate, and both on gives Checked even when access is off.
				CheckState leCheckState = !lbModify && !lbCreate && (lbSimple || !lbAccess) ? CheckState.Unchecked  :
										lbModify && lbCreate &&  (lbSimple ||  lbAccess) ? CheckState.Checked    :
									/*else */                                              CheckState.Indeterminate;
				bool lbIndeterminate = leCheckState == CheckState.Indeterminate;
				// ThreeState is on only while the state is mixed, and that mix is saved so that
				// CxSetTo can restore it later.
				CxSetTo.ThreeState = lbIndeterminate;
				CxSetTo.CheckState = leCheckState;
				if( lbIndeterminate ) {
					IndMod = lbModify;
					IndCre = lbCreate;
					IndAcs = lbAccess;
				}
			}
			IgnoreEvent = false;
		}
		private void BtLoadDateClick(object sender, EventArgs e)
		{
			// Every source except Now needs an existing target; the other buttons return silently
			// when there is none.
			if( sender != BtNow ) {		// 現在
				if( !ExistsTarget() ) return;
			}
			bool lbUtc = Param.Utc;
			DateTime ldt;
			if( sender == BtNow ) {
				ldt = lbUtc ? DateTime.UtcNow : DateTime.Now;
			} else if( sender == BtModify ) {
				ldt = lbUtc ? Info.LastWriteTimeUtc : Info.LastWriteTime;
			} else if( sender == BtCreate ) {
				ldt = lbUtc ? Info.CreationTimeUtc : Info.CreationTime;
			} else if( sender == BtAccess ) {
				ldt = lbUtc ? Info.LastAccessTimeUtc : Info.LastAccessTime;
			} else {
				// Only the four buttons above are wired here; any other sender throws.
				throw new Exception();
			}
			SetDate(ldt, false);
			SetLaFileDateText();
		}
		private void BtOkClick(object sender, EventArgs e)
		{
			// Decides whether a run covers several targets. For example, AllFile with three files
			// is multi, and then the whole form is disabled during the run instead of only the OK
			// button.
			bool lbMulti = false;
			switch( Mode ) {
				case FileDateMode.AllFile: case FileDateMode.AllDir: case FileDateMode.CmdLine:
					lbMulti = Files.Length > 1;
					break;
				case FileDateMode.CmdLineFiles: case FileDateMode.CmdLineBoth:
					lbMulti = true;
					break;
				case FileDateMode.Single: break;
			}

			if( TcFileDate.SelectedTab == TpFolder ) {
				// The pattern is validated only when a match mode is chosen. If validation yields
				// neither an include nor an exclude pattern, the index falls back to 0, meaning no
				// filtering.
				if( CmFoMatch.SelectedIndex > 0 ) {
					string emError;
					if( !IsValidMatch(TbFoMatch.Text, out this.FoPatt, out this.FoPattExc, out emError) ) {
						MBox(this, string.Format(
									"「{0}」の値が不正です。実行できません。\r\n\r\n{1}",
									CmFoMatch.SelectedItem, emError
						));
						return;
					} else {
						this.FoMatchIndex = CmFoMatch.SelectedIndex;
						if( this.FoMatchIndex>0 && this.FoPatt==null && this.FoPattExc==null ) {
							this.FoMatchIndex = 0;
						}
						// Matching is case-insensitive unless the FoCase menu option is set.
						this.FoOptCase = Param.FoCase ? RegexOptions.None : RegexOptions.IgnoreCase;
					}
				}
			}

			Control lcsOk = lbMulti ? (Control)this : BtOk;
			lcsOk.Enabled = false;
			SetFileDate();
			SetLaFileDateText();
			lcsOk.Enabled = true;
		}
		private void TmStatusTick(object sender, EventArgs e)
		{
			ClearStatus();
		}
		private void BtCancelClick(object sender, EventArgs e)
		{
			Close();
		}
		private void CxSimpleCheckedChanged(object sender, EventArgs e)
		{
			SetSimple();
			SetVisibleTsmi();
		}
		private void TmDateTick(object sender, EventArgs e)
		{
			SetPnDataBackColor();
		}
		private void BtFileClick(object sender, EventArgs e)
		{
			// The dialog is shared through UfFindFile.oFileDialog and is created on first use, so
			// its last folder carries over between forms.
			OpenFileDialog lcsFileDialog = UfFindFile.oFileDialog = UfFindFile.oFileDialog ?? new OpenFileDialog();
			lcsFileDialog.Filter           = "すべてのファイル(*.*)|*.*";
			lcsFileDialog.Title            = "日時の元にするファイルを選択します。";
			lcsFileDialog.RestoreDirectory = true;
			lcsFileDialog.Multiselect      = false;
			string lsInitialDir = GetInitialDir();
			if( lsInitialDir != null ) {
				lcsFileDialog.InitialDirectory = lsInitialDir;
			}
			if( lcsFileDialog.ShowDialog(this) != DialogResult.OK ) return;
			TbCopy.Text = lcsFileDialog.FileName;
		}
		/// <summary>
		/// Picks a start folder for the browse dialogs. An empty copy box uses the refreshed
		/// target, an existing file gives its directory, and a folder path gives itself. A missing
		/// path, or any exception such as invalid path characters, yields null.
		/// </summary>
		private string GetInitialDir()
		{
			FileInfo lcoFileInfo;
			string lsInitialDir = null;
			string lsPath = TbCopy.Text.Trim();
			try {
				if( lsPath == "" ) {
					if( Info == null )	return null;
					Info.Refresh();
					lcoFileInfo = Info;
				} else {
					lcoFileInfo = new FileInfo(lsPath);
				}
				if( lcoFileInfo.Exists ) {
					lsInitialDir = lcoFileInfo.DirectoryName;
				}else{
					var leAttributes = lcoFileInfo.Attributes;
					if( leAttributes != ceNotExists && leAttributes.HasFlag(FileAttributes.Directory) )  lsInitialDir = lcoFileInfo.FullName;
				}
			} catch {
				return null;
			}
			return lsInitialDir;
		}
		private void BtFolderClick(object sender, EventArgs e)
		{
			FolderBrowserDialog lcsFolderDialog = UfFindFile.oFolderDialog = UfFindFile.oFolderDialog ?? new FolderBrowserDialog();
			lcsFolderDialog.Description = "日時の元にするフォルダを選択します。";
			string lsInitialDir = GetInitialDir();
			if( lsInitialDir != null ) {
				lcsFolderDialog.SelectedPath = lsInitialDir;
			}
			if( lcsFolderDialog.ShowDialog(this) != DialogResult.OK ) return;
			TbCopy.Text = lcsFolderDialog.SelectedPath;
		}

		private void ControlDragEnter(object sender, DragEventArgs e)
		{
			// The second argument is true only for the target labels LaDir and LaFile.
			UfFindFile.ControlDragEnter(e, sender==LaDir || sender==LaFile);
		}
		private void TbCopyDragDrop(object sender, DragEventArgs e)
		{
			string lsPath;
			IDataObject data = e.Data;
			// Text from the main form arrives wrapped in quotes, which are stripped; for example
			// "a.txt" in quotes becomes a.txt. The drop is ignored unless that path exists.
			if( data.GetDataPresent(typeof(string)) ) {
				// TfMain から		"\"" + tb.Text + "\""
				lsPath = (string)e.Data.GetData( typeof(string) );
				if(  lsPath.StartsWith( "\"" ))	lsPath = lsPath.Substring(1);
				if(  lsPath.EndsWith(   "\"" ))	lsPath = lsPath.Substring(0, lsPath.Length - 1);
				if( !File.Exists(lsPath) && !Directory.Exists(lsPath) )	return;
			} else if( data.GetDataPresent(DataFormats.FileDrop) ) {
				// エクスプローラから
				lsPath = ((string[])e.Data.GetData( DataFormats.FileDrop, false ))[0];
			} else {
				return;
			}
			TbCopy.Text = lsPath;
			Param.DragDrop = true;
		}
		private void TbCopyTextChanged(object sender, EventArgs e)
		{
			if( IgnoreEvent ) return;
			if( ExistsTarget() ) {
				SetLaFileDateText();
			} else {
				// All six outputs are discarded, so the call is made only for its other effects
				// when no target exists.
				GetCopy(out _, out _,out _,out _, out _,out _);
			}
			SetEnabledBtOk();
		}
		private void UfFileDateKeyUp(object sender, KeyEventArgs e)
		{
			if( e.KeyData == Keys.F1 ) {
				ShowHelp();
			}
		}

		/// <summary>
		/// On the copy tab, the load menu shows the copy source's three timestamps in its item
		/// texts. It is disabled, with the date error as its tooltip, when the source is missing or
		/// has a date error.
		/// </summary>
		private void CmsOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Keys leModifierKeys = Control.ModifierKeys;
			if( TcFileDate.SelectedTab == TpCopy ) {
				GetCopy(out bool lbExists, out DateTime ldtMD,out DateTime ldtCD,out DateTime ldtAD, out string lsDateError,out _);
				bool lbEnab = lbExists && lsDateError == null;
				this.TsmiLoadManual.Enabled = lbEnab;
				this.TsmiLoadManual.ToolTipText = lsDateError;
				this.TsmiModify.Text = (lbEnab ? DateStr(ldtMD) +" " : null)+ "更新日時 (&M)";
				this.TsmiCreate.Text = (lbEnab ? DateStr(ldtCD) +" " : null)+ "作成日時 (&C)";
				this.TsmiAccess.Text = (lbEnab ? DateStr(ldtAD) +" " : null)+ "アクセス日時 (&A)";
			}
			// Holding Shift while opening reveals the development menu in the development
			// environment and always shows the test item.
			bool lbShift = leModifierKeys.HasFlag(Keys.Shift);
			if( !TsmiDev.Visible && bDevEnv && lbShift ) {
				SetDevVisible(true);
			}
			TsmiTestU.Visible = CxTest.Visible || CxTest.Checked || lbShift;
		}
	}
}
