/*
 * Declares the main search form's constants and fields, its constructor, and the file-search
 * routine bListFile. The constructor registers this form with Find, UfFileDate and
 * UfFileDateTarget, restores window size and position, attaches sorters and column layout to the
 * list views, fills the history combo boxes, and maps stored dates, sizes, counts and attributes
 * onto their controls. IgnoreChange stays true during this setup and is cleared only near the end.
 * bListFile follows the same sequence as the folder searches (validate on the UI thread, search,
 * then record history), with extra file-size checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using M		= Library.MsgBoxA;
using Library;
using System.Linq;

namespace NsFindFile {
	public partial class UfFindFile : Form {
		internal const string	csDateFmt		= "yyyy/MM/dd HH:mm:ss";
		internal const string	csDateFmtF		= "yyyy/MM/dd HH:mm:ss.fff";
		internal const string	csTimeFmt		= "HH:mm:ss";
		/// <summary>
		/// Lists the candidate separators between the name pattern and the exclusion pattern;
		/// Param.oSetgs.iExcept indexes this string, and cmExcept lists the characters in the same
		/// order.
		/// </summary>
		internal const string	csExcept		= ";:#%&=~_∥‡§※±÷◯△▽□◇●▲▼■◆";
		internal const EExecute	ceExeNone		= (EExecute)(-1);
		private ComboBox[]oaCmName;
		/// <summary>
		/// These are captured from the design layout in the constructor: the list view's top, and
		/// how much wider and taller the client area is than the list view.
		/// </summary>
		private readonly int LvTop, LvWidthD, LvHeightD;
		private readonly CheckBox[] CxFileAttrs, CxDirAttrs;
		/// <summary>
		/// Holds the byte count of one unit of the selected size unit, set by SetFileSizeMulti; it
		/// is static, so all instances share it.
		/// </summary>
		private static decimal FileSizeMulti;
		internal Library.NativeMethods.RECT	RcExfDif;
		internal static System.TimeZoneInfo	TzInfo;
		private OpenFileDialog	oExportFileDialog	= new OpenFileDialog();
		internal	Find.FindParam	oFileParam	= new Find.FindParam();
		internal	Find.FindParam	oDirParam	= new Find.FindParam();
		internal	Find.FindParam	oUpdateParam= new Find.FindParam();
		private bool			bMenuShortCut	= true;
		internal bool			bCheckBox	= true;
		private FileInfo[]		oFileInfo	= new FileInfo[1];
		private DirectoryInfo[]	oDirInfo	= new DirectoryInfo[1];
		private bool			bWriteIni	= true;
		/// <summary>
		/// Starts true so change handlers fired while the constructor fills the controls are
		/// ignored; the constructor clears it near its end, and UpdateHistory raises it briefly.
		/// </summary>
		private bool			IgnoreChange= true;
		private int				iCmItemH;
		private System.Threading.Thread			oThread;
		internal UfFindFile.LvFileComparer			oFileSorter;
		internal UfFindFile.LvDirComparer			oDirSorter;
		internal UfFindFile.LvUpdateComparer		oUpdateSorter;
		private bool			bNudListUpdateTip;
		private bool Resizing = false;

		#region // コンポーネント フィールド //
		private System.ComponentModel.IContainer components;
		private Button btFileOpen;
		private Label laFileSts;
		private ColumnHeader chName;
		private ColumnHeader chDir;
		private ColumnHeader chLastWrite;
		private ColumnHeader chCreate;
		private ColumnHeader chSize;
		internal ListView lvFile;
		private TextBox tbFileDir;
		private CheckBox cxFileSubDir;
		private Button btFileStart;
		private Button btName;
		private Label laFileDir;
		private Button btDir;
		internal ComboBox cmFileName;
		private TabPage pgFile;
		private TabPage pgDir;
		private Button btDirOpen;
		internal ListView lvDir;
		private ColumnHeader chDirName;
		private ColumnHeader chDirDir;
		private ColumnHeader chDirLastWrite;
		private ColumnHeader chDirCreate;
		private Label laDirSts;
		internal ComboBox cmDirName;
		private Button btDirDir;
		private Button btDirName;
		private Button btDirStart;
		private Label laDirDir;
		private Label laDirName;
		private CheckBox cxDirSubDir;
		private TextBox tbDirDir;
		private TabPage pgError;
		private ColumnHeader chErDate;
		private ColumnHeader chErDir;
		private ColumnHeader chErDesc;
		private Button btErrorOpen;
		private ColumnHeader chDirDirs;
		private ColumnHeader chDirFiles;
		private ContextMenuStrip ctMenuStrip;
		private ToolStripMenuItem dummyToolStripMenuItem;
		internal ListView lvError;
		private Label laFileName;
		internal DateTimePicker dtpFileBefore;
		internal CheckBox cxFileBefore;
		internal CheckBox cxFileAfter;
		internal DateTimePicker dtpFileAfter;
		internal CheckBox cxDirBefore;
		internal CheckBox cxDirAfter;
		internal DateTimePicker dtpDirAfter;
		internal DateTimePicker dtpDirBefore;
		internal CheckBox cxFileCreate;
		internal CheckBox cxFileWrite;
		internal CheckBox cxDirCreate;
		internal CheckBox cxDirWrite;
		private TabPage pgUpdate;
		internal ComboBox cmUpdateName;
		private Button btUpdateOpen;
		private Button btUpdateDir;
		private Label laUpdateSts;
		private Button btUpdateName;
		private Button btUpdateStart;
		internal ListView lvUpdate;
		private ColumnHeader chUpdSub;
		private ColumnHeader chUpdFileWrite;
		private ColumnHeader chUpdFileWriteDate;
		private ColumnHeader chUpdFileCreate;
		private ColumnHeader chUpdFileCreateDate;
		private ColumnHeader chUpdDirWrite;
		private ColumnHeader chUpdDirWriteDate;
		private ColumnHeader chUpdDirCreate;
		private ColumnHeader chUpdDirCreateDate;
		private Label laUpdateDir;
		private Label laUpdateName;
		private TextBox tbUpdateDir;
		private CheckBox cxUpdateSubDir;
		internal Label laError;
		internal TabControl taFind;
		private TextBox tbExclude;
		private Label laExclude;
		private TabPage pgSettings;
		private Label laStatus;
		internal ComboBox cmStatus;
		internal CheckBox cxSortFind;
		internal CheckBox cxExportParam;
		internal CheckBox cxDelimLf;
		internal CheckBox cxAbsPath;
		internal CheckBox cxRestoreLoc;
		private Label laListUnit;
		private Label laListUpdate;
		internal System.Windows.Forms.Timer tmListView;
		private Label laDateFmt;
		internal ComboBox cmDateFmt;
		private Button btReset;
		private ColumnHeader chAttr;
		private ColumnHeader chDirAttr;
		internal CheckBox cxDayWeek;
		private Label laAttribute;
		internal ComboBox cmAttribute;
		internal ToolTip ttRegex;
		internal ToolTip ttListUpdate;
		internal CheckBox cxErrorDialog;
		internal CheckBox cxCase;
		private ColumnHeader chErInfo;
		private Label laExcept;
		internal ComboBox cmExcept;
		internal CheckBox cxFileSize;
		internal CheckBox cxFileSizeLe;
		private ComboBox cmFileSize;
		internal CheckBox cxFileSizeGe;
		internal CheckBox cxFileAttr;
		internal CheckBox cxFileR;
		internal CheckBox cxFileI;
		internal CheckBox cxFileO;
		internal CheckBox cxFileC;
		internal CheckBox cxFileP;
		internal CheckBox cxFileT;
		internal CheckBox cxFileA;
		internal CheckBox cxFileS;
		internal CheckBox cxFileH;
		internal CheckBox cxFileE;
		internal CheckBox cxAddMatch;
		private Panel pnAddMatch;
		internal ToolTip ttGeneral;
		internal CheckBox cxFileL;
		private Panel pnDirAddMatch;
		internal CheckBox cxDirL;
		internal CheckBox cxDirItems;
		internal CheckBox cxDirE;
		internal CheckBox cxDirI;
		internal CheckBox cxDirO;
		internal CheckBox cxDirC;
		internal CheckBox cxDirLe;
		internal CheckBox cxDirP;
		internal CheckBox cxDirGe;
		internal CheckBox cxDirT;
		internal CheckBox cxDirR;
		internal CheckBox cxDirA;
		internal CheckBox cxDirAttr;
		internal CheckBox cxDirS;
		internal CheckBox cxDirH;
		private ComboBox cmDirItems;
		internal CheckBox cxChangeAttr;
		private Panel PnSep00;
		internal CheckBox CxListPossible;
		private ContextMenuStrip CtExecute;
		private ToolStripMenuItem TsmiOpen;
		private ToolStripMenuItem TsmiDelete;
		private ToolStripMenuItem TsmiShell;
		private ToolStripMenuItem TsmiExeA;
		private ToolStripMenuItem TsmiExeB;
		private ToolStripMenuItem TsmiExeC;
		private ToolStripMenuItem TsmiFolder;
		private ToolStripMenuItem TsmiSetDate;
		private ToolStripMenuItem TsmiPath;
		private ToolStripSeparator Tss1;
		private ToolStripMenuItem TsmiHistory;
		private ToolStripMenuItem TsmiLine;
		private ToolStripSeparator Tss0;
		private Library.NumericUpDownB nudFileSizeGe;
		private Library.NumericUpDownB nudFileSizeLe;
		private Library.NumericUpDownB nudDirGe;
		private Library.NumericUpDownB nudDirLe;
		internal Library.NumericUpDownB nudListUpdate;
		#endregion コンポーネント フィールド

		public UfFindFile(out bool bError) {
			// bError starts true and is cleared only after every setup step has run.
			bError = true;
			InitializeComponent();
			FindFile.SetForDpiScalingIf(this, false);
			Find.oUfFindFile = this;
			oaCmName = new ComboBox[]{ cmFileName, cmDirName, cmUpdateName };
			UfFileDate.oFindFile			= this;
			UfFileDateTarget.oFindFile		= this;
			// The designer size becomes the minimum size, so a restored size below it is raised to
			// that minimum.
			MinimumSize = Size;
			// Both arrays list the attribute boxes in the same order, so a given position refers
			// to the same attribute for files and for folders.
			CxFileAttrs = new CheckBox[]{ cxFileR, cxFileH, cxFileS, cxFileA, cxFileT, cxFileP, cxFileL, cxFileC, cxFileO, cxFileI, cxFileE };
			CxDirAttrs = new CheckBox[]{ cxDirR, cxDirH, cxDirS, cxDirA, cxDirT, cxDirP, cxDirL, cxDirC, cxDirO, cxDirI, cxDirE };
			foreach(CheckBox oCheck in new CheckBox[]{ cxDirT, cxDirP, cxDirO }) {
				oCheck.Tag	= false;
			}
			LvTop	= lvFile.Top;
			// LvWidthD and LvHeightD are the margins around lvFile at design size; both condition
			// panels are placed 3 pixels above the list view's top.
			LvWidthD = ClientSize.Width - lvFile.Width; LvHeightD = ClientSize.Height - lvFile.Height;
			pnAddMatch.Top = LvTop - 3;
			pnDirAddMatch.Top = LvTop - 3;
			// An empty saved rectangle keeps the designer size. The location is restored only when
			// that setting is on, after FindFile.AdjustLoc adjusts it, and StartPosition must be
			// Manual for Location to take effect.
			if(!Param.oFormRect.IsEmpty) {
				Size = Param.oFormRect.Size;
				if(Param.oSetgs.bRestoreLoc) {
					System.Drawing.Point Loc = Param.oFormRect.Location;
					FindFile.AdjustLoc(ref Loc, Size);
					StartPosition	= System.Windows.Forms.FormStartPosition.Manual;
					Location		= Loc;
				}
			}
			// Each sorter compares over the matching Find result list and starts with the saved
			// sort column and direction.
			oFileSorter = new UfFindFile.LvFileComparer(lvFile, Find.loFileInfo);
			oDirSorter = new UfFindFile.LvDirComparer(lvDir, Find.loDirInfo);
			oUpdateSorter = new UfFindFile.LvUpdateComparer(lvUpdate, Find.loUpdateInfo);
			oFileSorter.SetParam(Param.LvFile.SortCol, Param.LvFile.Ascending);
			oDirSorter.SetParam(Param.LvDir.SortCol, Param.LvDir.Ascending);
			oUpdateSorter.SetParam(Param.LvUpdate.SortCol, Param.LvUpdate.Ascending);
			lvFile.ListViewItemSorter	= oFileSorter;
			lvDir.ListViewItemSorter	= oDirSorter;
			lvUpdate.ListViewItemSorter= oUpdateSorter;
			SetListViewColum(lvFile, Param.LvFile.ColIndex, Param.LvFile.ColWidth);
			SetListViewColum(lvDir, Param.LvDir.ColIndex, Param.LvDir.ColWidth);
			SetListViewColum(lvUpdate, Param.LvUpdate.ColIndex, Param.LvUpdate.ColWidth);
			SetListViewColum(lvError, Param.LvError.ColIndex, Param.LvError.ColWidth);
			#region // コンポーネント //
			// History entries come from the lists loaded with the settings, in stored order;
			// UpdateHistory later puts the newest first.
			cmFileName.Items.AddRange( Param.loHistFile.ToArray() );
			cmDirName.Items.AddRange( Param.loHistDir.ToArray() );
			cmUpdateName.Items.AddRange( Param.loHistUpdt.ToArray() );
			laFileSts.Text		= "";											// ファイル  ステータス
			laDirSts.Text		= "";											// フォルダ  ステータス
			laUpdateSts.Text	= "";											// 更新    ステータス
			laError.Text		= "";											// エラー    ステータス
			oExportFileDialog.Title = CMy.Name + " 検索結果を記入するファイルを指定してください。";
			oExportFileDialog.CheckFileExists = false;
			oExportFileDialog.Filter = "テキスト・ファイル (*.txt;*.tsv;*.dat)|*.txt;*.tsv;*.dat|すべてのファイル(*.*)|*.*";
			DateTime dtStart	= DateTimePicker.MinimumDateTime;
			DateTime dtNow		= DateTime.Now;
			cxFileWrite.Checked		= Param.oFndFileDt.bWrite;
			cxFileCreate.Checked	= Param.oFndFileDt.bCreate;
			// A stored date equal to DateTimePicker.MinimumDateTime is treated as unset and
			// replaced by the current time.
			dtpFileBefore.Value		= Param.oFndFileDt.dtBefore == dtStart ? dtNow : Param.oFndFileDt.dtBefore;
			dtpFileAfter.Value		= Param.oFndFileDt.dtAfter  == dtStart ? dtNow : Param.oFndFileDt.dtAfter;
			cxFileBefore.Checked	= Param.oFndFileDt.bBefore;
			cxFileAfter.Checked		= Param.oFndFileDt.bAfter;
			// The check boxes are set before this call, so the pickers' enabled state matches
			// them.
			cxFileDateChanged();																// 日付比較
			cxDirWrite.Checked		= Param.oFndDirDt.bWrite;
			cxDirCreate.Checked		= Param.oFndDirDt.bCreate;
			dtpDirBefore.Value		= Param.oFndDirDt.dtBefore == dtStart ? dtNow : Param.oFndDirDt.dtBefore;
			dtpDirAfter.Value		= Param.oFndDirDt.dtAfter  == dtStart ? dtNow : Param.oFndDirDt.dtAfter;
			cxDirBefore.Checked		= Param.oFndDirDt.bBefore;
			cxDirAfter.Checked		= Param.oFndDirDt.bAfter;
			cxDirDateChanged();																// 日付比較
			cxFileSize.Checked		= Param.bFileSize;
			cmFileSize.SelectedIndex= (int)Param.FileSizeUnit;
			SetFileSizeMulti(Param.FileSizeUnit);
			// Sizes are stored in bytes, with the sign as the on/off flag: the box shows the
			// magnitude divided by the unit, and the check is ticked only for a positive value.
			// For example, FileSizeLe -2048 with unit KB shows 2 with the box unticked.
			nudFileSizeLe.SetValue(Math.Abs(Param.FileSizeLe) / FileSizeMulti);
			nudFileSizeGe.SetValue(Math.Abs(Param.FileSizeGe) / FileSizeMulti);
			cxFileSizeLe.Checked	= Param.FileSizeLe > 0;
			cxFileSizeGe.Checked	= Param.FileSizeGe > 0;
			SetCheckStateAttr(cxFileAttr, Param.FileAttr);
			SetCxAttr(true);																// ファイルの属性
			cxDirItems.Checked		= Param.bDirItems;
			cmDirItems.SelectedIndex= Param.DirItemsKind;
			// Folder item counts use the same sign rule without a unit: DirItemsGe 5 shows 5
			// ticked, -5 shows 5 unticked, and 0 shows 0 unticked.
			nudDirLe.SetValue(Math.Abs(Param.DirItemsLe));
			nudDirGe.SetValue(Math.Abs(Param.DirItemsGe));
			cxDirLe.Checked			= Param.DirItemsLe > 0;
			cxDirGe.Checked			= Param.DirItemsGe > 0;
			SetCheckStateAttr(cxDirAttr, Param.DirAttr);
			SetCxAttr(false);																// ディレクトリの属性
			SetEnabledFileSize();
			SetEnabledDirItems();
			SetEnabledFileAttr();															// 「ファイルの属性」で選択
			SetEnabledDirAttr();															// 「フォルダの属性」で選択
			Param.Setgs Setgs = Param.oSetgs;
			ResetCheckBox(cxAbsPath, Setgs.bAbsPath);
			ResetCheckBox(cxDelimLf, Setgs.bDelimLf);
			ResetCheckBox(cxExportParam, Setgs.bExportParam);
			ResetCheckBox(cxRestoreLoc, Setgs.bRestoreLoc);
			ResetCheckBox(cxCase, Setgs.bCaseSensitive);
			ResetCheckBox(cxErrorDialog, Setgs.bErrorDialog);
			ResetCheckBox(CxListPossible, Setgs.bListPossible);
			ResetCheckBox(cxAddMatch, Setgs.bAddMatch);
			ResetCheckBox(cxChangeAttr, Setgs.bChangeAttr);
			SetAddMatch();
			if(cmStatus.SelectedIndex != (int)Setgs.eStsLoc) {
				cmStatus.SelectedIndex = (int)Setgs.eStsLoc;
			}
			if(cmDateFmt.SelectedIndex != Setgs.iDateFmt) {
				cmDateFmt.SelectedIndex = Setgs.iDateFmt;
			}
			if(cxDayWeek.Checked != Setgs.bDayWeek) {
				cxDayWeek.Checked = Setgs.bDayWeek;
			}
			if(nudListUpdate.Value != Setgs.dListRate) {
				nudListUpdate.Value		= Setgs.dListRate;
			}
			cmAttribute.SelectedIndex	= (int)Setgs.eAttributes;
			// Each separator is shown with a leading space; the selected index is the same iExcept
			// that SplitNameAndExcept and SetTooltipRegex use.
			string[] loExcept = new string[csExcept.Length];
			for(int iPos=0; iPos<csExcept.Length; iPos++) {
				loExcept[iPos] = string.Format(" {0}", csExcept[iPos]);
			}
			cmExcept.Items.AddRange(loExcept);
			cmExcept.SelectedIndex = Setgs.iExcept;
			SetTooltipRegex();
			ttRegex.Active			= Param.bTtRegex;
			// Delays up to Int16.MaxValue go straight to AutoPopDelay; larger ones go through
			// AutomaticDelay, which sets AutoPopDelay to ten times its value. For example, 50000
			// becomes AutomaticDelay 5000, giving AutoPopDelay 50000, and integer division drops
			// any last digit.
			if(Param.iTtRegex <= Int16.MaxValue) {
				ttRegex.AutoPopDelay= Param.iTtRegex;
			} else {
				ttRegex.AutomaticDelay = Param.iTtRegex / 10;
			}
			// レート       ツールチップ
			string s = "注意\n" + Regex.Replace(laListUpdate.Text, "\\(&.\\)", "") + "を 0 にすると 1 行ごとに表示を\n更新します。その結果、検索速度が低下します。";
			// The warning text reuses the label text, with any mnemonic of the form "(&X)" removed
			// by the regex.
			ttListUpdate.SetToolTip(nudListUpdate, s);
			// As in laListUpdate_DoubleClick, the warning is active only when it is enabled and
			// the rate is 0.
			ttListUpdate.Active = Param.bTtListUpdate && nudListUpdate.Value == 0;
			if(Param.iTtListUpdate <= Int16.MaxValue) {
				ttListUpdate.AutoPopDelay = Param.iTtListUpdate;
			} else {
				ttListUpdate.AutomaticDelay = Param.iTtListUpdate / 10;
			}
			SetTooltipCxAttr();
			// A status rate of 0 or less adds a tooltip to the rate label naming
			// ufStatus.ciStatusRateMin as the lower limit.
			if(Param.iStatusRate <= 0) {
				s = string.Format("今の設定ではステータス更新周期も同じ\r\n但し最小は {0} ミリ秒に制限", ufStatus.ciStatusRateMin);
				ttGeneral.SetToolTip(laListUpdate, s);
			}

			#endregion コンポーネント
			PrepareExe();													// 実行キー
			// From here on, change handlers respond normally.
			IgnoreChange = false;
			bError = false;
		}
		private static void SetFileSizeMulti(ESizeUnit unit){
			FileSizeMulti = GetFileSizeMulti(unit);
		}
		/// <summary>
		/// Units are powers of 1024: KB is 1024, MB 1024², GB 1024³ and TB 1024⁴; any other value
		/// returns 0.
		/// </summary>
		private static decimal GetFileSizeMulti(ESizeUnit unit){
			switch(unit) {
				case ESizeUnit.TB:		return 1099511627776;
				case ESizeUnit.GB:		return 1073741824;
				case ESizeUnit.MB:		return 1048576;
				case ESizeUnit.KB:		return 1024;
				case ESizeUnit.Byte:	return 1;
			}
			return 0;
		}
		/// <summary>
		/// The loop runs over iColIndex, so iColWidth and the column collection need at least as
		/// many entries; a negative width leaves the designer width in place.
		/// </summary>
		private void SetListViewColum(ListView oListView, int[] iColIndex, int[] iColWidth) {
			for(int iPos = 0; iPos < iColIndex.Length; iPos++) {
				oListView.Columns[iPos].DisplayIndex = iColIndex[iPos];
				int iWidth	= iColWidth[iPos];
				if(iWidth >= 0) {
					oListView.Columns[iPos].Width = iWidth;
				}
			}
		}
		private void ResetCheckBox(CheckBox oCheck, bool bChecked) {
			if(oCheck.Checked != bChecked) {
				oCheck.Checked = bChecked;
			}
		}

		//============================================================== 【 ファイルを検索 】
		private bool bListFile() {
			// bListFile validates the file tab on the UI thread through Invoke, fills oFileParam,
			// runs Find.bFindFile with it, and adds the entry to cmFileName's history only after a
			// successful search.
			dlgBool Dlg = delegate(){ 
				// 正規表現チェック
				if(!bRegexIsValid(cmFileName)) {
					return false;
				}
				// 格納フォルダチェック
				string sDir = tbFileDir.Text;
				if(sDir == "") {
					if(Param.oRun.eAtError == Param.AtError.Dialog) {
						tbFileDir.Focus();
						MsgBoxA.MBox(this, "フォルダを指定してください。");
					}
					return false;
				}
				if(!Directory.Exists(sDir)) {
					if(Param.oRun.eAtError == Param.AtError.Dialog) {
						tbFileDir.Focus();
						MsgBoxA.MBox(this, "フォルダが見つかりません。\r\n" + sDir);
					}
					return false;
				}
				// ファイル 日時
				if(cxFileWrite.Checked || cxFileCreate.Checked) {
					if(!cxFileBefore.Checked && !cxFileAfter.Checked) {
						if(Param.oRun.eAtError == Param.AtError.Dialog) {
							cxFileWrite.Focus();
							MsgBoxA.MBox(this, "ファイル日時の検索が指定されていますが、「" + cxFileBefore.Text + "」「" + cxFileAfter.Text + "」共に指定がありません。");
						}
						return false;
					}
					if(cxFileBefore.Checked && cxFileAfter.Checked && dtpFileBefore.Value < dtpFileAfter.Value) {
						if(Param.oRun.eAtError == Param.AtError.Dialog) {
							dtpFileBefore.Focus();
							MsgBoxA.MBox(this, "ファイル日時の「" + cxFileBefore.Text + "」か「" + cxFileAfter.Text + "」の指定に誤りがあります。\r\nこの指定では、該当するファイルはありえません。");
						}
						return false;
					}
				}
				// ファイルのサイズ
				if(cxAddMatch.Checked && cxFileSize.Checked) {
					// Size limits apply only when additional conditions are on and the size box is
					// ticked, and at least one of the two bounds must then be ticked.
					if(!cxFileSizeLe.Checked && !cxFileSizeGe.Checked) {
						if(Param.oRun.eAtError == Param.AtError.Dialog) {
							cxFileSize.Focus();
							MsgBoxA.MBox(this, "「" + cxFileSize.Text + "」の検索が指定されていますが、「" + cxFileSizeLe.Text + "」「" + cxFileSizeGe.Text + "」共に指定がありません。");
						}
						return false;
					}
					// Both values are compared as long byte counts: FileSizeLe below FileSizeGe,
					// for example 1024 and 2048, is refused as impossible, while equal values
					// pass.
					if(cxFileSizeLe.Checked && cxFileSizeGe.Checked && (long)Param.FileSizeLe < (long)Param.FileSizeGe) {
						if(Param.oRun.eAtError == Param.AtError.Dialog) {
							nudFileSizeLe.Focus();
							MsgBoxA.MBox(this, "「" + cxFileSize.Text + "」の「" + cxFileSizeLe.Text + "」か「" + cxFileSizeGe.Text + "」の指定に誤りがあります。\r\nこの指定では、該当するファイルはありえません。");
						}
						return false;
					}
					// The message treats a ticked FileSizeGe of 0 as matching every file, so the
					// search is refused.
					if(cxFileSizeGe.Checked && (long)Param.FileSizeGe == 0) {
						if(Param.oRun.eAtError == Param.AtError.Dialog) {
							cxFileSize.Focus();
							MsgBoxA.MBox(this, "「" + cxFileSize.Text + "」の検索が指定されていますが、「" + cxFileSizeGe.Text + "」の値に 0（全てに合致）が指定されています。");
						}
						return false;
					}
				}
				// ファイルの属性
				if(cxAddMatch.Checked && cxFileAttr.CheckState != CheckState.Unchecked && Param.FileAttrSet == 0 && Param.FileAttrUnset == 0) {
					if(Param.oRun.eAtError == Param.AtError.Dialog) {
						cxFileAttr.Focus();
						MsgBoxA.MBox(this, "「" + cxFileAttr.Text + "」の検索が指定されていますが、「設定されている属性」「非設定の属性」共に指定がひとつもありません。");
					}
					return false;
				}
				// パラメータ
				long lSizeLe = -1, lSizeGe = -1;
				System.IO.FileAttributes FileAttrSet = 0, FileAttrUnset = 0;
				EFindAttr eAttr = EFindAttr.Off;
				// As in bListDirectory, the bounds start at -1 and the attribute filter at Off,
				// and values are copied from Param only for enabled options.
				if(cxAddMatch.Checked) {
					if(cxFileSize.Checked) {
						if(cxFileSizeLe.Checked) {
							lSizeLe = (long)Param.FileSizeLe;
						}
						if(cxFileSizeGe.Checked) {
							lSizeGe = (long)Param.FileSizeGe;
						}
					}
					eAttr = Param.FileAttr;
					if(eAttr != EFindAttr.Off) {
						FileAttrSet = Param.FileAttrSet;
						FileAttrUnset = Param.FileAttrUnset;
					}
				}
				// cmFileSize.SelectedIndex passes the size unit; the null fills the exclusion-text
				// slot that only the subfolder tab uses.
				oFileParam.Set(
					cmFileName, tbFileDir, cxFileSubDir,
					cxFileWrite, cxFileCreate, dtpFileBefore, dtpFileAfter, cxFileBefore, cxFileAfter,
					null, cmFileSize.SelectedIndex,lSizeLe, lSizeGe, eAttr, FileAttrSet, FileAttrUnset
				);
				ReadFindFileDate();
				return true;
			};
			
			
			
			if(!(bool)Invoke(Dlg) ) {
				return false;
			}
			// A false result from Find.bFindFile skips the history update.
			if(!Find.bFindFile(oFileParam, this, laFileSts, true)) {
				return false;
			}
			dlgVoid Dlg2 = delegate() {
				UpdateHistory(cmFileName, oFileParam);				//「ファイル名」窓内履歴も更新
			};
			Invoke(Dlg2);
			return true;
		}
	}
}
