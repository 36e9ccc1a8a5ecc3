using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NsFindFile;
using Library;

namespace NsFindFile {
   #region  UfFileDate
   //======================================================
   internal partial class UfFileDate :Form {
      private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.DtpDate = new System.Windows.Forms.DateTimePicker();
      this.LaModify = new System.Windows.Forms.Label();
      this.CxModify = new System.Windows.Forms.CheckBox();
      this.CxCreate = new System.Windows.Forms.CheckBox();
      this.CxAccess = new System.Windows.Forms.CheckBox();
      this.LaCreate = new System.Windows.Forms.Label();
      this.LaAccess = new System.Windows.Forms.Label();
      this.BtNow = new System.Windows.Forms.Button();
      this.BtModify = new System.Windows.Forms.Button();
      this.BtCreate = new System.Windows.Forms.Button();
      this.BtAccess = new System.Windows.Forms.Button();
      this.BtOk = new System.Windows.Forms.Button();
      this.BtCancel = new System.Windows.Forms.Button();
      this.LaLoad = new System.Windows.Forms.Label();
      this.LaFile = new System.Windows.Forms.Label();
      this.CxCurrent = new System.Windows.Forms.CheckBox();
      this.CxUpDown = new System.Windows.Forms.CheckBox();
      this.CxZero = new System.Windows.Forms.CheckBox();
      this.TbDate = new System.Windows.Forms.TextBox();
      this.PnTbDate = new System.Windows.Forms.Panel();
      this.LaDir = new System.Windows.Forms.Label();
      this.CxSimple = new System.Windows.Forms.CheckBox();
      this.TmDate = new System.Windows.Forms.Timer(this.components);
      this.PnDate = new System.Windows.Forms.Panel();
      this.NudTicks = new Library.NumericUpDownB();
      this.NudBinary = new Library.NumericUpDownB();
      this.LaUtc = new Library.LabelA();
      this.LaBinary = new Library.LabelA();
      this.LaTicks = new Library.LabelA();
      this.LaCopyInf = new System.Windows.Forms.Label();
      this.TbCopy = new System.Windows.Forms.TextBox();
      this.BtFolder = new System.Windows.Forms.Button();
      this.BtFile = new System.Windows.Forms.Button();
      this.LaCopyFrom = new System.Windows.Forms.Label();
      this.Cms = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.TsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiCopyFrom = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiLoadManual = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiModify = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiCreate = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiAccess = new System.Windows.Forms.ToolStripMenuItem();
      this.Tss0 = new System.Windows.Forms.ToolStripSeparator();
      this.TsmiTextBox = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiUtc = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiHex = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiFileTime = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiFoCase = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiFoDelim = new System.Windows.Forms.ToolStripMenuItem();
      this.Tss1 = new System.Windows.Forms.ToolStripSeparator();
      this.TsmiPosition = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiPosParent = new System.Windows.Forms.ToolStripMenuItem();
      this.Tss00 = new System.Windows.Forms.ToolStripSeparator();
      this.TsmiPosMouseRB = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiPosMouseLB = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiPosMouseC = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiPosLast = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiPosWindows = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiTestU = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiOkToClose = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiFormat = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiReset = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiShowHelp = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiNew = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiExit = new System.Windows.Forms.ToolStripMenuItem();
      this.Tss2 = new System.Windows.Forms.ToolStripSeparator();
      this.TsmiDev = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiTest = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiNud = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiAutoHex = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiExcept = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiClearTgt = new System.Windows.Forms.ToolStripMenuItem();
      this.TsmiClearCopySrc = new System.Windows.Forms.ToolStripMenuItem();
      this.CxTest = new System.Windows.Forms.CheckBox();
      this.TtGeneral = new System.Windows.Forms.ToolTip(this.components);
      this.RbAuto = new System.Windows.Forms.RadioButton();
      this.RbModify = new System.Windows.Forms.RadioButton();
      this.RbDigitized = new System.Windows.Forms.RadioButton();
      this.RbOriginal = new System.Windows.Forms.RadioButton();
      this.RbManual = new System.Windows.Forms.RadioButton();
      this.CxFNameUtc = new System.Windows.Forms.CheckBox();
      this.CxFNameCul = new System.Windows.Forms.CheckBox();
      this.LaFNameFmtE = new System.Windows.Forms.Label();
      this.NudFNameE = new Library.NumericUpDownB();
      this.BtRefresh = new System.Windows.Forms.Button();
      this.CxFoWithFolder = new System.Windows.Forms.CheckBox();
      this.LaFoMulti = new Library.LabelA();
      this.CmFoMatch = new System.Windows.Forms.ComboBox();
      this.CxOfsDecPoint = new System.Windows.Forms.CheckBox();
      this.RbOfsSub = new System.Windows.Forms.RadioButton();
      this.RbOfsAdd = new System.Windows.Forms.RadioButton();
      this.CxFoSub = new System.Windows.Forms.CheckBox();
      this.LaStatus = new System.Windows.Forms.Label();
      this.TmStatus = new System.Windows.Forms.Timer(this.components);
      this.LaFNameF = new System.Windows.Forms.Label();
      this.LaFNameFmt = new System.Windows.Forms.Label();
      this.LaFName = new System.Windows.Forms.Label();
      this.TbFName = new System.Windows.Forms.TextBox();
      this.TcFileDate = new System.Windows.Forms.TabControl();
      this.TpManual = new System.Windows.Forms.TabPage();
      this.TpCopy = new System.Windows.Forms.TabPage();
      this.PnCopy = new System.Windows.Forms.Panel();
      this.LaCpA = new System.Windows.Forms.Label();
      this.LaCpM = new System.Windows.Forms.Label();
      this.LaCpC = new System.Windows.Forms.Label();
      this.LaCpAD = new System.Windows.Forms.Label();
      this.LaCpMD = new System.Windows.Forms.Label();
      this.LaCpCD = new System.Windows.Forms.Label();
      this.TpExif = new System.Windows.Forms.TabPage();
      this.LaExifOrg = new System.Windows.Forms.Label();
      this.LaExifDig = new System.Windows.Forms.Label();
      this.LaExifMod = new System.Windows.Forms.Label();
      this.CxExifShow = new System.Windows.Forms.CheckBox();
      this.TpFName = new System.Windows.Forms.TabPage();
      this.NudFNameL = new Library.NumericUpDownB();
      this.LaFNameN = new System.Windows.Forms.Label();
      this.CmFName = new System.Windows.Forms.ComboBox();
      this.CxFNameShow = new System.Windows.Forms.CheckBox();
      this.NudFName = new Library.NumericUpDownB();
      this.TpOffset = new System.Windows.Forms.TabPage();
      this.CxOfsNegative = new System.Windows.Forms.CheckBox();
      this.NudOfsMicro = new Library.NumericUpDownB();
      this.BtOfsNormal = new System.Windows.Forms.Button();
      this.BtOfsReset = new System.Windows.Forms.Button();
      this.NudOfsMSec = new Library.NumericUpDownB();
      this.NudOfsSec = new Library.NumericUpDownB();
      this.NudOfsMin = new Library.NumericUpDownB();
      this.NudOfsHour = new Library.NumericUpDownB();
      this.NudOfsDay = new Library.NumericUpDownB();
      this.LaOfsMicroH = new System.Windows.Forms.Label();
      this.LaOfsMSecH = new System.Windows.Forms.Label();
      this.LaOfsSH = new System.Windows.Forms.Label();
      this.LaOfsHH = new System.Windows.Forms.Label();
      this.LaOfsMinH = new System.Windows.Forms.Label();
      this.LaOfsDH = new System.Windows.Forms.Label();
      this.TpFolder = new System.Windows.Forms.TabPage();
      this.TbFoMatch = new System.Windows.Forms.TextBox();
      this.PnFoMulti = new System.Windows.Forms.Panel();
      this.RbFoOldest = new System.Windows.Forms.RadioButton();
      this.RbFoNewest = new System.Windows.Forms.RadioButton();
      this.LaFoDateKind = new Library.LabelA();
      this.RbFoCre = new System.Windows.Forms.RadioButton();
      this.RbFoMod = new System.Windows.Forms.RadioButton();
      this.CxSetTo = new System.Windows.Forms.CheckBox();
      this.PnTbDate.SuspendLayout();
      this.PnDate.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NudTicks)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudBinary)).BeginInit();
      this.Cms.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NudFNameE)).BeginInit();
      this.TcFileDate.SuspendLayout();
      this.TpManual.SuspendLayout();
      this.TpCopy.SuspendLayout();
      this.PnCopy.SuspendLayout();
      this.TpExif.SuspendLayout();
      this.TpFName.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NudFNameL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudFName)).BeginInit();
      this.TpOffset.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsMicro)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsMSec)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsSec)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsHour)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsDay)).BeginInit();
      this.TpFolder.SuspendLayout();
      this.PnFoMulti.SuspendLayout();
      this.SuspendLayout();
      // 
      // DtpDate
      // 
      this.DtpDate.CustomFormat = csDateFmt;
      this.DtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.DtpDate.Location = new System.Drawing.Point(3, 6);
      this.DtpDate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.DtpDate.Name = "DtpDate";
      this.DtpDate.Size = new System.Drawing.Size(276, 30);
      this.DtpDate.TabIndex = 4;
      this.DtpDate.Value = new System.DateTime(2023, 7, 3, 13, 33, 33, 0);
      this.DtpDate.ValueChanged += new System.EventHandler(this.DateValueChanged);
      // 
      // LaModify
      // 
      this.LaModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LaModify.AutoSize = true;
      this.LaModify.Location = new System.Drawing.Point(152, 316);
      this.LaModify.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaModify.Name = "LaModify";
      this.LaModify.Size = new System.Drawing.Size(253, 23);
      this.LaModify.TabIndex = 7;
      this.LaModify.Text = "2023/07/03 月 13:33:33.33";
      this.LaModify.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LaModify.Click += new System.EventHandler(this.LaFileDateClick);
      // 
      // CxModify
      // 
      this.CxModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.CxModify.AutoSize = true;
      this.CxModify.Enabled = false;
      this.CxModify.Location = new System.Drawing.Point(16, 316);
      this.CxModify.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.CxModify.Name = "CxModify";
      this.CxModify.Size = new System.Drawing.Size(108, 27);
      this.CxModify.TabIndex = 6;
      this.CxModify.Text = "更新日時";
      this.CxModify.UseVisualStyleBackColor = true;
      this.CxModify.CheckedChanged += new System.EventHandler(this.CxSetCheckedChanged);
      // 
      // CxCreate
      // 
      this.CxCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.CxCreate.AutoSize = true;
      this.CxCreate.Enabled = false;
      this.CxCreate.Location = new System.Drawing.Point(16, 349);
      this.CxCreate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.CxCreate.Name = "CxCreate";
      this.CxCreate.Size = new System.Drawing.Size(108, 27);
      this.CxCreate.TabIndex = 8;
      this.CxCreate.Text = "作成日時";
      this.CxCreate.UseVisualStyleBackColor = true;
      this.CxCreate.CheckedChanged += new System.EventHandler(this.CxSetCheckedChanged);
      // 
      // CxAccess
      // 
      this.CxAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.CxAccess.AutoSize = true;
      this.CxAccess.Enabled = false;
      this.CxAccess.Location = new System.Drawing.Point(16, 382);
      this.CxAccess.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.CxAccess.Name = "CxAccess";
      this.CxAccess.Size = new System.Drawing.Size(127, 27);
      this.CxAccess.TabIndex = 10;
      this.CxAccess.Text = "アクセス日時";
      this.CxAccess.UseVisualStyleBackColor = true;
      this.CxAccess.CheckedChanged += new System.EventHandler(this.CxSetCheckedChanged);
      // 
      // LaCreate
      // 
      this.LaCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LaCreate.AutoSize = true;
      this.LaCreate.Location = new System.Drawing.Point(152, 350);
      this.LaCreate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaCreate.Name = "LaCreate";
      this.LaCreate.Size = new System.Drawing.Size(253, 23);
      this.LaCreate.TabIndex = 9;
      this.LaCreate.Text = "2023/07/03 月 13:33:33.33";
      this.LaCreate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LaCreate.Click += new System.EventHandler(this.LaFileDateClick);
      // 
      // LaAccess
      // 
      this.LaAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LaAccess.AutoSize = true;
      this.LaAccess.Location = new System.Drawing.Point(152, 382);
      this.LaAccess.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaAccess.Name = "LaAccess";
      this.LaAccess.Size = new System.Drawing.Size(253, 23);
      this.LaAccess.TabIndex = 11;
      this.LaAccess.Text = "2023/07/03 月 13:33:33.33";
      this.LaAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.LaAccess.Click += new System.EventHandler(this.LaFileDateClick);
      // 
      // BtNow
      // 
      this.BtNow.Location = new System.Drawing.Point(147, 110);
      this.BtNow.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtNow.Name = "BtNow";
      this.BtNow.Size = new System.Drawing.Size(112, 40);
      this.BtNow.TabIndex = 13;
      this.BtNow.Text = "現在時刻";
      this.BtNow.UseVisualStyleBackColor = true;
      this.BtNow.Click += new System.EventHandler(this.BtLoadDateClick);
      // 
      // BtModify
      // 
      this.BtModify.Location = new System.Drawing.Point(272, 110);
      this.BtModify.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtModify.Name = "BtModify";
      this.BtModify.Size = new System.Drawing.Size(112, 40);
      this.BtModify.TabIndex = 14;
      this.BtModify.Text = "更新日時";
      this.BtModify.UseVisualStyleBackColor = true;
      this.BtModify.Click += new System.EventHandler(this.BtLoadDateClick);
      // 
      // BtCreate
      // 
      this.BtCreate.Location = new System.Drawing.Point(396, 110);
      this.BtCreate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtCreate.Name = "BtCreate";
      this.BtCreate.Size = new System.Drawing.Size(112, 40);
      this.BtCreate.TabIndex = 15;
      this.BtCreate.Text = "作成日時";
      this.BtCreate.UseVisualStyleBackColor = true;
      this.BtCreate.Click += new System.EventHandler(this.BtLoadDateClick);
      // 
      // BtAccess
      // 
      this.BtAccess.AutoSize = true;
      this.BtAccess.Location = new System.Drawing.Point(520, 110);
      this.BtAccess.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtAccess.Name = "BtAccess";
      this.BtAccess.Size = new System.Drawing.Size(164, 42);
      this.BtAccess.TabIndex = 16;
      this.BtAccess.Text = "アクセス日時";
      this.BtAccess.UseVisualStyleBackColor = true;
      this.BtAccess.Click += new System.EventHandler(this.BtLoadDateClick);
      // 
      // BtOk
      // 
      this.BtOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtOk.Enabled = false;
      this.BtOk.Location = new System.Drawing.Point(414, 412);
      this.BtOk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtOk.Name = "BtOk";
      this.BtOk.Size = new System.Drawing.Size(112, 40);
      this.BtOk.TabIndex = 15;
      this.BtOk.Text = "OK";
      this.BtOk.UseVisualStyleBackColor = true;
      this.BtOk.Click += new System.EventHandler(this.BtOkClick);
      // 
      // BtCancel
      // 
      this.BtCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.BtCancel.Location = new System.Drawing.Point(549, 412);
      this.BtCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtCancel.Name = "BtCancel";
      this.BtCancel.Size = new System.Drawing.Size(112, 40);
      this.BtCancel.TabIndex = 16;
      this.BtCancel.Text = "キャンセル";
      this.BtCancel.UseVisualStyleBackColor = true;
      this.BtCancel.Click += new System.EventHandler(this.BtCancelClick);
      // 
      // LaLoad
      // 
      this.LaLoad.AutoSize = true;
      this.LaLoad.Location = new System.Drawing.Point(8, 118);
      this.LaLoad.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaLoad.Name = "LaLoad";
      this.LaLoad.Size = new System.Drawing.Size(132, 23);
      this.LaLoad.TabIndex = 12;
      this.LaLoad.Text = "現在値読み込み";
      // 
      // LaFile
      // 
      this.LaFile.AllowDrop = true;
      this.LaFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LaFile.AutoEllipsis = true;
      this.LaFile.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.LaFile.Location = new System.Drawing.Point(0, 38);
      this.LaFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaFile.Name = "LaFile";
      this.LaFile.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
      this.LaFile.Size = new System.Drawing.Size(681, 30);
      this.LaFile.TabIndex = 1;
      this.LaFile.Text = "ここに日時を設定するファイル/フォルダをドラッグ＆ドロップします。";
      this.LaFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.LaDirLaFileDragDrop);
      this.LaFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlDragEnter);
      // 
      // CxCurrent
      // 
      this.CxCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.CxCurrent.AutoSize = true;
      this.CxCurrent.Enabled = false;
      this.CxCurrent.Location = new System.Drawing.Point(156, 283);
      this.CxCurrent.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.CxCurrent.Name = "CxCurrent";
      this.CxCurrent.Size = new System.Drawing.Size(358, 27);
      this.CxCurrent.TabIndex = 5;
      this.CxCurrent.Text = "現在値に固定（解除時は［OK］後の値）";
      this.CxCurrent.UseVisualStyleBackColor = true;
      this.CxCurrent.CheckedChanged += new System.EventHandler(this.CxCurrentCheckedChanged);
      // 
      // CxUpDown
      // 
      this.CxUpDown.AutoSize = true;
      this.CxUpDown.Location = new System.Drawing.Point(4, 50);
      this.CxUpDown.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxUpDown.Name = "CxUpDown";
      this.CxUpDown.Size = new System.Drawing.Size(59, 27);
      this.CxUpDown.TabIndex = 6;
      this.CxUpDown.Text = "🔼";
      this.TtGeneral.SetToolTip(this.CxUpDown, "設定するとアップ・ダウンボタンに変更、\r\nBinary, Ticks, FileTime の🔼 1 ミリ秒相当");
      this.CxUpDown.UseVisualStyleBackColor = true;
      this.CxUpDown.CheckedChanged += new System.EventHandler(this.CxUpDownCheckedChanged);
      // 
      // CxZero
      // 
      this.CxZero.AutoSize = true;
      this.CxZero.Location = new System.Drawing.Point(128, 50);
      this.CxZero.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxZero.Name = "CxZero";
      this.CxZero.Size = new System.Drawing.Size(151, 27);
      this.CxZero.TabIndex = 7;
      this.CxZero.Text = "秒以下/未満 0";
      this.CxZero.ThreeState = true;
      this.TtGeneral.SetToolTip(this.CxZero, "✔ 以下\r\nー 未満");
      this.CxZero.UseVisualStyleBackColor = true;
      this.CxZero.CheckStateChanged += new System.EventHandler(this.CxZeroCheckStateChanged);
      // 
      // TbDate
      // 
      this.TbDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.TbDate.Location = new System.Drawing.Point(0, 4);
      this.TbDate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TbDate.Name = "TbDate";
      this.TbDate.Size = new System.Drawing.Size(270, 23);
      this.TbDate.TabIndex = 0;
      this.TbDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.TbDate.TextChanged += new System.EventHandler(this.DateValueChanged);
      this.TbDate.Leave += new System.EventHandler(this.TbDateLeave);
      // 
      // PnTbDate
      // 
      this.PnTbDate.BackColor = System.Drawing.SystemColors.Window;
      this.PnTbDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PnTbDate.Controls.Add(this.TbDate);
      this.PnTbDate.Location = new System.Drawing.Point(18, 16);
      this.PnTbDate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.PnTbDate.Name = "PnTbDate";
      this.PnTbDate.Size = new System.Drawing.Size(269, 36);
      this.PnTbDate.TabIndex = 5;
      // 
      // LaDir
      // 
      this.LaDir.AllowDrop = true;
      this.LaDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LaDir.AutoEllipsis = true;
      this.LaDir.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.LaDir.Location = new System.Drawing.Point(0, 0);
      this.LaDir.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaDir.Name = "LaDir";
      this.LaDir.Padding = new System.Windows.Forms.Padding(12, 4, 0, 3);
      this.LaDir.Size = new System.Drawing.Size(681, 38);
      this.LaDir.TabIndex = 0;
      this.LaDir.Text = "対象：";
      this.LaDir.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.LaDir.DragDrop += new System.Windows.Forms.DragEventHandler(this.LaDirLaFileDragDrop);
      this.LaDir.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlDragEnter);
      // 
      // CxSimple
      // 
      this.CxSimple.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.CxSimple.AutoSize = true;
      this.CxSimple.Location = new System.Drawing.Point(577, 72);
      this.CxSimple.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxSimple.Name = "CxSimple";
      this.CxSimple.Size = new System.Drawing.Size(93, 27);
      this.CxSimple.TabIndex = 2;
      this.CxSimple.Text = "シンプル";
      this.CxSimple.UseVisualStyleBackColor = true;
      this.CxSimple.CheckedChanged += new System.EventHandler(this.CxSimpleCheckedChanged);
      // 
      // TmDate
      // 
      this.TmDate.Interval = 3000;
      this.TmDate.Tick += new System.EventHandler(this.TmDateTick);
      // 
      // PnDate
      // 
      this.PnDate.Controls.Add(this.NudTicks);
      this.PnDate.Controls.Add(this.NudBinary);
      this.PnDate.Controls.Add(this.LaBinary);
      this.PnDate.Controls.Add(this.LaTicks);
      this.PnDate.Controls.Add(this.DtpDate);
      this.PnDate.Controls.Add(this.PnTbDate);
      this.PnDate.Controls.Add(this.CxZero);
      this.PnDate.Controls.Add(this.CxUpDown);
      this.PnDate.Controls.Add(this.LaUtc);
      this.PnDate.Location = new System.Drawing.Point(4, 12);
      this.PnDate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.PnDate.Name = "PnDate";
      this.PnDate.Size = new System.Drawing.Size(662, 90);
      this.PnDate.TabIndex = 5;
      // 
      // NudTicks
      // 
      this.NudTicks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.NudTicks.BackColor = System.Drawing.SystemColors.Window;
      this.NudTicks.Location = new System.Drawing.Point(406, 50);
      this.NudTicks.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudTicks.Maximum = new decimal(new int[] {
            -1,
            2147483647,
            0,
            0});
      this.NudTicks.Minimum = new decimal(new int[] {
            0,
            -2147483648,
            0,
            -2147483648});
      this.NudTicks.Name = "NudTicks";
      this.NudTicks.Size = new System.Drawing.Size(255, 30);
      this.NudTicks.SuppressZero = false;
      this.NudTicks.TabIndex = 11;
      this.NudTicks.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudTicks.ValueChanged += new System.EventHandler(this.DateValueChanged);
      // 
      // NudBinary
      // 
      this.NudBinary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.NudBinary.BackColor = System.Drawing.SystemColors.Window;
      this.NudBinary.Location = new System.Drawing.Point(406, 6);
      this.NudBinary.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudBinary.Maximum = new decimal(new int[] {
            -1,
            2147483647,
            0,
            0});
      this.NudBinary.Minimum = new decimal(new int[] {
            0,
            -2147483648,
            0,
            -2147483648});
      this.NudBinary.Name = "NudBinary";
      this.NudBinary.Size = new System.Drawing.Size(255, 30);
      this.NudBinary.SuppressZero = false;
      this.NudBinary.TabIndex = 9;
      this.NudBinary.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudBinary.Value = new decimal(new int[] {
            -404495010,
            1998970225,
            0,
            -2147483648});
      this.NudBinary.ValueChanged += new System.EventHandler(this.DateValueChanged);
      // 
      // LaUtc
      // 
      this.LaUtc.Location = new System.Drawing.Point(281, 10);
      this.LaUtc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaUtc.Name = "LaUtc";
      this.LaUtc.Size = new System.Drawing.Size(51, 22);
      this.LaUtc.TabIndex = 12;
      this.LaUtc.Text = "local";
      this.LaUtc.DoubleClick += new System.EventHandler(this.LaUtcDoubleClick);
      // 
      // LaBinary
      // 
      this.LaBinary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.LaBinary.Location = new System.Drawing.Point(325, 10);
      this.LaBinary.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.LaBinary.Name = "LaBinary";
      this.LaBinary.Size = new System.Drawing.Size(79, 22);
      this.LaBinary.TabIndex = 8;
      this.LaBinary.Text = "Binary";
      this.LaBinary.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.LaBinary.DoubleClick += new System.EventHandler(this.LaBinaryDoubleClick);
      // 
      // LaTicks
      // 
      this.LaTicks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.LaTicks.Location = new System.Drawing.Point(310, 52);
      this.LaTicks.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.LaTicks.Name = "LaTicks";
      this.LaTicks.Size = new System.Drawing.Size(94, 22);
      this.LaTicks.TabIndex = 10;
      this.LaTicks.Text = "FileTime";
      this.LaTicks.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.LaTicks.DoubleClick += new System.EventHandler(this.LaTicksDoubleClick);
      // 
      // LaCopyInf
      // 
      this.LaCopyInf.AutoSize = true;
      this.LaCopyInf.Location = new System.Drawing.Point(8, 98);
      this.LaCopyInf.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaCopyInf.Name = "LaCopyInf";
      this.LaCopyInf.Size = new System.Drawing.Size(290, 23);
      this.LaCopyInf.TabIndex = 4;
      this.LaCopyInf.Text = "エクスプローラーからドラッグ&&ドロップも可";
      this.LaCopyInf.Click += new System.EventHandler(this.LaCopyInfClick);
      // 
      // TbCopy
      // 
      this.TbCopy.AllowDrop = true;
      this.TbCopy.Location = new System.Drawing.Point(8, 58);
      this.TbCopy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TbCopy.MaxLength = 256;
      this.TbCopy.Name = "TbCopy";
      this.TbCopy.Size = new System.Drawing.Size(625, 30);
      this.TbCopy.TabIndex = 3;
      this.TbCopy.WordWrap = false;
      this.TbCopy.TextChanged += new System.EventHandler(this.TbCopyTextChanged);
      this.TbCopy.DragDrop += new System.Windows.Forms.DragEventHandler(this.TbCopyDragDrop);
      this.TbCopy.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlDragEnter);
      // 
      // BtFolder
      // 
      this.BtFolder.Location = new System.Drawing.Point(522, 12);
      this.BtFolder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtFolder.Name = "BtFolder";
      this.BtFolder.Size = new System.Drawing.Size(112, 40);
      this.BtFolder.TabIndex = 2;
      this.BtFolder.Text = "フォルダ";
      this.BtFolder.UseVisualStyleBackColor = true;
      this.BtFolder.Click += new System.EventHandler(this.BtFolderClick);
      // 
      // BtFile
      // 
      this.BtFile.Location = new System.Drawing.Point(387, 12);
      this.BtFile.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtFile.Name = "BtFile";
      this.BtFile.Size = new System.Drawing.Size(112, 40);
      this.BtFile.TabIndex = 1;
      this.BtFile.Text = "ファイル";
      this.BtFile.UseVisualStyleBackColor = true;
      this.BtFile.Click += new System.EventHandler(this.BtFileClick);
      // 
      // LaCopyFrom
      // 
      this.LaCopyFrom.AllowDrop = true;
      this.LaCopyFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LaCopyFrom.AutoEllipsis = true;
      this.LaCopyFrom.Location = new System.Drawing.Point(0, 0);
      this.LaCopyFrom.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaCopyFrom.Name = "LaCopyFrom";
      this.LaCopyFrom.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
      this.LaCopyFrom.Size = new System.Drawing.Size(921, 74);
      this.LaCopyFrom.TabIndex = 0;
      this.LaCopyFrom.Text = "\r\n日時の元となるファイル/フォルダ：";
      this.LaCopyFrom.DragDrop += new System.Windows.Forms.DragEventHandler(this.TbCopyDragDrop);
      this.LaCopyFrom.DragEnter += new System.Windows.Forms.DragEventHandler(this.ControlDragEnter);
      // 
      // Cms
      // 
      this.Cms.ImageScalingSize = new System.Drawing.Size(24, 24);
      this.Cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiCopy,
            this.TsmiCopyFrom,
            this.TsmiLoadManual,
            this.Tss0,
            this.TsmiTextBox,
            this.TsmiUtc,
            this.TsmiHex,
            this.TsmiFileTime,
            this.TsmiFoCase,
            this.TsmiFoDelim,
            this.Tss1,
            this.TsmiPosition,
            this.TsmiTestU,
            this.TsmiOkToClose,
            this.TsmiFormat,
            this.TsmiReset,
            this.TsmiHelp,
            this.TsmiExit,
            this.Tss2,
            this.TsmiDev});
      this.Cms.Name = "Cms";
      this.Cms.ShowCheckMargin = true;
      this.Cms.ShowImageMargin = false;
      this.Cms.Size = new System.Drawing.Size(264, 566);
      this.Cms.Opening += new System.ComponentModel.CancelEventHandler(this.CmsOpening);
      this.Cms.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CmsItemClicked);
      // 
      // TsmiCopy
      // 
      this.TsmiCopy.Name = "TsmiCopy";
      this.TsmiCopy.Size = new System.Drawing.Size(263, 32);
      this.TsmiCopy.Text = "現在値をコピー (&C)";
      // 
      // TsmiCopyFrom
      // 
      this.TsmiCopyFrom.Name = "TsmiCopyFrom";
      this.TsmiCopyFrom.Size = new System.Drawing.Size(263, 32);
      this.TsmiCopyFrom.Text = "コピー元日時をコピー (&D)";
      // 
      // TsmiLoadManual
      // 
      this.TsmiLoadManual.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiModify,
            this.TsmiCreate,
            this.TsmiAccess});
      this.TsmiLoadManual.Name = "TsmiLoadManual";
      this.TsmiLoadManual.Size = new System.Drawing.Size(263, 32);
      this.TsmiLoadManual.Text = "「手動」に読み込む (&M)";
      this.TsmiLoadManual.ToolTipText = "「日時指定」に値を読み込み、\r\n「手動」に移動する";
      this.TsmiLoadManual.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TsmiLoadManualDropDownItemClicked);
      // 
      // TsmiModify
      // 
      this.TsmiModify.Name = "TsmiModify";
      this.TsmiModify.Size = new System.Drawing.Size(234, 34);
      this.TsmiModify.Text = "更新日時 (&M)";
      // 
      // TsmiCreate
      // 
      this.TsmiCreate.Name = "TsmiCreate";
      this.TsmiCreate.Size = new System.Drawing.Size(234, 34);
      this.TsmiCreate.Text = "作成日時 (&C)";
      // 
      // TsmiAccess
      // 
      this.TsmiAccess.Name = "TsmiAccess";
      this.TsmiAccess.Size = new System.Drawing.Size(234, 34);
      this.TsmiAccess.Text = "アクセス日時 (&A)";
      // 
      // Tss0
      // 
      this.Tss0.Name = "Tss0";
      this.Tss0.Size = new System.Drawing.Size(260, 6);
      // 
      // TsmiTextBox
      // 
      this.TsmiTextBox.Name = "TsmiTextBox";
      this.TsmiTextBox.Size = new System.Drawing.Size(263, 32);
      this.TsmiTextBox.Text = "TextBox で入力する (&T)";
      this.TsmiTextBox.ToolTipText = "秒未満の入力や文字\r\n列の貼り付け入力に";
      // 
      // TsmiUtc
      // 
      this.TsmiUtc.Name = "TsmiUtc";
      this.TsmiUtc.Size = new System.Drawing.Size(263, 32);
      this.TsmiUtc.Text = "UTC で表示入力する (&U)";
      this.TsmiUtc.ToolTipText = "UTC：協定世界時/\r\nlocal：現地時間切替";
      // 
      // TsmiHex
      // 
      this.TsmiHex.Name = "TsmiHex";
      this.TsmiHex.Size = new System.Drawing.Size(263, 32);
      this.TsmiHex.Text = "16 進数で入力する (&E)";
      this.TsmiHex.ToolTipText = "10/16 進数切替";
      // 
      // TsmiFileTime
      // 
      this.TsmiFileTime.Name = "TsmiFileTime";
      this.TsmiFileTime.Size = new System.Drawing.Size(263, 32);
      this.TsmiFileTime.Text = "FileTime で入力する (&F)";
      this.TsmiFileTime.ToolTipText = "Ticks/FileTime 切替";
      // 
      // TsmiFoCase
      // 
      this.TsmiFoCase.Name = "TsmiFoCase";
      this.TsmiFoCase.Size = new System.Drawing.Size(263, 32);
      this.TsmiFoCase.Text = "大小文字を区別する (&A)";
      // 
      // TsmiFoDelim
      // 
      this.TsmiFoDelim.Name = "TsmiFoDelim";
      this.TsmiFoDelim.Size = new System.Drawing.Size(263, 32);
      this.TsmiFoDelim.Text = "除外指定文字 (&E)";
      // 
      // Tss1
      // 
      this.Tss1.Name = "Tss1";
      this.Tss1.Size = new System.Drawing.Size(260, 6);
      // 
      // TsmiPosition
      // 
      this.TsmiPosition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiPosParent,
            this.Tss00,
            this.TsmiPosMouseRB,
            this.TsmiPosMouseLB,
            this.TsmiPosMouseC,
            this.TsmiPosLast,
            this.TsmiPosWindows});
      this.TsmiPosition.Name = "TsmiPosition";
      this.TsmiPosition.Size = new System.Drawing.Size(263, 32);
      this.TsmiPosition.Text = "表示位置 (&P)";
      this.TsmiPosition.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.TsmiPositionDropDownItemClicked);
      // 
      // TsmiPosParent
      // 
      this.TsmiPosParent.Name = "TsmiPosParent";
      this.TsmiPosParent.Size = new System.Drawing.Size(256, 34);
      this.TsmiPosParent.Text = "親表示の中央 (&P)";
      this.TsmiPosParent.ToolTipText = "親などの表示がある場合は\r\n下記項目に優先する";
      // 
      // Tss00
      // 
      this.Tss00.Name = "Tss00";
      this.Tss00.Size = new System.Drawing.Size(253, 6);
      // 
      // TsmiPosMouseRB
      // 
      this.TsmiPosMouseRB.Name = "TsmiPosMouseRB";
      this.TsmiPosMouseRB.Size = new System.Drawing.Size(256, 34);
      this.TsmiPosMouseRB.Text = "マウス位置右下 (&R)";
      this.TsmiPosMouseRB.ToolTipText = "マウスが表示の右下になる位置";
      // 
      // TsmiPosMouseLB
      // 
      this.TsmiPosMouseLB.Name = "TsmiPosMouseLB";
      this.TsmiPosMouseLB.Size = new System.Drawing.Size(256, 34);
      this.TsmiPosMouseLB.Text = "マウス位置左下 (&E)";
      this.TsmiPosMouseLB.ToolTipText = "マウスが表示の左下になる位置";
      // 
      // TsmiPosMouseC
      // 
      this.TsmiPosMouseC.Name = "TsmiPosMouseC";
      this.TsmiPosMouseC.Size = new System.Drawing.Size(256, 34);
      this.TsmiPosMouseC.Text = "マウス位置中央 (&C)";
      this.TsmiPosMouseC.ToolTipText = "マウスが表示の中央になる位置";
      // 
      // TsmiPosLast
      // 
      this.TsmiPosLast.Name = "TsmiPosLast";
      this.TsmiPosLast.Size = new System.Drawing.Size(256, 34);
      this.TsmiPosLast.Text = "前回位置 (&L)";
      this.TsmiPosLast.ToolTipText = "前回閉じた時の位置";
      // 
      // TsmiPosWindows
      // 
      this.TsmiPosWindows.Name = "TsmiPosWindows";
      this.TsmiPosWindows.Size = new System.Drawing.Size(256, 34);
      this.TsmiPosWindows.Text = "ウインドウズ既定 (&D)";
      // 
      // TsmiTestU
      // 
      this.TsmiTestU.Name = "TsmiTestU";
      this.TsmiTestU.Size = new System.Drawing.Size(263, 32);
      this.TsmiTestU.Text = "□ テスト を表示する (&S)";
      this.TsmiTestU.ToolTipText = "事前の動作/対象確認のために [OK] で日時を\r\n設定しない(成功を返す)ことを可能にする";
      // 
      // TsmiOkToClose
      // 
      this.TsmiOkToClose.Name = "TsmiOkToClose";
      this.TsmiOkToClose.Size = new System.Drawing.Size(263, 32);
      this.TsmiOkToClose.Text = "[OK] 成功時は閉じる (&L)";
      // 
      // TsmiFormat
      // 
      this.TsmiFormat.Name = "TsmiFormat";
      this.TsmiFormat.Size = new System.Drawing.Size(263, 32);
      this.TsmiFormat.Text = "本体の日時書式 (&F)";
      // 
      // TsmiReset
      // 
      this.TsmiReset.Name = "TsmiReset";
      this.TsmiReset.Size = new System.Drawing.Size(263, 32);
      this.TsmiReset.Text = "リセット (&R)";
      // 
      // TsmiHelp
      // 
      this.TsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiShowHelp,
            this.TsmiAbout,
            this.TsmiNew});
      this.TsmiHelp.Name = "TsmiHelp";
      this.TsmiHelp.Size = new System.Drawing.Size(263, 32);
      this.TsmiHelp.Text = "ヘルプ (&H)";
      this.TsmiHelp.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CmsItemClicked);
      // 
      // TsmiShowHelp
      // 
      this.TsmiShowHelp.Name = "TsmiShowHelp";
      this.TsmiShowHelp.Size = new System.Drawing.Size(315, 34);
      this.TsmiShowHelp.Text = "説明書を開く (&H)";
      // 
      // TsmiAbout
      // 
      this.TsmiAbout.Name = "TsmiAbout";
      this.TsmiAbout.Size = new System.Drawing.Size(315, 34);
      this.TsmiAbout.Text = "このアプリについて (&A)";
      // 
      // TsmiNew
      // 
      this.TsmiNew.Name = "TsmiNew";
      this.TsmiNew.Size = new System.Drawing.Size(315, 34);
      this.TsmiNew.Text = "アプリ最新情報 WEB へ (&N)";
      this.TsmiNew.Click += new System.EventHandler(this.TsmiNewClick);
      // 
      // TsmiExit
      // 
      this.TsmiExit.Name = "TsmiExit";
      this.TsmiExit.Size = new System.Drawing.Size(263, 32);
      this.TsmiExit.Text = "終了する (&X)";
      // 
      // Tss2
      // 
      this.Tss2.Name = "Tss2";
      this.Tss2.Size = new System.Drawing.Size(260, 6);
      // 
      // TsmiDev
      // 
      this.TsmiDev.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiTest,
            this.TsmiNud,
            this.TsmiAutoHex,
            this.TsmiExcept,
            this.TsmiClearTgt,
            this.TsmiClearCopySrc});
      this.TsmiDev.Name = "TsmiDev";
      this.TsmiDev.Size = new System.Drawing.Size(263, 32);
      this.TsmiDev.Text = "開発 (&J)";
      this.TsmiDev.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CmsItemClicked);
      // 
      // TsmiTest
      // 
      this.TsmiTest.Name = "TsmiTest";
      this.TsmiTest.Size = new System.Drawing.Size(279, 34);
      this.TsmiTest.Text = "テスト表示 (&T)";
      this.TsmiTest.ToolTipText = "Shift+ でメニュー項目と\r\nCxTest 共非表示";
      // 
      // TsmiNud
      // 
      this.TsmiNud.Name = "TsmiNud";
      this.TsmiNud.Size = new System.Drawing.Size(279, 34);
      this.TsmiNud.Text = "TbNumeric 切替 (&N)";
      // 
      // TsmiAutoHex
      // 
      this.TsmiAutoHex.Name = "TsmiAutoHex";
      this.TsmiAutoHex.Size = new System.Drawing.Size(279, 34);
      this.TsmiAutoHex.Text = "AutoHex (&A)";
      this.TsmiAutoHex.ToolTipText = "Hexadecimal を入力の\r\n0x 有無で自動的切替。";
      // 
      // TsmiExcept
      // 
      this.TsmiExcept.Name = "TsmiExcept";
      this.TsmiExcept.Size = new System.Drawing.Size(279, 34);
      this.TsmiExcept.Text = "例外テスト (&E)";
      // 
      // TsmiClearTgt
      // 
      this.TsmiClearTgt.Name = "TsmiClearTgt";
      this.TsmiClearTgt.Size = new System.Drawing.Size(279, 34);
      this.TsmiClearTgt.Text = "対象をクリアする (&C)";
      // 
      // TsmiClearCopySrc
      // 
      this.TsmiClearCopySrc.Name = "TsmiClearCopySrc";
      this.TsmiClearCopySrc.Size = new System.Drawing.Size(279, 34);
      this.TsmiClearCopySrc.Text = "コピー元をクリアする (&S)";
      // 
      // CxTest
      // 
      this.CxTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CxTest.AutoSize = true;
      this.CxTest.Location = new System.Drawing.Point(556, 375);
      this.CxTest.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxTest.Name = "CxTest";
      this.CxTest.Size = new System.Drawing.Size(77, 27);
      this.CxTest.TabIndex = 14;
      this.CxTest.Text = "テスト";
      this.TtGeneral.SetToolTip(this.CxTest, "[OK] で日時を設定しない\r\n成功を返す");
      this.CxTest.UseVisualStyleBackColor = true;
      // 
      // TtGeneral
      // 
      this.TtGeneral.ShowAlways = true;
      // 
      // RbAuto
      // 
      this.RbAuto.AutoSize = true;
      this.RbAuto.Location = new System.Drawing.Point(120, 15);
      this.RbAuto.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
      this.RbAuto.Name = "RbAuto";
      this.RbAuto.Size = new System.Drawing.Size(71, 27);
      this.RbAuto.TabIndex = 1;
      this.RbAuto.Text = "自動";
      this.TtGeneral.SetToolTip(this.RbAuto, "更新日時、データ作成日時、原画生成日時\r\nの順に探して、最初に見つけた日時。");
      this.RbAuto.UseVisualStyleBackColor = true;
      this.RbAuto.CheckedChanged += new System.EventHandler(this.RbExifCheckedChanged);
      // 
      // RbModify
      // 
      this.RbModify.AutoSize = true;
      this.RbModify.Location = new System.Drawing.Point(21, 48);
      this.RbModify.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
      this.RbModify.Name = "RbModify";
      this.RbModify.Size = new System.Drawing.Size(107, 27);
      this.RbModify.TabIndex = 2;
      this.RbModify.Text = "更新日時";
      this.TtGeneral.SetToolTip(this.RbModify, "0th IFD(Image File Directory): DateTime\r\nTag ID 0x0132 (306)");
      this.RbModify.UseVisualStyleBackColor = true;
      this.RbModify.CheckedChanged += new System.EventHandler(this.RbExifCheckedChanged);
      // 
      // RbDigitized
      // 
      this.RbDigitized.AutoSize = true;
      this.RbDigitized.Location = new System.Drawing.Point(21, 81);
      this.RbDigitized.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
      this.RbDigitized.Name = "RbDigitized";
      this.RbDigitized.Size = new System.Drawing.Size(149, 27);
      this.RbDigitized.TabIndex = 4;
      this.RbDigitized.Text = "データ作成日時";
      this.TtGeneral.SetToolTip(this.RbDigitized, "Exif IFD: DateTimeDigitized\r\nTag ID 0x9004 (36868)");
      this.RbDigitized.UseVisualStyleBackColor = true;
      this.RbDigitized.CheckedChanged += new System.EventHandler(this.RbExifCheckedChanged);
      // 
      // RbOriginal
      // 
      this.RbOriginal.AutoSize = true;
      this.RbOriginal.Location = new System.Drawing.Point(21, 114);
      this.RbOriginal.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
      this.RbOriginal.Name = "RbOriginal";
      this.RbOriginal.Size = new System.Drawing.Size(161, 27);
      this.RbOriginal.TabIndex = 6;
      this.RbOriginal.Text = "原画像生成日時";
      this.TtGeneral.SetToolTip(this.RbOriginal, "Exif IFD: DateTimeOrginal\r\nTag ID 0x9003 (36867)");
      this.RbOriginal.UseVisualStyleBackColor = true;
      this.RbOriginal.CheckedChanged += new System.EventHandler(this.RbExifCheckedChanged);
      // 
      // RbManual
      // 
      this.RbManual.AutoSize = true;
      this.RbManual.Checked = true;
      this.RbManual.Location = new System.Drawing.Point(21, 15);
      this.RbManual.Margin = new System.Windows.Forms.Padding(4, 0, 0, 4);
      this.RbManual.Name = "RbManual";
      this.RbManual.Size = new System.Drawing.Size(71, 27);
      this.RbManual.TabIndex = 0;
      this.RbManual.TabStop = true;
      this.RbManual.Text = "個別";
      this.TtGeneral.SetToolTip(this.RbManual, "ファイルごとに指定する");
      this.RbManual.UseVisualStyleBackColor = true;
      this.RbManual.CheckedChanged += new System.EventHandler(this.RbExifCheckedChanged);
      // 
      // CxFNameUtc
      // 
      this.CxFNameUtc.AutoSize = true;
      this.CxFNameUtc.Location = new System.Drawing.Point(477, 70);
      this.CxFNameUtc.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxFNameUtc.Name = "CxFNameUtc";
      this.CxFNameUtc.Size = new System.Drawing.Size(72, 27);
      this.CxFNameUtc.TabIndex = 9;
      this.CxFNameUtc.Text = "UTC";
      this.TtGeneral.SetToolTip(this.CxFNameUtc, "☐ 現地時間\r\n☑ 協定世界時");
      this.CxFNameUtc.UseVisualStyleBackColor = true;
      this.CxFNameUtc.CheckedChanged += new System.EventHandler(this.FileNameChanged);
      // 
      // CxFNameCul
      // 
      this.CxFNameCul.AutoSize = true;
      this.CxFNameCul.Location = new System.Drawing.Point(562, 70);
      this.CxFNameCul.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxFNameCul.Name = "CxFNameCul";
      this.CxFNameCul.Size = new System.Drawing.Size(90, 27);
      this.CxFNameCul.TabIndex = 10;
      this.CxFNameCul.Text = "カルチャ";
      this.TtGeneral.SetToolTip(this.CxFNameCul, "☐ カルチャ非依存(InvariantCulture)\r\n☑  現地カルチャで読み取る");
      this.CxFNameCul.UseVisualStyleBackColor = true;
      this.CxFNameCul.CheckedChanged += new System.EventHandler(this.FileNameChanged);
      // 
      // LaFNameFmtE
      // 
      this.LaFNameFmtE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LaFNameFmtE.AutoEllipsis = true;
      this.LaFNameFmtE.Location = new System.Drawing.Point(58, 110);
      this.LaFNameFmtE.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaFNameFmtE.Name = "LaFNameFmtE";
      this.LaFNameFmtE.Size = new System.Drawing.Size(405, 22);
      this.LaFNameFmtE.TabIndex = 8;
      this.LaFNameFmtE.Text = "LaFNameFmtE";
      this.TtGeneral.SetToolTip(this.LaFNameFmtE, "ダブルクリックで例と設定を入れ替え\r\n但し、書式が未入力、または Shift+\r\nでは例を設定に呼び出す");
      this.LaFNameFmtE.DoubleClick += new System.EventHandler(this.LaFNameFmtE_DoubleClick);
      // 
      // NudFNameE
      // 
      this.NudFNameE.BackColor = System.Drawing.SystemColors.Window;
      this.NudFNameE.Location = new System.Drawing.Point(402, 21);
      this.NudFNameE.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudFNameE.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
      this.NudFNameE.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.NudFNameE.Name = "NudFNameE";
      this.NudFNameE.Size = new System.Drawing.Size(112, 30);
      this.NudFNameE.SuppressZero = false;
      this.NudFNameE.TabIndex = 4;
      this.NudFNameE.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.TtGeneral.SetToolTip(this.NudFNameE, "拡張子は数えない");
      this.NudFNameE.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.NudFNameE.ValueChanged += new System.EventHandler(this.FileNameChanged);
      // 
      // BtRefresh
      // 
      this.BtRefresh.Enabled = false;
      this.BtRefresh.Location = new System.Drawing.Point(549, 324);
      this.BtRefresh.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.BtRefresh.Name = "BtRefresh";
      this.BtRefresh.Size = new System.Drawing.Size(112, 40);
      this.BtRefresh.TabIndex = 12;
      this.BtRefresh.Text = "表示更新";
      this.TtGeneral.SetToolTip(this.BtRefresh, "表示日時を更新");
      this.BtRefresh.UseVisualStyleBackColor = true;
      this.BtRefresh.Click += new System.EventHandler(this.BtRefreshClick);
      // 
      // CxFoWithFolder
      // 
      this.CxFoWithFolder.AutoSize = true;
      this.CxFoWithFolder.Location = new System.Drawing.Point(492, 10);
      this.CxFoWithFolder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.CxFoWithFolder.Name = "CxFoWithFolder";
      this.CxFoWithFolder.Size = new System.Drawing.Size(135, 27);
      this.CxFoWithFolder.TabIndex = 3;
      this.CxFoWithFolder.Text = "フォルダを含む";
      this.TtGeneral.SetToolTip(this.CxFoWithFolder, "フォルダが存在する場合その日時を含む");
      this.CxFoWithFolder.UseVisualStyleBackColor = true;
      // 
      // LaFoMulti
      // 
      this.LaFoMulti.AutoSize = true;
      this.LaFoMulti.Location = new System.Drawing.Point(18, 8);
      this.LaFoMulti.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaFoMulti.Name = "LaFoMulti";
      this.LaFoMulti.Size = new System.Drawing.Size(148, 23);
      this.LaFoMulti.TabIndex = 0;
      this.LaFoMulti.Text = "日時が複数の場合";
      this.TtGeneral.SetToolTip(this.LaFoMulti, "日時を参照するフォルダの中身が複数の場合");
      // 
      // CmFoMatch
      // 
      this.CmFoMatch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CmFoMatch.FormattingEnabled = true;
      this.CmFoMatch.Items.AddRange(new object[] {
            " すべて",
            " ファイル名",
            " パス"});
      this.CmFoMatch.Location = new System.Drawing.Point(18, 118);
      this.CmFoMatch.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CmFoMatch.Name = "CmFoMatch";
      this.CmFoMatch.Size = new System.Drawing.Size(115, 31);
      this.CmFoMatch.TabIndex = 6;
      this.TtGeneral.SetToolTip(this.CmFoMatch, "扱うファイル/フォルダ");
      this.CmFoMatch.SelectedIndexChanged += new System.EventHandler(this.CmFoMatchSelectedIndexChanged);
      // 
      // CxOfsDecPoint
      // 
      this.CxOfsDecPoint.AutoSize = true;
      this.CxOfsDecPoint.Location = new System.Drawing.Point(477, 15);
      this.CxOfsDecPoint.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxOfsDecPoint.Name = "CxOfsDecPoint";
      this.CxOfsDecPoint.Size = new System.Drawing.Size(176, 27);
      this.CxOfsDecPoint.TabIndex = 3;
      this.CxOfsDecPoint.Text = "小数点以下を許容";
      this.CxOfsDecPoint.ThreeState = true;
      this.TtGeneral.SetToolTip(this.CxOfsDecPoint, "小数点以下 3 桁まで\r\n✅ 許容、3 桁表示\r\n▣ 許容、最小桁 0 抑制");
      this.CxOfsDecPoint.UseVisualStyleBackColor = true;
      this.CxOfsDecPoint.CheckStateChanged += new System.EventHandler(this.CxOfsDecPointCheckStateChanged);
      // 
      // RbOfsSub
      // 
      this.RbOfsSub.AutoSize = true;
      this.RbOfsSub.Location = new System.Drawing.Point(136, 14);
      this.RbOfsSub.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.RbOfsSub.Name = "RbOfsSub";
      this.RbOfsSub.Size = new System.Drawing.Size(71, 27);
      this.RbOfsSub.TabIndex = 1;
      this.RbOfsSub.TabStop = true;
      this.RbOfsSub.Text = "減算";
      this.RbOfsSub.UseVisualStyleBackColor = true;
      this.RbOfsSub.CheckedChanged += new System.EventHandler(this.RbOfsCheckedChanged);
      // 
      // RbOfsAdd
      // 
      this.RbOfsAdd.AutoSize = true;
      this.RbOfsAdd.Location = new System.Drawing.Point(18, 14);
      this.RbOfsAdd.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.RbOfsAdd.Name = "RbOfsAdd";
      this.RbOfsAdd.Size = new System.Drawing.Size(71, 27);
      this.RbOfsAdd.TabIndex = 0;
      this.RbOfsAdd.TabStop = true;
      this.RbOfsAdd.Text = "加算";
      this.RbOfsAdd.UseVisualStyleBackColor = true;
      this.RbOfsAdd.CheckedChanged += new System.EventHandler(this.RbOfsCheckedChanged);
      // 
      // CxFoSub
      // 
      this.CxFoSub.AutoSize = true;
      this.CxFoSub.Location = new System.Drawing.Point(21, 82);
      this.CxFoSub.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxFoSub.Name = "CxFoSub";
      this.CxFoSub.Size = new System.Drawing.Size(334, 27);
      this.CxFoSub.TabIndex = 5;
      this.CxFoSub.Text = "サブフォルダ以降の中身の日時も参照する";
      this.CxFoSub.UseVisualStyleBackColor = true;
      // 
      // LaStatus
      // 
      this.LaStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LaStatus.Location = new System.Drawing.Point(6, 418);
      this.LaStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaStatus.Name = "LaStatus";
      this.LaStatus.Size = new System.Drawing.Size(399, 27);
      this.LaStatus.TabIndex = 13;
      this.LaStatus.Text = "LaStatus";
      this.LaStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.LaStatus.Click += new System.EventHandler(this.LaStatusClick);
      // 
      // TmStatus
      // 
      this.TmStatus.Interval = 5000;
      this.TmStatus.Tick += new System.EventHandler(this.TmStatusTick);
      // 
      // LaFNameF
      // 
      this.LaFNameF.AutoSize = true;
      this.LaFNameF.Location = new System.Drawing.Point(180, 27);
      this.LaFNameF.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
      this.LaFNameF.Name = "LaFNameF";
      this.LaFNameF.Size = new System.Drawing.Size(91, 23);
      this.LaFNameF.TabIndex = 2;
      this.LaFNameF.Text = "文字目から";
      // 
      // LaFNameFmt
      // 
      this.LaFNameFmt.AutoSize = true;
      this.LaFNameFmt.Location = new System.Drawing.Point(12, 70);
      this.LaFNameFmt.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.LaFNameFmt.Name = "LaFNameFmt";
      this.LaFNameFmt.Size = new System.Drawing.Size(46, 23);
      this.LaFNameFmt.TabIndex = 6;
      this.LaFNameFmt.Text = "書式";
      // 
      // LaFName
      // 
      this.LaFName.AutoSize = true;
      this.LaFName.Location = new System.Drawing.Point(12, 24);
      this.LaFName.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
      this.LaFName.Name = "LaFName";
      this.LaFName.Size = new System.Drawing.Size(46, 23);
      this.LaFName.TabIndex = 0;
      this.LaFName.Text = "位置";
      // 
      // TbFName
      // 
      this.TbFName.AllowDrop = true;
      this.TbFName.Location = new System.Drawing.Point(63, 64);
      this.TbFName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TbFName.MaxLength = 256;
      this.TbFName.Name = "TbFName";
      this.TbFName.Size = new System.Drawing.Size(403, 30);
      this.TbFName.TabIndex = 7;
      this.TbFName.WordWrap = false;
      this.TbFName.TextChanged += new System.EventHandler(this.FileNameChanged);
      // 
      // TcFileDate
      // 
      this.TcFileDate.Controls.Add(this.TpManual);
      this.TcFileDate.Controls.Add(this.TpCopy);
      this.TcFileDate.Controls.Add(this.TpExif);
      this.TcFileDate.Controls.Add(this.TpFName);
      this.TcFileDate.Controls.Add(this.TpOffset);
      this.TcFileDate.Controls.Add(this.TpFolder);
      this.TcFileDate.ItemSize = new System.Drawing.Size(62, 20);
      this.TcFileDate.Location = new System.Drawing.Point(0, 68);
      this.TcFileDate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TcFileDate.Name = "TcFileDate";
      this.TcFileDate.SelectedIndex = 0;
      this.TcFileDate.ShowToolTips = true;
      this.TcFileDate.Size = new System.Drawing.Size(682, 196);
      this.TcFileDate.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.TcFileDate.TabIndex = 3;
      this.TcFileDate.SelectedIndexChanged += new System.EventHandler(this.TcFileDateSelectedIndexChanged);
      // 
      // TpManual
      // 
      this.TpManual.Controls.Add(this.PnDate);
      this.TpManual.Controls.Add(this.BtNow);
      this.TpManual.Controls.Add(this.BtModify);
      this.TpManual.Controls.Add(this.BtCreate);
      this.TpManual.Controls.Add(this.BtAccess);
      this.TpManual.Controls.Add(this.LaLoad);
      this.TpManual.Location = new System.Drawing.Point(4, 24);
      this.TpManual.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpManual.Name = "TpManual";
      this.TpManual.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpManual.Size = new System.Drawing.Size(674, 168);
      this.TpManual.TabIndex = 0;
      this.TpManual.Text = "手動";
      this.TpManual.UseVisualStyleBackColor = true;
      // 
      // TpCopy
      // 
      this.TpCopy.AutoScroll = true;
      this.TpCopy.Controls.Add(this.PnCopy);
      this.TpCopy.Controls.Add(this.LaCopyInf);
      this.TpCopy.Controls.Add(this.TbCopy);
      this.TpCopy.Controls.Add(this.BtFile);
      this.TpCopy.Controls.Add(this.BtFolder);
      this.TpCopy.Controls.Add(this.LaCopyFrom);
      this.TpCopy.Location = new System.Drawing.Point(4, 24);
      this.TpCopy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpCopy.Name = "TpCopy";
      this.TpCopy.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpCopy.Size = new System.Drawing.Size(674, 168);
      this.TpCopy.TabIndex = 1;
      this.TpCopy.Text = "コピー";
      this.TpCopy.UseVisualStyleBackColor = true;
      // 
      // PnCopy
      // 
      this.PnCopy.Controls.Add(this.LaCpA);
      this.PnCopy.Controls.Add(this.LaCpM);
      this.PnCopy.Controls.Add(this.LaCpC);
      this.PnCopy.Controls.Add(this.LaCpAD);
      this.PnCopy.Controls.Add(this.LaCpMD);
      this.PnCopy.Controls.Add(this.LaCpCD);
      this.PnCopy.Location = new System.Drawing.Point(0, 124);
      this.PnCopy.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.PnCopy.Name = "PnCopy";
      this.PnCopy.Size = new System.Drawing.Size(634, 90);
      this.PnCopy.TabIndex = 18;
      // 
      // LaCpA
      // 
      this.LaCpA.AutoSize = true;
      this.LaCpA.Location = new System.Drawing.Point(9, 60);
      this.LaCpA.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.LaCpA.Name = "LaCpA";
      this.LaCpA.Size = new System.Drawing.Size(101, 23);
      this.LaCpA.TabIndex = 17;
      this.LaCpA.Text = "アクセス日時";
      this.LaCpA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LaCpM
      // 
      this.LaCpM.AutoSize = true;
      this.LaCpM.Location = new System.Drawing.Point(9, 6);
      this.LaCpM.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.LaCpM.Name = "LaCpM";
      this.LaCpM.Size = new System.Drawing.Size(82, 23);
      this.LaCpM.TabIndex = 15;
      this.LaCpM.Text = "更新日時";
      this.LaCpM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LaCpC
      // 
      this.LaCpC.AutoSize = true;
      this.LaCpC.Location = new System.Drawing.Point(9, 33);
      this.LaCpC.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.LaCpC.Name = "LaCpC";
      this.LaCpC.Size = new System.Drawing.Size(82, 23);
      this.LaCpC.TabIndex = 16;
      this.LaCpC.Text = "作成日時";
      this.LaCpC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LaCpAD
      // 
      this.LaCpAD.AutoSize = true;
      this.LaCpAD.Location = new System.Drawing.Point(147, 60);
      this.LaCpAD.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.LaCpAD.Name = "LaCpAD";
      this.LaCpAD.Size = new System.Drawing.Size(253, 23);
      this.LaCpAD.TabIndex = 14;
      this.LaCpAD.Text = "2023/07/03 月 13:33:33.33";
      this.LaCpAD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LaCpMD
      // 
      this.LaCpMD.AutoSize = true;
      this.LaCpMD.Location = new System.Drawing.Point(147, 6);
      this.LaCpMD.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.LaCpMD.Name = "LaCpMD";
      this.LaCpMD.Size = new System.Drawing.Size(253, 23);
      this.LaCpMD.TabIndex = 12;
      this.LaCpMD.Text = "2023/07/03 月 13:33:33.33";
      this.LaCpMD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LaCpCD
      // 
      this.LaCpCD.AutoSize = true;
      this.LaCpCD.Location = new System.Drawing.Point(147, 33);
      this.LaCpCD.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.LaCpCD.Name = "LaCpCD";
      this.LaCpCD.Size = new System.Drawing.Size(253, 23);
      this.LaCpCD.TabIndex = 13;
      this.LaCpCD.Text = "2023/07/03 月 13:33:33.33";
      this.LaCpCD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TpExif
      // 
      this.TpExif.Controls.Add(this.LaExifOrg);
      this.TpExif.Controls.Add(this.LaExifDig);
      this.TpExif.Controls.Add(this.LaExifMod);
      this.TpExif.Controls.Add(this.RbModify);
      this.TpExif.Controls.Add(this.RbManual);
      this.TpExif.Controls.Add(this.RbOriginal);
      this.TpExif.Controls.Add(this.CxExifShow);
      this.TpExif.Controls.Add(this.RbAuto);
      this.TpExif.Controls.Add(this.RbDigitized);
      this.TpExif.Location = new System.Drawing.Point(4, 24);
      this.TpExif.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpExif.Name = "TpExif";
      this.TpExif.Size = new System.Drawing.Size(674, 168);
      this.TpExif.TabIndex = 2;
      this.TpExif.Text = "EXIF";
      this.TpExif.UseVisualStyleBackColor = true;
      // 
      // LaExifOrg
      // 
      this.LaExifOrg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LaExifOrg.AutoSize = true;
      this.LaExifOrg.Location = new System.Drawing.Point(189, 117);
      this.LaExifOrg.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaExifOrg.Name = "LaExifOrg";
      this.LaExifOrg.Size = new System.Drawing.Size(253, 23);
      this.LaExifOrg.TabIndex = 7;
      this.LaExifOrg.Text = "2023/07/03 月 13:33:33.33";
      this.LaExifOrg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LaExifDig
      // 
      this.LaExifDig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LaExifDig.AutoSize = true;
      this.LaExifDig.Location = new System.Drawing.Point(189, 84);
      this.LaExifDig.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaExifDig.Name = "LaExifDig";
      this.LaExifDig.Size = new System.Drawing.Size(253, 23);
      this.LaExifDig.TabIndex = 5;
      this.LaExifDig.Text = "2023/07/03 月 13:33:33.33";
      this.LaExifDig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LaExifMod
      // 
      this.LaExifMod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LaExifMod.AutoSize = true;
      this.LaExifMod.Location = new System.Drawing.Point(189, 51);
      this.LaExifMod.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaExifMod.Name = "LaExifMod";
      this.LaExifMod.Size = new System.Drawing.Size(253, 23);
      this.LaExifMod.TabIndex = 3;
      this.LaExifMod.Text = "2023/07/03 月 13:33:33.33";
      this.LaExifMod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // CxExifShow
      // 
      this.CxExifShow.AutoSize = true;
      this.CxExifShow.Location = new System.Drawing.Point(502, 16);
      this.CxExifShow.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxExifShow.Name = "CxExifShow";
      this.CxExifShow.Size = new System.Drawing.Size(151, 27);
      this.CxExifShow.TabIndex = 8;
      this.CxExifShow.Text = "日時を確認する";
      this.CxExifShow.UseVisualStyleBackColor = true;
      // 
      // TpFName
      // 
      this.TpFName.Controls.Add(this.NudFNameE);
      this.TpFName.Controls.Add(this.CxFNameCul);
      this.TpFName.Controls.Add(this.NudFNameL);
      this.TpFName.Controls.Add(this.LaFNameN);
      this.TpFName.Controls.Add(this.CmFName);
      this.TpFName.Controls.Add(this.CxFNameShow);
      this.TpFName.Controls.Add(this.NudFName);
      this.TpFName.Controls.Add(this.LaFName);
      this.TpFName.Controls.Add(this.LaFNameFmtE);
      this.TpFName.Controls.Add(this.TbFName);
      this.TpFName.Controls.Add(this.LaFNameF);
      this.TpFName.Controls.Add(this.LaFNameFmt);
      this.TpFName.Controls.Add(this.CxFNameUtc);
      this.TpFName.Location = new System.Drawing.Point(4, 24);
      this.TpFName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpFName.Name = "TpFName";
      this.TpFName.Size = new System.Drawing.Size(674, 168);
      this.TpFName.TabIndex = 3;
      this.TpFName.Text = "ファイル名";
      this.TpFName.UseVisualStyleBackColor = true;
      // 
      // NudFNameL
      // 
      this.NudFNameL.BackColor = System.Drawing.SystemColors.Window;
      this.NudFNameL.Location = new System.Drawing.Point(402, 21);
      this.NudFNameL.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudFNameL.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
      this.NudFNameL.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.NudFNameL.Name = "NudFNameL";
      this.NudFNameL.Size = new System.Drawing.Size(112, 30);
      this.NudFNameL.SuppressZero = false;
      this.NudFNameL.TabIndex = 4;
      this.NudFNameL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudFNameL.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.NudFNameL.ValueChanged += new System.EventHandler(this.FileNameChanged);
      // 
      // LaFNameN
      // 
      this.LaFNameN.AutoSize = true;
      this.LaFNameN.Location = new System.Drawing.Point(519, 27);
      this.LaFNameN.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
      this.LaFNameN.Name = "LaFNameN";
      this.LaFNameN.Size = new System.Drawing.Size(93, 23);
      this.LaFNameN.TabIndex = 5;
      this.LaFNameN.Text = "文字目まで";
      // 
      // CmFName
      // 
      this.CmFName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CmFName.FormattingEnabled = true;
      this.CmFName.Items.AddRange(new object[] {
            " 後ろから",
            " 長さ"});
      this.CmFName.Location = new System.Drawing.Point(280, 21);
      this.CmFName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CmFName.Name = "CmFName";
      this.CmFName.Size = new System.Drawing.Size(110, 31);
      this.CmFName.TabIndex = 3;
      this.CmFName.SelectedIndexChanged += new System.EventHandler(this.FileNameChanged);
      // 
      // CxFNameShow
      // 
      this.CxFNameShow.AutoSize = true;
      this.CxFNameShow.Location = new System.Drawing.Point(477, 108);
      this.CxFNameShow.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxFNameShow.Name = "CxFNameShow";
      this.CxFNameShow.Size = new System.Drawing.Size(151, 27);
      this.CxFNameShow.TabIndex = 11;
      this.CxFNameShow.Text = "日時を確認する";
      this.CxFNameShow.UseVisualStyleBackColor = true;
      // 
      // NudFName
      // 
      this.NudFName.BackColor = System.Drawing.SystemColors.Window;
      this.NudFName.Location = new System.Drawing.Point(63, 21);
      this.NudFName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudFName.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
      this.NudFName.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.NudFName.Name = "NudFName";
      this.NudFName.Size = new System.Drawing.Size(112, 30);
      this.NudFName.SuppressZero = false;
      this.NudFName.TabIndex = 1;
      this.NudFName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudFName.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.NudFName.ValueChanged += new System.EventHandler(this.FileNameChanged);
      // 
      // TpOffset
      // 
      this.TpOffset.Controls.Add(this.CxOfsDecPoint);
      this.TpOffset.Controls.Add(this.CxOfsNegative);
      this.TpOffset.Controls.Add(this.NudOfsMicro);
      this.TpOffset.Controls.Add(this.BtOfsNormal);
      this.TpOffset.Controls.Add(this.BtOfsReset);
      this.TpOffset.Controls.Add(this.NudOfsMSec);
      this.TpOffset.Controls.Add(this.RbOfsSub);
      this.TpOffset.Controls.Add(this.RbOfsAdd);
      this.TpOffset.Controls.Add(this.NudOfsSec);
      this.TpOffset.Controls.Add(this.NudOfsMin);
      this.TpOffset.Controls.Add(this.NudOfsHour);
      this.TpOffset.Controls.Add(this.NudOfsDay);
      this.TpOffset.Controls.Add(this.LaOfsMicroH);
      this.TpOffset.Controls.Add(this.LaOfsMSecH);
      this.TpOffset.Controls.Add(this.LaOfsSH);
      this.TpOffset.Controls.Add(this.LaOfsHH);
      this.TpOffset.Controls.Add(this.LaOfsMinH);
      this.TpOffset.Controls.Add(this.LaOfsDH);
      this.TpOffset.Location = new System.Drawing.Point(4, 24);
      this.TpOffset.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpOffset.Name = "TpOffset";
      this.TpOffset.Size = new System.Drawing.Size(674, 168);
      this.TpOffset.TabIndex = 4;
      this.TpOffset.Text = "オフセット";
      this.TpOffset.UseVisualStyleBackColor = true;
      // 
      // CxOfsNegative
      // 
      this.CxOfsNegative.AutoSize = true;
      this.CxOfsNegative.Location = new System.Drawing.Point(308, 15);
      this.CxOfsNegative.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.CxOfsNegative.Name = "CxOfsNegative";
      this.CxOfsNegative.Size = new System.Drawing.Size(137, 27);
      this.CxOfsNegative.TabIndex = 2;
      this.CxOfsNegative.Text = "負の値を許容";
      this.CxOfsNegative.UseVisualStyleBackColor = true;
      this.CxOfsNegative.CheckedChanged += new System.EventHandler(this.CxOfsNegativeCheckedChanged);
      // 
      // NudOfsMicro
      // 
      this.NudOfsMicro.BackColor = System.Drawing.SystemColors.Window;
      this.NudOfsMicro.DecimalPlaces = 1;
      this.NudOfsMicro.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      this.NudOfsMicro.Location = new System.Drawing.Point(189, 98);
      this.NudOfsMicro.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudOfsMicro.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            0});
      this.NudOfsMicro.Name = "NudOfsMicro";
      this.NudOfsMicro.Size = new System.Drawing.Size(112, 30);
      this.NudOfsMicro.SuppressZero = false;
      this.NudOfsMicro.TabIndex = 14;
      this.NudOfsMicro.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudOfsMicro.ValueChanged += new System.EventHandler(this.NudOfsValueChanged);
      // 
      // BtOfsNormal
      // 
      this.BtOfsNormal.Location = new System.Drawing.Point(408, 105);
      this.BtOfsNormal.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtOfsNormal.Name = "BtOfsNormal";
      this.BtOfsNormal.Size = new System.Drawing.Size(112, 40);
      this.BtOfsNormal.TabIndex = 16;
      this.BtOfsNormal.Text = "正規化";
      this.BtOfsNormal.UseVisualStyleBackColor = true;
      this.BtOfsNormal.Click += new System.EventHandler(this.BtOfsNormalClick);
      // 
      // BtOfsReset
      // 
      this.BtOfsReset.Location = new System.Drawing.Point(540, 105);
      this.BtOfsReset.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.BtOfsReset.Name = "BtOfsReset";
      this.BtOfsReset.Size = new System.Drawing.Size(112, 40);
      this.BtOfsReset.TabIndex = 17;
      this.BtOfsReset.Text = "値リセット";
      this.BtOfsReset.UseVisualStyleBackColor = true;
      this.BtOfsReset.Click += new System.EventHandler(this.BtOfsResetValueClick);
      // 
      // NudOfsMSec
      // 
      this.NudOfsMSec.BackColor = System.Drawing.SystemColors.Window;
      this.NudOfsMSec.Location = new System.Drawing.Point(18, 98);
      this.NudOfsMSec.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudOfsMSec.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            0});
      this.NudOfsMSec.Name = "NudOfsMSec";
      this.NudOfsMSec.Size = new System.Drawing.Size(112, 30);
      this.NudOfsMSec.SuppressZero = false;
      this.NudOfsMSec.TabIndex = 12;
      this.NudOfsMSec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudOfsMSec.ValueChanged += new System.EventHandler(this.NudOfsValueChanged);
      // 
      // NudOfsSec
      // 
      this.NudOfsSec.BackColor = System.Drawing.SystemColors.Window;
      this.NudOfsSec.Location = new System.Drawing.Point(514, 57);
      this.NudOfsSec.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudOfsSec.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            0});
      this.NudOfsSec.Name = "NudOfsSec";
      this.NudOfsSec.Size = new System.Drawing.Size(112, 30);
      this.NudOfsSec.SuppressZero = false;
      this.NudOfsSec.TabIndex = 10;
      this.NudOfsSec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudOfsSec.ValueChanged += new System.EventHandler(this.NudOfsValueChanged);
      // 
      // NudOfsMin
      // 
      this.NudOfsMin.BackColor = System.Drawing.SystemColors.Window;
      this.NudOfsMin.Location = new System.Drawing.Point(358, 54);
      this.NudOfsMin.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudOfsMin.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            0});
      this.NudOfsMin.Name = "NudOfsMin";
      this.NudOfsMin.Size = new System.Drawing.Size(112, 30);
      this.NudOfsMin.SuppressZero = false;
      this.NudOfsMin.TabIndex = 8;
      this.NudOfsMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudOfsMin.ValueChanged += new System.EventHandler(this.NudOfsValueChanged);
      // 
      // NudOfsHour
      // 
      this.NudOfsHour.BackColor = System.Drawing.SystemColors.Window;
      this.NudOfsHour.Location = new System.Drawing.Point(189, 54);
      this.NudOfsHour.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudOfsHour.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            0});
      this.NudOfsHour.Name = "NudOfsHour";
      this.NudOfsHour.Size = new System.Drawing.Size(112, 30);
      this.NudOfsHour.SuppressZero = false;
      this.NudOfsHour.TabIndex = 6;
      this.NudOfsHour.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudOfsHour.ValueChanged += new System.EventHandler(this.NudOfsValueChanged);
      // 
      // NudOfsDay
      // 
      this.NudOfsDay.BackColor = System.Drawing.SystemColors.Window;
      this.NudOfsDay.Location = new System.Drawing.Point(18, 54);
      this.NudOfsDay.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.NudOfsDay.Maximum = new decimal(new int[] {
            3000000,
            0,
            0,
            0});
      this.NudOfsDay.Name = "NudOfsDay";
      this.NudOfsDay.Size = new System.Drawing.Size(112, 30);
      this.NudOfsDay.SuppressZero = false;
      this.NudOfsDay.TabIndex = 4;
      this.NudOfsDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.NudOfsDay.ValueChanged += new System.EventHandler(this.NudOfsValueChanged);
      // 
      // LaOfsMicroH
      // 
      this.LaOfsMicroH.AutoSize = true;
      this.LaOfsMicroH.Location = new System.Drawing.Point(303, 104);
      this.LaOfsMicroH.Margin = new System.Windows.Forms.Padding(0);
      this.LaOfsMicroH.Name = "LaOfsMicroH";
      this.LaOfsMicroH.Size = new System.Drawing.Size(45, 23);
      this.LaOfsMicroH.TabIndex = 15;
      this.LaOfsMicroH.Text = "μ 秒";
      // 
      // LaOfsMSecH
      // 
      this.LaOfsMSecH.AutoSize = true;
      this.LaOfsMSecH.Location = new System.Drawing.Point(132, 105);
      this.LaOfsMSecH.Margin = new System.Windows.Forms.Padding(0);
      this.LaOfsMSecH.Name = "LaOfsMSecH";
      this.LaOfsMSecH.Size = new System.Drawing.Size(51, 23);
      this.LaOfsMSecH.TabIndex = 13;
      this.LaOfsMSecH.Text = "m 秒";
      // 
      // LaOfsSH
      // 
      this.LaOfsSH.AutoSize = true;
      this.LaOfsSH.Location = new System.Drawing.Point(628, 64);
      this.LaOfsSH.Margin = new System.Windows.Forms.Padding(0);
      this.LaOfsSH.Name = "LaOfsSH";
      this.LaOfsSH.Size = new System.Drawing.Size(28, 23);
      this.LaOfsSH.TabIndex = 11;
      this.LaOfsSH.Text = "秒";
      // 
      // LaOfsHH
      // 
      this.LaOfsHH.AutoSize = true;
      this.LaOfsHH.Location = new System.Drawing.Point(303, 60);
      this.LaOfsHH.Margin = new System.Windows.Forms.Padding(0);
      this.LaOfsHH.Name = "LaOfsHH";
      this.LaOfsHH.Size = new System.Drawing.Size(46, 23);
      this.LaOfsHH.TabIndex = 7;
      this.LaOfsHH.Text = "時間";
      // 
      // LaOfsMinH
      // 
      this.LaOfsMinH.AutoSize = true;
      this.LaOfsMinH.Location = new System.Drawing.Point(472, 60);
      this.LaOfsMinH.Margin = new System.Windows.Forms.Padding(0);
      this.LaOfsMinH.Name = "LaOfsMinH";
      this.LaOfsMinH.Size = new System.Drawing.Size(28, 23);
      this.LaOfsMinH.TabIndex = 9;
      this.LaOfsMinH.Text = "分";
      // 
      // LaOfsDH
      // 
      this.LaOfsDH.AutoSize = true;
      this.LaOfsDH.Location = new System.Drawing.Point(132, 60);
      this.LaOfsDH.Margin = new System.Windows.Forms.Padding(0);
      this.LaOfsDH.Name = "LaOfsDH";
      this.LaOfsDH.Size = new System.Drawing.Size(28, 23);
      this.LaOfsDH.TabIndex = 5;
      this.LaOfsDH.Text = "日";
      // 
      // TpFolder
      // 
      this.TpFolder.Controls.Add(this.TbFoMatch);
      this.TpFolder.Controls.Add(this.CmFoMatch);
      this.TpFolder.Controls.Add(this.CxFoSub);
      this.TpFolder.Controls.Add(this.PnFoMulti);
      this.TpFolder.Controls.Add(this.CxFoWithFolder);
      this.TpFolder.Controls.Add(this.LaFoDateKind);
      this.TpFolder.Controls.Add(this.RbFoCre);
      this.TpFolder.Controls.Add(this.RbFoMod);
      this.TpFolder.Location = new System.Drawing.Point(4, 24);
      this.TpFolder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TpFolder.Name = "TpFolder";
      this.TpFolder.Size = new System.Drawing.Size(674, 168);
      this.TpFolder.TabIndex = 5;
      this.TpFolder.Text = "フォルダ";
      this.TpFolder.UseVisualStyleBackColor = true;
      // 
      // TbFoMatch
      // 
      this.TbFoMatch.Location = new System.Drawing.Point(144, 118);
      this.TbFoMatch.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.TbFoMatch.Name = "TbFoMatch";
      this.TbFoMatch.Size = new System.Drawing.Size(506, 30);
      this.TbFoMatch.TabIndex = 7;
      this.TbFoMatch.TextChanged += new System.EventHandler(this.TbFoMatchTextChanged);
      // 
      // PnFoMulti
      // 
      this.PnFoMulti.Controls.Add(this.RbFoOldest);
      this.PnFoMulti.Controls.Add(this.RbFoNewest);
      this.PnFoMulti.Controls.Add(this.LaFoMulti);
      this.PnFoMulti.Location = new System.Drawing.Point(0, 42);
      this.PnFoMulti.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
      this.PnFoMulti.Name = "PnFoMulti";
      this.PnFoMulti.Size = new System.Drawing.Size(664, 38);
      this.PnFoMulti.TabIndex = 4;
      // 
      // RbFoOldest
      // 
      this.RbFoOldest.AutoSize = true;
      this.RbFoOldest.Checked = true;
      this.RbFoOldest.Location = new System.Drawing.Point(183, 4);
      this.RbFoOldest.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.RbFoOldest.Name = "RbFoOldest";
      this.RbFoOldest.Size = new System.Drawing.Size(122, 27);
      this.RbFoOldest.TabIndex = 1;
      this.RbFoOldest.TabStop = true;
      this.RbFoOldest.Text = "最古の日時";
      this.RbFoOldest.UseVisualStyleBackColor = true;
      // 
      // RbFoNewest
      // 
      this.RbFoNewest.AutoSize = true;
      this.RbFoNewest.Location = new System.Drawing.Point(316, 4);
      this.RbFoNewest.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.RbFoNewest.Name = "RbFoNewest";
      this.RbFoNewest.Size = new System.Drawing.Size(122, 27);
      this.RbFoNewest.TabIndex = 2;
      this.RbFoNewest.Text = "最新の日時";
      this.RbFoNewest.UseVisualStyleBackColor = true;
      // 
      // LaFoDateKind
      // 
      this.LaFoDateKind.AutoSize = true;
      this.LaFoDateKind.Location = new System.Drawing.Point(18, 12);
      this.LaFoDateKind.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.LaFoDateKind.Name = "LaFoDateKind";
      this.LaFoDateKind.Size = new System.Drawing.Size(111, 23);
      this.LaFoDateKind.TabIndex = 0;
      this.LaFoDateKind.Text = "参照する日時";
      // 
      // RbFoCre
      // 
      this.RbFoCre.AutoSize = true;
      this.RbFoCre.Location = new System.Drawing.Point(316, 10);
      this.RbFoCre.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.RbFoCre.Name = "RbFoCre";
      this.RbFoCre.Size = new System.Drawing.Size(107, 27);
      this.RbFoCre.TabIndex = 2;
      this.RbFoCre.Text = "作成日時";
      this.RbFoCre.UseVisualStyleBackColor = true;
      // 
      // RbFoMod
      // 
      this.RbFoMod.AutoSize = true;
      this.RbFoMod.Checked = true;
      this.RbFoMod.Location = new System.Drawing.Point(183, 9);
      this.RbFoMod.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.RbFoMod.Name = "RbFoMod";
      this.RbFoMod.Size = new System.Drawing.Size(107, 27);
      this.RbFoMod.TabIndex = 1;
      this.RbFoMod.TabStop = true;
      this.RbFoMod.Text = "更新日時";
      this.RbFoMod.UseVisualStyleBackColor = true;
      // 
      // CxSetTo
      // 
      this.CxSetTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.CxSetTo.AutoSize = true;
      this.CxSetTo.Enabled = false;
      this.CxSetTo.Location = new System.Drawing.Point(18, 283);
      this.CxSetTo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 0);
      this.CxSetTo.Name = "CxSetTo";
      this.CxSetTo.Size = new System.Drawing.Size(90, 27);
      this.CxSetTo.TabIndex = 4;
      this.CxSetTo.Text = "設定先";
      this.CxSetTo.UseVisualStyleBackColor = true;
      this.CxSetTo.CheckStateChanged += new System.EventHandler(this.CxSetToCheckStateChanged);
      // 
      // UfFileDate
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.ControlLight;
      this.ClientSize = new System.Drawing.Size(681, 460);
      this.ContextMenuStrip = this.Cms;
      this.Controls.Add(this.CxSetTo);
      this.Controls.Add(this.BtRefresh);
      this.Controls.Add(this.CxSimple);
      this.Controls.Add(this.TcFileDate);
      this.Controls.Add(this.CxTest);
      this.Controls.Add(this.LaAccess);
      this.Controls.Add(this.LaDir);
      this.Controls.Add(this.CxCurrent);
      this.Controls.Add(this.LaFile);
      this.Controls.Add(this.BtCancel);
      this.Controls.Add(this.BtOk);
      this.Controls.Add(this.LaCreate);
      this.Controls.Add(this.CxAccess);
      this.Controls.Add(this.CxCreate);
      this.Controls.Add(this.CxModify);
      this.Controls.Add(this.LaModify);
      this.Controls.Add(this.LaStatus);
      this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.MaximizeBox = false;
      this.Name = "UfFileDate";
      this.Text = "ファイル日時設定";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UfFileDateFormClosing);
      this.Load += new System.EventHandler(this.UfFileDateLoad);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.UfFileDateKeyUp);
      this.PnTbDate.ResumeLayout(false);
      this.PnTbDate.PerformLayout();
      this.PnDate.ResumeLayout(false);
      this.PnDate.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NudTicks)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudBinary)).EndInit();
      this.Cms.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.NudFNameE)).EndInit();
      this.TcFileDate.ResumeLayout(false);
      this.TpManual.ResumeLayout(false);
      this.TpManual.PerformLayout();
      this.TpCopy.ResumeLayout(false);
      this.TpCopy.PerformLayout();
      this.PnCopy.ResumeLayout(false);
      this.PnCopy.PerformLayout();
      this.TpExif.ResumeLayout(false);
      this.TpExif.PerformLayout();
      this.TpFName.ResumeLayout(false);
      this.TpFName.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NudFNameL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudFName)).EndInit();
      this.TpOffset.ResumeLayout(false);
      this.TpOffset.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsMicro)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsMSec)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsSec)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsHour)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NudOfsDay)).EndInit();
      this.TpFolder.ResumeLayout(false);
      this.TpFolder.PerformLayout();
      this.PnFoMulti.ResumeLayout(false);
      this.PnFoMulti.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

   }

   #endregion

   }
}
