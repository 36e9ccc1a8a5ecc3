namespace NsFindFile {

public partial class UfFindFile : System.Windows.Forms.Form {
	void InitializeComponent() {
		components = new System.ComponentModel.Container();
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(NsFindFile.UfFindFile));
		btFileOpen = new System.Windows.Forms.Button();
		CtExecute = new System.Windows.Forms.ContextMenuStrip(components);
		TsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
		TsmiFolder = new System.Windows.Forms.ToolStripMenuItem();
		TsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
		TsmiShell = new System.Windows.Forms.ToolStripMenuItem();
		TsmiSetDate = new System.Windows.Forms.ToolStripMenuItem();
		TsmiPath = new System.Windows.Forms.ToolStripMenuItem();
		TsmiLine = new System.Windows.Forms.ToolStripMenuItem();
		Tss0 = new System.Windows.Forms.ToolStripSeparator();
		TsmiExeA = new System.Windows.Forms.ToolStripMenuItem();
		TsmiExeB = new System.Windows.Forms.ToolStripMenuItem();
		TsmiExeC = new System.Windows.Forms.ToolStripMenuItem();
		Tss1 = new System.Windows.Forms.ToolStripSeparator();
		TsmiHistory = new System.Windows.Forms.ToolStripMenuItem();
		laFileSts = new System.Windows.Forms.Label();
		lvFile = new System.Windows.Forms.ListView();
		chName = new System.Windows.Forms.ColumnHeader();
		chDir = new System.Windows.Forms.ColumnHeader();
		chLastWrite = new System.Windows.Forms.ColumnHeader();
		chCreate = new System.Windows.Forms.ColumnHeader();
		chSize = new System.Windows.Forms.ColumnHeader();
		chAttr = new System.Windows.Forms.ColumnHeader();
		ctMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
		dummyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		tbFileDir = new System.Windows.Forms.TextBox();
		cmFileName = new System.Windows.Forms.ComboBox();
		btDir = new System.Windows.Forms.Button();
		btName = new System.Windows.Forms.Button();
		btFileStart = new System.Windows.Forms.Button();
		laFileDir = new System.Windows.Forms.Label();
		cxFileSubDir = new System.Windows.Forms.CheckBox();
		taFind = new System.Windows.Forms.TabControl();
		pgFile = new System.Windows.Forms.TabPage();
		pnAddMatch = new System.Windows.Forms.Panel();
		nudFileSizeGe = new Library.NumericUpDownB();
		nudFileSizeLe = new Library.NumericUpDownB();
		cxFileL = new System.Windows.Forms.CheckBox();
		cxFileSize = new System.Windows.Forms.CheckBox();
		cxFileE = new System.Windows.Forms.CheckBox();
		cxFileI = new System.Windows.Forms.CheckBox();
		cmFileSize = new System.Windows.Forms.ComboBox();
		cxFileO = new System.Windows.Forms.CheckBox();
		cxFileC = new System.Windows.Forms.CheckBox();
		cxFileSizeLe = new System.Windows.Forms.CheckBox();
		cxFileP = new System.Windows.Forms.CheckBox();
		cxFileSizeGe = new System.Windows.Forms.CheckBox();
		cxFileT = new System.Windows.Forms.CheckBox();
		cxFileR = new System.Windows.Forms.CheckBox();
		cxFileA = new System.Windows.Forms.CheckBox();
		cxFileAttr = new System.Windows.Forms.CheckBox();
		cxFileS = new System.Windows.Forms.CheckBox();
		cxFileH = new System.Windows.Forms.CheckBox();
		cxFileCreate = new System.Windows.Forms.CheckBox();
		cxFileWrite = new System.Windows.Forms.CheckBox();
		cxFileBefore = new System.Windows.Forms.CheckBox();
		cxFileAfter = new System.Windows.Forms.CheckBox();
		dtpFileAfter = new System.Windows.Forms.DateTimePicker();
		dtpFileBefore = new System.Windows.Forms.DateTimePicker();
		laFileName = new System.Windows.Forms.Label();
		pgDir = new System.Windows.Forms.TabPage();
		pnDirAddMatch = new System.Windows.Forms.Panel();
		nudDirGe = new Library.NumericUpDownB();
		nudDirLe = new Library.NumericUpDownB();
		cmDirItems = new System.Windows.Forms.ComboBox();
		cxDirL = new System.Windows.Forms.CheckBox();
		cxDirItems = new System.Windows.Forms.CheckBox();
		cxDirE = new System.Windows.Forms.CheckBox();
		cxDirI = new System.Windows.Forms.CheckBox();
		cxDirO = new System.Windows.Forms.CheckBox();
		cxDirC = new System.Windows.Forms.CheckBox();
		cxDirLe = new System.Windows.Forms.CheckBox();
		cxDirP = new System.Windows.Forms.CheckBox();
		cxDirGe = new System.Windows.Forms.CheckBox();
		cxDirT = new System.Windows.Forms.CheckBox();
		cxDirR = new System.Windows.Forms.CheckBox();
		cxDirA = new System.Windows.Forms.CheckBox();
		cxDirAttr = new System.Windows.Forms.CheckBox();
		cxDirS = new System.Windows.Forms.CheckBox();
		cxDirH = new System.Windows.Forms.CheckBox();
		btDirOpen = new System.Windows.Forms.Button();
		cxDirCreate = new System.Windows.Forms.CheckBox();
		cxDirWrite = new System.Windows.Forms.CheckBox();
		cmDirName = new System.Windows.Forms.ComboBox();
		cxDirBefore = new System.Windows.Forms.CheckBox();
		cxDirAfter = new System.Windows.Forms.CheckBox();
		btDirDir = new System.Windows.Forms.Button();
		dtpDirAfter = new System.Windows.Forms.DateTimePicker();
		laDirSts = new System.Windows.Forms.Label();
		dtpDirBefore = new System.Windows.Forms.DateTimePicker();
		btDirName = new System.Windows.Forms.Button();
		btDirStart = new System.Windows.Forms.Button();
		lvDir = new System.Windows.Forms.ListView();
		chDirName = new System.Windows.Forms.ColumnHeader();
		chDirDir = new System.Windows.Forms.ColumnHeader();
		chDirDirs = new System.Windows.Forms.ColumnHeader();
		chDirFiles = new System.Windows.Forms.ColumnHeader();
		chDirLastWrite = new System.Windows.Forms.ColumnHeader();
		chDirCreate = new System.Windows.Forms.ColumnHeader();
		chDirAttr = new System.Windows.Forms.ColumnHeader();
		laDirDir = new System.Windows.Forms.Label();
		laDirName = new System.Windows.Forms.Label();
		tbDirDir = new System.Windows.Forms.TextBox();
		cxDirSubDir = new System.Windows.Forms.CheckBox();
		pgUpdate = new System.Windows.Forms.TabPage();
		btUpdateOpen = new System.Windows.Forms.Button();
		tbExclude = new System.Windows.Forms.TextBox();
		laExclude = new System.Windows.Forms.Label();
		cmUpdateName = new System.Windows.Forms.ComboBox();
		btUpdateDir = new System.Windows.Forms.Button();
		laUpdateSts = new System.Windows.Forms.Label();
		btUpdateName = new System.Windows.Forms.Button();
		btUpdateStart = new System.Windows.Forms.Button();
		lvUpdate = new System.Windows.Forms.ListView();
		chUpdSub = new System.Windows.Forms.ColumnHeader();
		chUpdFileWrite = new System.Windows.Forms.ColumnHeader();
		chUpdFileWriteDate = new System.Windows.Forms.ColumnHeader();
		chUpdFileCreate = new System.Windows.Forms.ColumnHeader();
		chUpdFileCreateDate = new System.Windows.Forms.ColumnHeader();
		chUpdDirWrite = new System.Windows.Forms.ColumnHeader();
		chUpdDirWriteDate = new System.Windows.Forms.ColumnHeader();
		chUpdDirCreate = new System.Windows.Forms.ColumnHeader();
		chUpdDirCreateDate = new System.Windows.Forms.ColumnHeader();
		laUpdateDir = new System.Windows.Forms.Label();
		laUpdateName = new System.Windows.Forms.Label();
		tbUpdateDir = new System.Windows.Forms.TextBox();
		cxUpdateSubDir = new System.Windows.Forms.CheckBox();
		pgError = new System.Windows.Forms.TabPage();
		btErrorOpen = new System.Windows.Forms.Button();
		laError = new System.Windows.Forms.Label();
		lvError = new System.Windows.Forms.ListView();
		chErDate = new System.Windows.Forms.ColumnHeader();
		chErDir = new System.Windows.Forms.ColumnHeader();
		chErDesc = new System.Windows.Forms.ColumnHeader();
		chErInfo = new System.Windows.Forms.ColumnHeader();
		pgSettings = new System.Windows.Forms.TabPage();
		nudListUpdate = new Library.NumericUpDownB();
		PnSep00 = new System.Windows.Forms.Panel();
		CxListPossible = new System.Windows.Forms.CheckBox();
		cxChangeAttr = new System.Windows.Forms.CheckBox();
		cxAddMatch = new System.Windows.Forms.CheckBox();
		cmExcept = new System.Windows.Forms.ComboBox();
		laExcept = new System.Windows.Forms.Label();
		cxErrorDialog = new System.Windows.Forms.CheckBox();
		cxCase = new System.Windows.Forms.CheckBox();
		laAttribute = new System.Windows.Forms.Label();
		cmAttribute = new System.Windows.Forms.ComboBox();
		cxDayWeek = new System.Windows.Forms.CheckBox();
		btReset = new System.Windows.Forms.Button();
		laDateFmt = new System.Windows.Forms.Label();
		cmDateFmt = new System.Windows.Forms.ComboBox();
		laListUnit = new System.Windows.Forms.Label();
		laListUpdate = new System.Windows.Forms.Label();
		cxSortFind = new System.Windows.Forms.CheckBox();
		laStatus = new System.Windows.Forms.Label();
		cmStatus = new System.Windows.Forms.ComboBox();
		cxRestoreLoc = new System.Windows.Forms.CheckBox();
		cxAbsPath = new System.Windows.Forms.CheckBox();
		cxExportParam = new System.Windows.Forms.CheckBox();
		cxDelimLf = new System.Windows.Forms.CheckBox();
		tmListView = new System.Windows.Forms.Timer(components);
		ttListUpdate = new System.Windows.Forms.ToolTip(components);
		ttRegex = new System.Windows.Forms.ToolTip(components);
		ttGeneral = new System.Windows.Forms.ToolTip(components);
		CtExecute.SuspendLayout();
		ctMenuStrip.SuspendLayout();
		taFind.SuspendLayout();
		pgFile.SuspendLayout();
		pnAddMatch.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(nudFileSizeGe)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(nudFileSizeLe)).BeginInit();
		pgDir.SuspendLayout();
		pnDirAddMatch.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(nudDirGe)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(nudDirLe)).BeginInit();
		pgUpdate.SuspendLayout();
		pgError.SuspendLayout();
		pgSettings.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(nudListUpdate)).BeginInit();
		SuspendLayout();
		//
		// btFileOpen
		//
		btFileOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		btFileOpen.ContextMenuStrip = CtExecute;
		btFileOpen.Enabled = false;
		btFileOpen.Location = new System.Drawing.Point(413, 263);
		btFileOpen.Name = "btFileOpen";
		btFileOpen.Size = new System.Drawing.Size(75, 27);
		btFileOpen.TabIndex = 17;
		btFileOpen.Text = "開く";
		btFileOpen.UseVisualStyleBackColor = true;
		btFileOpen.Click += btFileOpenClick;
		//
		// CtExecute
		//
		CtExecute.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            TsmiOpen,
            TsmiFolder,
            TsmiDelete,
            TsmiShell,
            TsmiSetDate,
            TsmiPath,
            TsmiLine,
            Tss0,
            TsmiExeA,
            TsmiExeB,
            TsmiExeC,
            Tss1,
            TsmiHistory});
		CtExecute.Name = "CtExecute";
		CtExecute.ShowCheckMargin = true;
		CtExecute.ShowImageMargin = false;
		CtExecute.Size = new System.Drawing.Size(207, 258);
		CtExecute.ItemClicked += CtExecuteItemClicked;
		//
		// TsmiOpen
		//
		TsmiOpen.Name = "TsmiOpen";
		TsmiOpen.Size = new System.Drawing.Size(206, 22);
		TsmiOpen.Text = "開く(&O)";
		//
		// TsmiFolder
		//
		TsmiFolder.Name = "TsmiFolder";
		TsmiFolder.Size = new System.Drawing.Size(206, 22);
		TsmiFolder.Text = "親フォルダを開く(&F)";
		//
		// TsmiDelete
		//
		TsmiDelete.Name = "TsmiDelete";
		TsmiDelete.Size = new System.Drawing.Size(206, 22);
		TsmiDelete.Text = "削除する(&D)";
		//
		// TsmiShell
		//
		TsmiShell.Name = "TsmiShell";
		TsmiShell.Size = new System.Drawing.Size(206, 22);
		TsmiShell.Text = "シェル・メニューを表示する(&S)";
		//
		// TsmiSetDate
		//
		TsmiSetDate.Name = "TsmiSetDate";
		TsmiSetDate.Size = new System.Drawing.Size(206, 22);
		TsmiSetDate.Text = "ファイル日時を設定する(&T)";
		//
		// TsmiPath
		//
		TsmiPath.Name = "TsmiPath";
		TsmiPath.Size = new System.Drawing.Size(206, 22);
		TsmiPath.Text = "パスをコピーする(&C)";
		//
		// TsmiLine
		//
		TsmiLine.Name = "TsmiLine";
		TsmiLine.Size = new System.Drawing.Size(206, 22);
		TsmiLine.Text = "行をコピーする(&L)";
		//
		// Tss0
		//
		Tss0.Name = "Tss0";
		Tss0.Size = new System.Drawing.Size(203, 6);
		//
		// TsmiExeA
		//
		TsmiExeA.Name = "TsmiExeA";
		TsmiExeA.Size = new System.Drawing.Size(206, 22);
		TsmiExeA.Text = "実行 A(&A)";
		TsmiExeA.ToolTipText = "Shift+ で設定";
		//
		// TsmiExeB
		//
		TsmiExeB.Name = "TsmiExeB";
		TsmiExeB.Size = new System.Drawing.Size(206, 22);
		TsmiExeB.Text = "実行 B(&B)";
		TsmiExeB.ToolTipText = "Shift+ で設定";
		//
		// TsmiExeC
		//
		TsmiExeC.Name = "TsmiExeC";
		TsmiExeC.Size = new System.Drawing.Size(206, 22);
		TsmiExeC.Text = "実行 C(&C)";
		TsmiExeC.ToolTipText = "Shift+ で設定";
		//
		// Tss1
		//
		Tss1.Name = "Tss1";
		Tss1.Size = new System.Drawing.Size(203, 6);
		//
		// TsmiHistory
		//
		TsmiHistory.Name = "TsmiHistory";
		TsmiHistory.Size = new System.Drawing.Size(206, 22);
		TsmiHistory.Text = "履歴に記録する(&H)";
		TsmiHistory.ToolTipText = "ボタンの設定を履歴呼び出しで戻せるようにします。\r\n（注意）実行A, B. C の場合、その設定内容まで\r\nは記録しません。";
		//
		// laFileSts
		//
		laFileSts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		laFileSts.AutoSize = true;
		laFileSts.Location = new System.Drawing.Point(6, 262);
		laFileSts.Margin = new System.Windows.Forms.Padding(3);
		laFileSts.Name = "laFileSts";
		laFileSts.Size = new System.Drawing.Size(56, 30);
		laFileSts.TabIndex = 16;
		laFileSts.Text = "laFileSts\r\n012345";
		laFileSts.MouseDown += laSts_MouseDown;
		//
		// lvFile
		//
		lvFile.AllowColumnReorder = true;
		lvFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chName,
            chDir,
            chLastWrite,
            chCreate,
            chSize,
            chAttr});
		lvFile.FullRowSelect = true;
		lvFile.GridLines = true;
		lvFile.HideSelection = false;
		lvFile.Location = new System.Drawing.Point(2, 128);
		lvFile.MultiSelect = false;
		lvFile.Name = "lvFile";
		lvFile.ShowItemToolTips = true;
		lvFile.Size = new System.Drawing.Size(486, 130);
		lvFile.TabIndex = 15;
		lvFile.UseCompatibleStateImageBehavior = false;
		lvFile.View = System.Windows.Forms.View.Details;
		lvFile.ColumnClick += lvFile_ColumnClick;
		lvFile.SelectedIndexChanged += ListView_SelectedIndexChanged;
		lvFile.DoubleClick += ListView_DoubleClick;
		//
		// chName
		//
		chName.Text = "名前";
		chName.Width = 120;
		//
		// chDir
		//
		chDir.Text = "場所";
		chDir.Width = 200;
		//
		// chLastWrite
		//
		chLastWrite.Text = "更新日時";
		chLastWrite.Width = 115;
		//
		// chCreate
		//
		chCreate.Text = "作成日時";
		chCreate.Width = 115;
		//
		// chSize
		//
		chSize.Text = "サイズ";
		chSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		chSize.Width = 80;
		//
		// chAttr
		//
		chAttr.Text = "属性";
		chAttr.Width = 50;
		//
		// ctMenuStrip
		//
		ctMenuStrip.Font = new System.Drawing.Font("Meiryo UI", 9F);
		ctMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
		ctMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { dummyToolStripMenuItem });
		ctMenuStrip.Name = "ctMenuStrip";
		ctMenuStrip.ShowCheckMargin = true;
		ctMenuStrip.ShowImageMargin = false;
		ctMenuStrip.Size = new System.Drawing.Size(122, 26);
		ctMenuStrip.Opening += ctMenuStrip_Opening;
		ctMenuStrip.ItemClicked += ctMenuStrip_ItemClicked;
		//
		// dummyToolStripMenuItem
		//
		dummyToolStripMenuItem.Name = "dummyToolStripMenuItem";
		dummyToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
		dummyToolStripMenuItem.Text = "Dummy";
		//
		// tbFileDir
		//
		tbFileDir.AllowDrop = true;
		tbFileDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		tbFileDir.Location = new System.Drawing.Point(68, 37);
		tbFileDir.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
		tbFileDir.Name = "tbFileDir";
		tbFileDir.Size = new System.Drawing.Size(381, 23);
		tbFileDir.TabIndex = 4;
		tbFileDir.DragDrop += FileDirUpdateDragDrop;
		tbFileDir.DragEnter += FileDirUpdateDragEnter;
		//
		// cmFileName
		//
		cmFileName.AllowDrop = true;
		cmFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		cmFileName.ContextMenuStrip = ctMenuStrip;
		cmFileName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		cmFileName.DropDownHeight = 248;
		cmFileName.IntegralHeight = false;
		cmFileName.Location = new System.Drawing.Point(68, 6);
		cmFileName.Name = "cmFileName";
		cmFileName.Size = new System.Drawing.Size(381, 24);
		cmFileName.TabIndex = 1;
		cmFileName.DrawItem += cmCmbBox_DrawItem;
		cmFileName.MeasureItem += cmCmbBox_MeasureItem;
		cmFileName.SelectedIndexChanged += cmCmbBox_SelectedIndexChanged;
		cmFileName.SizeChanged += cmCmbBox_SizeChanged;
		cmFileName.DragDrop += FileDirUpdateDragDrop;
		cmFileName.DragEnter += FileDirUpdateDragEnter;
		//
		// btDir
		//
		btDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btDir.Location = new System.Drawing.Point(455, 37);
		btDir.Name = "btDir";
		btDir.Size = new System.Drawing.Size(31, 23);
		btDir.TabIndex = 5;
		btDir.Text = "...";
		btDir.UseVisualStyleBackColor = true;
		btDir.Click += btDir_Click;
		//
		// btName
		//
		btName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btName.Location = new System.Drawing.Point(455, 6);
		btName.Name = "btName";
		btName.Size = new System.Drawing.Size(31, 23);
		btName.TabIndex = 2;
		btName.Text = "...";
		btName.UseVisualStyleBackColor = true;
		btName.Click += btName_Click;
		//
		// btFileStart
		//
		btFileStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btFileStart.Location = new System.Drawing.Point(413, 81);
		btFileStart.Name = "btFileStart";
		btFileStart.Size = new System.Drawing.Size(75, 27);
		btFileStart.TabIndex = 13;
		btFileStart.Text = "検索開始";
		btFileStart.UseVisualStyleBackColor = true;
		btFileStart.Click += btFileStart_Click;
		//
		// laFileDir
		//
		laFileDir.AutoSize = true;
		laFileDir.Location = new System.Drawing.Point(6, 40);
		laFileDir.Margin = new System.Windows.Forms.Padding(0);
		laFileDir.Name = "laFileDir";
		laFileDir.Size = new System.Drawing.Size(42, 15);
		laFileDir.TabIndex = 3;
		laFileDir.Text = "フォルダ";
		//
		// cxFileSubDir
		//
		cxFileSubDir.AutoSize = true;
		cxFileSubDir.Location = new System.Drawing.Point(9, 68);
		cxFileSubDir.Name = "cxFileSubDir";
		cxFileSubDir.Size = new System.Drawing.Size(80, 19);
		cxFileSubDir.TabIndex = 6;
		cxFileSubDir.Text = "サブフォルダ";
		cxFileSubDir.UseVisualStyleBackColor = true;
		//
		// taFind
		//
		taFind.ContextMenuStrip = ctMenuStrip;
		taFind.Controls.Add(pgFile);
		taFind.Controls.Add(pgDir);
		taFind.Controls.Add(pgUpdate);
		taFind.Controls.Add(pgError);
		taFind.Controls.Add(pgSettings);
		taFind.ItemSize = new System.Drawing.Size(90, 23);
		taFind.Location = new System.Drawing.Point(3, 3);
		taFind.Name = "taFind";
		taFind.SelectedIndex = 0;
		taFind.ShowToolTips = true;
		taFind.Size = new System.Drawing.Size(500, 323);
		taFind.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
		taFind.TabIndex = 0;
		taFind.SelectedIndexChanged += taFind_SelectedIndexChanged;
		taFind.KeyUp += taFind_KeyUp;
		//
		// pgFile
		//
		pgFile.Controls.Add(pnAddMatch);
		pgFile.Controls.Add(btFileOpen);
		pgFile.Controls.Add(cxFileCreate);
		pgFile.Controls.Add(cxFileWrite);
		pgFile.Controls.Add(cxFileBefore);
		pgFile.Controls.Add(cxFileAfter);
		pgFile.Controls.Add(dtpFileAfter);
		pgFile.Controls.Add(dtpFileBefore);
		pgFile.Controls.Add(cmFileName);
		pgFile.Controls.Add(lvFile);
		pgFile.Controls.Add(btDir);
		pgFile.Controls.Add(laFileSts);
		pgFile.Controls.Add(btName);
		pgFile.Controls.Add(btFileStart);
		pgFile.Controls.Add(laFileDir);
		pgFile.Controls.Add(tbFileDir);
		pgFile.Controls.Add(laFileName);
		pgFile.Controls.Add(cxFileSubDir);
		pgFile.Location = new System.Drawing.Point(4, 27);
		pgFile.Name = "pgFile";
		pgFile.Padding = new System.Windows.Forms.Padding(3);
		pgFile.Size = new System.Drawing.Size(492, 292);
		pgFile.TabIndex = 0;
		pgFile.Text = "ファイル検索";
		pgFile.UseVisualStyleBackColor = true;
		//
		// pnAddMatch
		//
		pnAddMatch.Controls.Add(nudFileSizeGe);
		pnAddMatch.Controls.Add(nudFileSizeLe);
		pnAddMatch.Controls.Add(cxFileL);
		pnAddMatch.Controls.Add(cxFileSize);
		pnAddMatch.Controls.Add(cxFileE);
		pnAddMatch.Controls.Add(cxFileI);
		pnAddMatch.Controls.Add(cmFileSize);
		pnAddMatch.Controls.Add(cxFileO);
		pnAddMatch.Controls.Add(cxFileC);
		pnAddMatch.Controls.Add(cxFileSizeLe);
		pnAddMatch.Controls.Add(cxFileP);
		pnAddMatch.Controls.Add(cxFileSizeGe);
		pnAddMatch.Controls.Add(cxFileT);
		pnAddMatch.Controls.Add(cxFileR);
		pnAddMatch.Controls.Add(cxFileA);
		pnAddMatch.Controls.Add(cxFileAttr);
		pnAddMatch.Controls.Add(cxFileS);
		pnAddMatch.Controls.Add(cxFileH);
		pnAddMatch.Location = new System.Drawing.Point(0, 155);
		pnAddMatch.Name = "pnAddMatch";
		pnAddMatch.Size = new System.Drawing.Size(492, 50);
		pnAddMatch.TabIndex = 14;
		//
		// nudFileSizeGe
		//
		nudFileSizeGe.BackColor = System.Drawing.SystemColors.Window;
		nudFileSizeGe.Location = new System.Drawing.Point(329, 1);
		nudFileSizeGe.Maximum = new decimal(new int[] { 1661992960, 1808227885, 5, 0 });
		nudFileSizeGe.Name = "nudFileSizeGe";
		nudFileSizeGe.Size = new System.Drawing.Size(103, 23);
		nudFileSizeGe.SuppressZero = false;
		nudFileSizeGe.TabIndex = 4;
		nudFileSizeGe.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		nudFileSizeGe.ThousandsSeparator = true;
		nudFileSizeGe.ValueChanged += FileSizeChanged;
		//
		// nudFileSizeLe
		//
		nudFileSizeLe.BackColor = System.Drawing.SystemColors.Window;
		nudFileSizeLe.Location = new System.Drawing.Point(165, 1);
		nudFileSizeLe.Maximum = new decimal(new int[] { 1661992960, 1808227885, 5, 0 });
		nudFileSizeLe.Name = "nudFileSizeLe";
		nudFileSizeLe.Size = new System.Drawing.Size(103, 23);
		nudFileSizeLe.SuppressZero = false;
		nudFileSizeLe.TabIndex = 2;
		nudFileSizeLe.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		nudFileSizeLe.ThousandsSeparator = true;
		nudFileSizeLe.ValueChanged += FileSizeChanged;
		//
		// cxFileL
		//
		cxFileL.AutoSize = true;
		cxFileL.Location = new System.Drawing.Point(304, 29);
		cxFileL.Name = "cxFileL";
		cxFileL.Size = new System.Drawing.Size(33, 19);
		cxFileL.TabIndex = 17;
		cxFileL.Text = "L";
		cxFileL.ThreeState = true;
		ttGeneral.SetToolTip(cxFileL, "Reparse point：再解析ポイント\r\n（Symbolic link, Junction 等）");
		cxFileL.UseVisualStyleBackColor = true;
		cxFileL.CheckStateChanged += FileAttrChanged;
		//
		// cxFileSize
		//
		cxFileSize.AutoSize = true;
		cxFileSize.Location = new System.Drawing.Point(9, 3);
		cxFileSize.Name = "cxFileSize";
		cxFileSize.Size = new System.Drawing.Size(55, 19);
		cxFileSize.TabIndex = 0;
		cxFileSize.Text = "サイズ";
		cxFileSize.UseVisualStyleBackColor = true;
		cxFileSize.CheckedChanged += FileSizeChanged;
		//
		// cxFileE
		//
		cxFileE.AutoSize = true;
		cxFileE.Location = new System.Drawing.Point(457, 29);
		cxFileE.Name = "cxFileE";
		cxFileE.Size = new System.Drawing.Size(33, 19);
		cxFileE.TabIndex = 16;
		cxFileE.Text = "E";
		cxFileE.ThreeState = true;
		ttGeneral.SetToolTip(cxFileE, "Encrypted：暗号化");
		cxFileE.UseVisualStyleBackColor = true;
		cxFileE.CheckStateChanged += FileAttrChanged;
		//
		// cxFileI
		//
		cxFileI.AutoSize = true;
		cxFileI.Location = new System.Drawing.Point(421, 29);
		cxFileI.Name = "cxFileI";
		cxFileI.Size = new System.Drawing.Size(31, 19);
		cxFileI.TabIndex = 15;
		cxFileI.Text = "I";
		cxFileI.ThreeState = true;
		ttGeneral.SetToolTip(cxFileI, "Not content indexed：索引付けない");
		cxFileI.UseVisualStyleBackColor = true;
		cxFileI.CheckStateChanged += FileAttrChanged;
		//
		// cmFileSize
		//
		cmFileSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cmFileSize.FormattingEnabled = true;
		cmFileSize.Items.AddRange(new object[] { "\u3000バイト", "\u3000KB", "\u3000MB", "\u3000GB", "\u3000TB" });
		cmFileSize.Location = new System.Drawing.Point(75, 1);
		cmFileSize.Name = "cmFileSize";
		cmFileSize.Size = new System.Drawing.Size(78, 23);
		cmFileSize.TabIndex = 1;
		cmFileSize.SelectedIndexChanged += FileSizeChanged;
		//
		// cxFileO
		//
		cxFileO.AutoSize = true;
		cxFileO.Location = new System.Drawing.Point(381, 29);
		cxFileO.Name = "cxFileO";
		cxFileO.Size = new System.Drawing.Size(35, 19);
		cxFileO.TabIndex = 14;
		cxFileO.Text = "O";
		cxFileO.ThreeState = true;
		ttGeneral.SetToolTip(cxFileO, "Offline：オフライン");
		cxFileO.UseVisualStyleBackColor = true;
		cxFileO.CheckStateChanged += FileAttrChanged;
		//
		// cxFileC
		//
		cxFileC.AutoSize = true;
		cxFileC.Location = new System.Drawing.Point(342, 29);
		cxFileC.Name = "cxFileC";
		cxFileC.Size = new System.Drawing.Size(34, 19);
		cxFileC.TabIndex = 13;
		cxFileC.Text = "C";
		cxFileC.ThreeState = true;
		ttGeneral.SetToolTip(cxFileC, "Compressed：圧縮");
		cxFileC.UseVisualStyleBackColor = true;
		cxFileC.CheckStateChanged += FileAttrChanged;
		//
		// cxFileSizeLe
		//
		cxFileSizeLe.AutoSize = true;
		cxFileSizeLe.Location = new System.Drawing.Point(274, 3);
		cxFileSizeLe.Name = "cxFileSizeLe";
		cxFileSizeLe.Size = new System.Drawing.Size(50, 19);
		cxFileSizeLe.TabIndex = 3;
		cxFileSizeLe.Text = "以下";
		cxFileSizeLe.UseVisualStyleBackColor = true;
		cxFileSizeLe.CheckedChanged += FileSizeChanged;
		//
		// cxFileP
		//
		cxFileP.AutoSize = true;
		cxFileP.Location = new System.Drawing.Point(266, 29);
		cxFileP.Name = "cxFileP";
		cxFileP.Size = new System.Drawing.Size(33, 19);
		cxFileP.TabIndex = 12;
		cxFileP.Text = "P";
		cxFileP.ThreeState = true;
		ttGeneral.SetToolTip(cxFileP, "Sparse file：疎ファイル");
		cxFileP.UseVisualStyleBackColor = true;
		cxFileP.CheckStateChanged += FileAttrChanged;
		//
		// cxFileSizeGe
		//
		cxFileSizeGe.AutoSize = true;
		cxFileSizeGe.Location = new System.Drawing.Point(438, 3);
		cxFileSizeGe.Name = "cxFileSizeGe";
		cxFileSizeGe.Size = new System.Drawing.Size(50, 19);
		cxFileSizeGe.TabIndex = 5;
		cxFileSizeGe.Text = "以上";
		cxFileSizeGe.UseVisualStyleBackColor = true;
		cxFileSizeGe.CheckedChanged += FileSizeChanged;
		//
		// cxFileT
		//
		cxFileT.AutoSize = true;
		cxFileT.Location = new System.Drawing.Point(227, 29);
		cxFileT.Name = "cxFileT";
		cxFileT.Size = new System.Drawing.Size(34, 19);
		cxFileT.TabIndex = 11;
		cxFileT.Text = "T";
		cxFileT.ThreeState = true;
		ttGeneral.SetToolTip(cxFileT, "Temporary：一時");
		cxFileT.UseVisualStyleBackColor = true;
		cxFileT.CheckStateChanged += FileAttrChanged;
		//
		// cxFileR
		//
		cxFileR.AutoSize = true;
		cxFileR.Location = new System.Drawing.Point(70, 29);
		cxFileR.Name = "cxFileR";
		cxFileR.Size = new System.Drawing.Size(34, 19);
		cxFileR.TabIndex = 7;
		cxFileR.Text = "R";
		cxFileR.ThreeState = true;
		ttGeneral.SetToolTip(cxFileR, "Read only：読専用");
		cxFileR.UseVisualStyleBackColor = true;
		cxFileR.CheckStateChanged += FileAttrChanged;
		//
		// cxFileA
		//
		cxFileA.AutoSize = true;
		cxFileA.Location = new System.Drawing.Point(188, 29);
		cxFileA.Name = "cxFileA";
		cxFileA.Size = new System.Drawing.Size(34, 19);
		cxFileA.TabIndex = 10;
		cxFileA.Text = "A";
		cxFileA.ThreeState = true;
		ttGeneral.SetToolTip(cxFileA, "Archive：保存");
		cxFileA.UseVisualStyleBackColor = true;
		cxFileA.CheckStateChanged += FileAttrChanged;
		//
		// cxFileAttr
		//
		cxFileAttr.AutoSize = true;
		cxFileAttr.Location = new System.Drawing.Point(9, 29);
		cxFileAttr.Name = "cxFileAttr";
		cxFileAttr.Size = new System.Drawing.Size(50, 19);
		cxFileAttr.TabIndex = 6;
		cxFileAttr.Text = "属性";
		cxFileAttr.ThreeState = true;
		ttGeneral.SetToolTip(cxFileAttr, "Shift+ で属性リセット\r\n各チェック・ボックス値の意味は、\r\n✔ 設定された項目を検索\r\n\u3000設定されていない項目を検索\r\nー 関知しない（どちらも検索）");
		cxFileAttr.UseVisualStyleBackColor = true;
		cxFileAttr.CheckStateChanged += FileAttrChanged;
		//
		// cxFileS
		//
		cxFileS.AutoSize = true;
		cxFileS.Location = new System.Drawing.Point(149, 29);
		cxFileS.Name = "cxFileS";
		cxFileS.Size = new System.Drawing.Size(34, 19);
		cxFileS.TabIndex = 9;
		cxFileS.Text = "S";
		cxFileS.ThreeState = true;
		ttGeneral.SetToolTip(cxFileS, "System：システム");
		cxFileS.UseVisualStyleBackColor = true;
		cxFileS.CheckStateChanged += FileAttrChanged;
		//
		// cxFileH
		//
		cxFileH.AutoSize = true;
		cxFileH.Location = new System.Drawing.Point(109, 29);
		cxFileH.Name = "cxFileH";
		cxFileH.Size = new System.Drawing.Size(35, 19);
		cxFileH.TabIndex = 8;
		cxFileH.Text = "H";
		cxFileH.ThreeState = true;
		ttGeneral.SetToolTip(cxFileH, "Hidden：隠し");
		cxFileH.UseVisualStyleBackColor = true;
		cxFileH.CheckStateChanged += FileAttrChanged;
		//
		// cxFileCreate
		//
		cxFileCreate.AutoSize = true;
		cxFileCreate.Location = new System.Drawing.Point(84, 99);
		cxFileCreate.Name = "cxFileCreate";
		cxFileCreate.Size = new System.Drawing.Size(74, 19);
		cxFileCreate.TabIndex = 8;
		cxFileCreate.Text = "作成日時";
		cxFileCreate.UseVisualStyleBackColor = true;
		cxFileCreate.Click += cxFileCreate_Click;
		//
		// cxFileWrite
		//
		cxFileWrite.AutoSize = true;
		cxFileWrite.Location = new System.Drawing.Point(9, 99);
		cxFileWrite.Name = "cxFileWrite";
		cxFileWrite.Size = new System.Drawing.Size(74, 19);
		cxFileWrite.TabIndex = 7;
		cxFileWrite.Text = "更新日時";
		cxFileWrite.UseVisualStyleBackColor = true;
		cxFileWrite.Click += cxFileWrite_Click;
		//
		// cxFileBefore
		//
		cxFileBefore.AutoSize = true;
		cxFileBefore.Location = new System.Drawing.Point(353, 70);
		cxFileBefore.Name = "cxFileBefore";
		cxFileBefore.Size = new System.Drawing.Size(50, 19);
		cxFileBefore.TabIndex = 10;
		cxFileBefore.Text = "以前";
		cxFileBefore.UseVisualStyleBackColor = true;
		//
		// cxFileAfter
		//
		cxFileAfter.AutoSize = true;
		cxFileAfter.Location = new System.Drawing.Point(353, 99);
		cxFileAfter.Name = "cxFileAfter";
		cxFileAfter.Size = new System.Drawing.Size(50, 19);
		cxFileAfter.TabIndex = 12;
		cxFileAfter.Text = "以降";
		cxFileAfter.UseVisualStyleBackColor = true;
		//
		// dtpFileAfter
		//
		dtpFileAfter.CustomFormat = "yyyy/MM/dd ddd HH:mm:ss";
		dtpFileAfter.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		dtpFileAfter.Location = new System.Drawing.Point(165, 97);
		dtpFileAfter.Name = "dtpFileAfter";
		dtpFileAfter.Size = new System.Drawing.Size(180, 23);
		dtpFileAfter.TabIndex = 11;
		dtpFileAfter.Value = new System.DateTime(2012, 1, 1, 13, 33, 33, 0);
		//
		// dtpFileBefore
		//
		dtpFileBefore.CustomFormat = "yyyy/MM/dd ddd HH:mm:ss";
		dtpFileBefore.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		dtpFileBefore.Location = new System.Drawing.Point(165, 68);
		dtpFileBefore.Margin = new System.Windows.Forms.Padding(0);
		dtpFileBefore.Name = "dtpFileBefore";
		dtpFileBefore.Size = new System.Drawing.Size(180, 23);
		dtpFileBefore.TabIndex = 9;
		dtpFileBefore.Value = new System.DateTime(2012, 1, 1, 13, 33, 33, 0);
		//
		// laFileName
		//
		laFileName.Location = new System.Drawing.Point(6, 9);
		laFileName.Margin = new System.Windows.Forms.Padding(0);
		laFileName.Name = "laFileName";
		laFileName.Size = new System.Drawing.Size(55, 18);
		laFileName.TabIndex = 0;
		laFileName.Text = "名前";
		laFileName.DoubleClick += TipRegex_DoubleClick;
		//
		// pgDir
		//
		pgDir.Controls.Add(pnDirAddMatch);
		pgDir.Controls.Add(btDirOpen);
		pgDir.Controls.Add(cxDirCreate);
		pgDir.Controls.Add(cxDirWrite);
		pgDir.Controls.Add(cmDirName);
		pgDir.Controls.Add(cxDirBefore);
		pgDir.Controls.Add(cxDirAfter);
		pgDir.Controls.Add(btDirDir);
		pgDir.Controls.Add(dtpDirAfter);
		pgDir.Controls.Add(laDirSts);
		pgDir.Controls.Add(dtpDirBefore);
		pgDir.Controls.Add(btDirName);
		pgDir.Controls.Add(btDirStart);
		pgDir.Controls.Add(lvDir);
		pgDir.Controls.Add(laDirDir);
		pgDir.Controls.Add(laDirName);
		pgDir.Controls.Add(tbDirDir);
		pgDir.Controls.Add(cxDirSubDir);
		pgDir.Location = new System.Drawing.Point(4, 27);
		pgDir.Name = "pgDir";
		pgDir.Padding = new System.Windows.Forms.Padding(3);
		pgDir.Size = new System.Drawing.Size(492, 292);
		pgDir.TabIndex = 1;
		pgDir.Text = "フォルダ検索";
		pgDir.UseVisualStyleBackColor = true;
		//
		// pnDirAddMatch
		//
		pnDirAddMatch.Controls.Add(nudDirGe);
		pnDirAddMatch.Controls.Add(nudDirLe);
		pnDirAddMatch.Controls.Add(cmDirItems);
		pnDirAddMatch.Controls.Add(cxDirL);
		pnDirAddMatch.Controls.Add(cxDirItems);
		pnDirAddMatch.Controls.Add(cxDirE);
		pnDirAddMatch.Controls.Add(cxDirI);
		pnDirAddMatch.Controls.Add(cxDirO);
		pnDirAddMatch.Controls.Add(cxDirC);
		pnDirAddMatch.Controls.Add(cxDirLe);
		pnDirAddMatch.Controls.Add(cxDirP);
		pnDirAddMatch.Controls.Add(cxDirGe);
		pnDirAddMatch.Controls.Add(cxDirT);
		pnDirAddMatch.Controls.Add(cxDirR);
		pnDirAddMatch.Controls.Add(cxDirA);
		pnDirAddMatch.Controls.Add(cxDirAttr);
		pnDirAddMatch.Controls.Add(cxDirS);
		pnDirAddMatch.Controls.Add(cxDirH);
		pnDirAddMatch.Location = new System.Drawing.Point(0, 155);
		pnDirAddMatch.Name = "pnDirAddMatch";
		pnDirAddMatch.Size = new System.Drawing.Size(492, 50);
		pnDirAddMatch.TabIndex = 17;
		//
		// nudDirGe
		//
		nudDirGe.BackColor = System.Drawing.SystemColors.Window;
		nudDirGe.Location = new System.Drawing.Point(329, 1);
		nudDirGe.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
		nudDirGe.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		nudDirGe.Name = "nudDirGe";
		nudDirGe.Size = new System.Drawing.Size(103, 23);
		nudDirGe.SuppressZero = false;
		nudDirGe.TabIndex = 4;
		nudDirGe.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		nudDirGe.ThousandsSeparator = true;
		nudDirGe.Value = new decimal(new int[] { 1, 0, 0, 0 });
		nudDirGe.ValueChanged += DirItemsChanged;
		//
		// nudDirLe
		//
		nudDirLe.BackColor = System.Drawing.SystemColors.Window;
		nudDirLe.Location = new System.Drawing.Point(165, 1);
		nudDirLe.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
		nudDirLe.Name = "nudDirLe";
		nudDirLe.Size = new System.Drawing.Size(103, 23);
		nudDirLe.SuppressZero = false;
		nudDirLe.TabIndex = 2;
		nudDirLe.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		nudDirLe.ThousandsSeparator = true;
		nudDirLe.ValueChanged += DirItemsChanged;
		//
		// cmDirItems
		//
		cmDirItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cmDirItems.Items.AddRange(new object[] { "\u3000ファイル", "\u3000フォルダ", "\u3000両方" });
		cmDirItems.Location = new System.Drawing.Point(75, 1);
		cmDirItems.Name = "cmDirItems";
		cmDirItems.Size = new System.Drawing.Size(78, 23);
		cmDirItems.TabIndex = 1;
		ttGeneral.SetToolTip(cmDirItems, "項目数の対象");
		cmDirItems.SelectedIndexChanged += DirItemsChanged;
		//
		// cxDirL
		//
		cxDirL.AutoSize = true;
		cxDirL.Location = new System.Drawing.Point(304, 29);
		cxDirL.Name = "cxDirL";
		cxDirL.Size = new System.Drawing.Size(33, 19);
		cxDirL.TabIndex = 17;
		cxDirL.Text = "L";
		cxDirL.ThreeState = true;
		ttGeneral.SetToolTip(cxDirL, "Reparse point：再解析ポイント\r\n（Symbolic link, Junction 等）");
		cxDirL.UseVisualStyleBackColor = true;
		cxDirL.CheckStateChanged += DirAttrChanged;
		//
		// cxDirItems
		//
		cxDirItems.AutoSize = true;
		cxDirItems.Location = new System.Drawing.Point(9, 3);
		cxDirItems.Name = "cxDirItems";
		cxDirItems.Size = new System.Drawing.Size(62, 19);
		cxDirItems.TabIndex = 0;
		cxDirItems.Text = "項目数";
		cxDirItems.UseVisualStyleBackColor = true;
		cxDirItems.CheckedChanged += DirItemsChanged;
		//
		// cxDirE
		//
		cxDirE.AutoSize = true;
		cxDirE.Location = new System.Drawing.Point(457, 29);
		cxDirE.Name = "cxDirE";
		cxDirE.Size = new System.Drawing.Size(33, 19);
		cxDirE.TabIndex = 16;
		cxDirE.Text = "E";
		cxDirE.ThreeState = true;
		ttGeneral.SetToolTip(cxDirE, "Encrypted：暗号化");
		cxDirE.UseVisualStyleBackColor = true;
		cxDirE.CheckStateChanged += DirAttrChanged;
		//
		// cxDirI
		//
		cxDirI.AutoSize = true;
		cxDirI.Location = new System.Drawing.Point(421, 29);
		cxDirI.Name = "cxDirI";
		cxDirI.Size = new System.Drawing.Size(31, 19);
		cxDirI.TabIndex = 15;
		cxDirI.Text = "I";
		cxDirI.ThreeState = true;
		ttGeneral.SetToolTip(cxDirI, "Not content indexed：索引付けない");
		cxDirI.UseVisualStyleBackColor = true;
		cxDirI.CheckStateChanged += DirAttrChanged;
		//
		// cxDirO
		//
		cxDirO.AutoSize = true;
		cxDirO.Location = new System.Drawing.Point(381, 29);
		cxDirO.Name = "cxDirO";
		cxDirO.Size = new System.Drawing.Size(35, 19);
		cxDirO.TabIndex = 14;
		cxDirO.Text = "O";
		cxDirO.ThreeState = true;
		ttGeneral.SetToolTip(cxDirO, "Offline：オフライン");
		cxDirO.UseVisualStyleBackColor = true;
		cxDirO.CheckStateChanged += DirAttrChanged;
		//
		// cxDirC
		//
		cxDirC.AutoSize = true;
		cxDirC.Location = new System.Drawing.Point(342, 29);
		cxDirC.Name = "cxDirC";
		cxDirC.Size = new System.Drawing.Size(34, 19);
		cxDirC.TabIndex = 13;
		cxDirC.Text = "C";
		cxDirC.ThreeState = true;
		ttGeneral.SetToolTip(cxDirC, "Compressed：圧縮");
		cxDirC.UseVisualStyleBackColor = true;
		cxDirC.CheckStateChanged += DirAttrChanged;
		//
		// cxDirLe
		//
		cxDirLe.AutoSize = true;
		cxDirLe.Location = new System.Drawing.Point(274, 3);
		cxDirLe.Name = "cxDirLe";
		cxDirLe.Size = new System.Drawing.Size(50, 19);
		cxDirLe.TabIndex = 3;
		cxDirLe.Text = "以下";
		cxDirLe.UseVisualStyleBackColor = true;
		cxDirLe.CheckedChanged += DirItemsChanged;
		//
		// cxDirP
		//
		cxDirP.AutoSize = true;
		cxDirP.Location = new System.Drawing.Point(266, 29);
		cxDirP.Name = "cxDirP";
		cxDirP.Size = new System.Drawing.Size(33, 19);
		cxDirP.TabIndex = 12;
		cxDirP.Text = "P";
		cxDirP.ThreeState = true;
		ttGeneral.SetToolTip(cxDirP, "Sparse file：疎ファイル");
		cxDirP.UseVisualStyleBackColor = true;
		cxDirP.CheckStateChanged += DirAttrChanged;
		//
		// cxDirGe
		//
		cxDirGe.AutoSize = true;
		cxDirGe.Location = new System.Drawing.Point(438, 3);
		cxDirGe.Name = "cxDirGe";
		cxDirGe.Size = new System.Drawing.Size(50, 19);
		cxDirGe.TabIndex = 5;
		cxDirGe.Text = "以上";
		cxDirGe.UseVisualStyleBackColor = true;
		cxDirGe.CheckedChanged += DirItemsChanged;
		//
		// cxDirT
		//
		cxDirT.AutoSize = true;
		cxDirT.Location = new System.Drawing.Point(227, 29);
		cxDirT.Name = "cxDirT";
		cxDirT.Size = new System.Drawing.Size(34, 19);
		cxDirT.TabIndex = 11;
		cxDirT.Text = "T";
		cxDirT.ThreeState = true;
		ttGeneral.SetToolTip(cxDirT, "Temporary：一時");
		cxDirT.UseVisualStyleBackColor = true;
		cxDirT.CheckStateChanged += DirAttrChanged;
		//
		// cxDirR
		//
		cxDirR.AutoSize = true;
		cxDirR.Location = new System.Drawing.Point(70, 29);
		cxDirR.Name = "cxDirR";
		cxDirR.Size = new System.Drawing.Size(34, 19);
		cxDirR.TabIndex = 7;
		cxDirR.Text = "R";
		cxDirR.ThreeState = true;
		ttGeneral.SetToolTip(cxDirR, "Read only：読専用");
		cxDirR.UseVisualStyleBackColor = true;
		cxDirR.CheckStateChanged += DirAttrChanged;
		//
		// cxDirA
		//
		cxDirA.AutoSize = true;
		cxDirA.Location = new System.Drawing.Point(188, 29);
		cxDirA.Name = "cxDirA";
		cxDirA.Size = new System.Drawing.Size(34, 19);
		cxDirA.TabIndex = 10;
		cxDirA.Text = "A";
		cxDirA.ThreeState = true;
		ttGeneral.SetToolTip(cxDirA, "Archive：保存");
		cxDirA.UseVisualStyleBackColor = true;
		cxDirA.CheckStateChanged += DirAttrChanged;
		//
		// cxDirAttr
		//
		cxDirAttr.AutoSize = true;
		cxDirAttr.Location = new System.Drawing.Point(9, 29);
		cxDirAttr.Name = "cxDirAttr";
		cxDirAttr.Size = new System.Drawing.Size(50, 19);
		cxDirAttr.TabIndex = 6;
		cxDirAttr.Text = "属性";
		cxDirAttr.ThreeState = true;
		ttGeneral.SetToolTip(cxDirAttr, "Shift+ で属性リセット\r\n各チェック・ボックス値の意味は、\r\n✔ 設定された項目を検索\r\n\u3000設定されていない項目を検索\r\nー 関知しない（どちらも検索）");
		cxDirAttr.UseVisualStyleBackColor = true;
		cxDirAttr.CheckStateChanged += DirAttrChanged;
		//
		// cxDirS
		//
		cxDirS.AutoSize = true;
		cxDirS.Location = new System.Drawing.Point(149, 29);
		cxDirS.Name = "cxDirS";
		cxDirS.Size = new System.Drawing.Size(34, 19);
		cxDirS.TabIndex = 9;
		cxDirS.Text = "S";
		cxDirS.ThreeState = true;
		ttGeneral.SetToolTip(cxDirS, "System：システム");
		cxDirS.UseVisualStyleBackColor = true;
		cxDirS.CheckStateChanged += DirAttrChanged;
		//
		// cxDirH
		//
		cxDirH.AutoSize = true;
		cxDirH.Location = new System.Drawing.Point(109, 29);
		cxDirH.Name = "cxDirH";
		cxDirH.Size = new System.Drawing.Size(35, 19);
		cxDirH.TabIndex = 8;
		cxDirH.Text = "H";
		cxDirH.ThreeState = true;
		ttGeneral.SetToolTip(cxDirH, "Hidden：隠し");
		cxDirH.UseVisualStyleBackColor = true;
		cxDirH.CheckStateChanged += DirAttrChanged;
		//
		// btDirOpen
		//
		btDirOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		btDirOpen.Enabled = false;
		btDirOpen.Location = new System.Drawing.Point(413, 263);
		btDirOpen.Name = "btDirOpen";
		btDirOpen.Size = new System.Drawing.Size(75, 27);
		btDirOpen.TabIndex = 16;
		btDirOpen.Text = "開く";
		btDirOpen.UseVisualStyleBackColor = true;
		btDirOpen.Click += ButtonOpen_Click;
		//
		// cxDirCreate
		//
		cxDirCreate.AutoSize = true;
		cxDirCreate.Location = new System.Drawing.Point(84, 99);
		cxDirCreate.Name = "cxDirCreate";
		cxDirCreate.Size = new System.Drawing.Size(74, 19);
		cxDirCreate.TabIndex = 8;
		cxDirCreate.Text = "作成日時";
		cxDirCreate.UseVisualStyleBackColor = true;
		cxDirCreate.Click += cxDirCreate_Click;
		//
		// cxDirWrite
		//
		cxDirWrite.AutoSize = true;
		cxDirWrite.Location = new System.Drawing.Point(9, 99);
		cxDirWrite.Name = "cxDirWrite";
		cxDirWrite.Size = new System.Drawing.Size(74, 19);
		cxDirWrite.TabIndex = 7;
		cxDirWrite.Text = "更新日時";
		cxDirWrite.UseVisualStyleBackColor = true;
		cxDirWrite.Click += cxDirWrite_Click;
		//
		// cmDirName
		//
		cmDirName.AllowDrop = true;
		cmDirName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		cmDirName.ContextMenuStrip = ctMenuStrip;
		cmDirName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		cmDirName.DropDownHeight = 248;
		cmDirName.FormattingEnabled = true;
		cmDirName.IntegralHeight = false;
		cmDirName.Location = new System.Drawing.Point(68, 6);
		cmDirName.Name = "cmDirName";
		cmDirName.Size = new System.Drawing.Size(381, 24);
		cmDirName.TabIndex = 1;
		cmDirName.DrawItem += cmCmbBox_DrawItem;
		cmDirName.MeasureItem += cmCmbBox_MeasureItem;
		cmDirName.SelectedIndexChanged += cmCmbBox_SelectedIndexChanged;
		cmDirName.SizeChanged += cmCmbBox_SizeChanged;
		cmDirName.DragDrop += FileDirUpdateDragDrop;
		cmDirName.DragEnter += FileDirUpdateDragEnter;
		//
		// cxDirBefore
		//
		cxDirBefore.AutoSize = true;
		cxDirBefore.Location = new System.Drawing.Point(353, 70);
		cxDirBefore.Name = "cxDirBefore";
		cxDirBefore.Size = new System.Drawing.Size(50, 19);
		cxDirBefore.TabIndex = 10;
		cxDirBefore.Text = "以前";
		cxDirBefore.UseVisualStyleBackColor = true;
		//
		// cxDirAfter
		//
		cxDirAfter.AutoSize = true;
		cxDirAfter.Location = new System.Drawing.Point(353, 99);
		cxDirAfter.Name = "cxDirAfter";
		cxDirAfter.Size = new System.Drawing.Size(50, 19);
		cxDirAfter.TabIndex = 12;
		cxDirAfter.Text = "以降";
		cxDirAfter.UseVisualStyleBackColor = true;
		//
		// btDirDir
		//
		btDirDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btDirDir.Location = new System.Drawing.Point(455, 37);
		btDirDir.Name = "btDirDir";
		btDirDir.Size = new System.Drawing.Size(31, 23);
		btDirDir.TabIndex = 5;
		btDirDir.Text = "...";
		btDirDir.UseVisualStyleBackColor = true;
		btDirDir.Click += btDirDir_Click;
		//
		// dtpDirAfter
		//
		dtpDirAfter.CustomFormat = "yyyy/MM/dd ddd HH:mm:ss";
		dtpDirAfter.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		dtpDirAfter.ImeMode = System.Windows.Forms.ImeMode.Off;
		dtpDirAfter.Location = new System.Drawing.Point(165, 97);
		dtpDirAfter.Name = "dtpDirAfter";
		dtpDirAfter.Size = new System.Drawing.Size(180, 23);
		dtpDirAfter.TabIndex = 11;
		dtpDirAfter.Value = new System.DateTime(2012, 1, 1, 13, 33, 33, 0);
		//
		// laDirSts
		//
		laDirSts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		laDirSts.AutoSize = true;
		laDirSts.Location = new System.Drawing.Point(6, 262);
		laDirSts.Margin = new System.Windows.Forms.Padding(3);
		laDirSts.Name = "laDirSts";
		laDirSts.Size = new System.Drawing.Size(53, 30);
		laDirSts.TabIndex = 15;
		laDirSts.Text = "laDirSts\r\n012345";
		laDirSts.MouseDown += laSts_MouseDown;
		//
		// dtpDirBefore
		//
		dtpDirBefore.CustomFormat = "yyyy/MM/dd ddd HH:mm:ss";
		dtpDirBefore.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
		dtpDirBefore.Location = new System.Drawing.Point(165, 68);
		dtpDirBefore.Margin = new System.Windows.Forms.Padding(0);
		dtpDirBefore.Name = "dtpDirBefore";
		dtpDirBefore.Size = new System.Drawing.Size(180, 23);
		dtpDirBefore.TabIndex = 9;
		dtpDirBefore.Value = new System.DateTime(2012, 1, 1, 13, 33, 33, 0);
		//
		// btDirName
		//
		btDirName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btDirName.Location = new System.Drawing.Point(455, 6);
		btDirName.Name = "btDirName";
		btDirName.Size = new System.Drawing.Size(31, 23);
		btDirName.TabIndex = 2;
		btDirName.Text = "...";
		btDirName.UseVisualStyleBackColor = true;
		btDirName.Click += btDirName_Click;
		//
		// btDirStart
		//
		btDirStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btDirStart.Location = new System.Drawing.Point(413, 81);
		btDirStart.Name = "btDirStart";
		btDirStart.Size = new System.Drawing.Size(75, 27);
		btDirStart.TabIndex = 13;
		btDirStart.Text = "検索開始";
		btDirStart.UseVisualStyleBackColor = true;
		btDirStart.Click += btDirStart_Click;
		//
		// lvDir
		//
		lvDir.AllowColumnReorder = true;
		lvDir.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chDirName,
            chDirDir,
            chDirDirs,
            chDirFiles,
            chDirLastWrite,
            chDirCreate,
            chDirAttr});
		lvDir.FullRowSelect = true;
		lvDir.GridLines = true;
		lvDir.HideSelection = false;
		lvDir.Location = new System.Drawing.Point(2, 128);
		lvDir.MultiSelect = false;
		lvDir.Name = "lvDir";
		lvDir.ShowItemToolTips = true;
		lvDir.Size = new System.Drawing.Size(486, 130);
		lvDir.TabIndex = 14;
		lvDir.UseCompatibleStateImageBehavior = false;
		lvDir.View = System.Windows.Forms.View.Details;
		lvDir.ColumnClick += lvDir_ColumnClick;
		lvDir.SelectedIndexChanged += ListView_SelectedIndexChanged;
		lvDir.DoubleClick += ListView_DoubleClick;
		//
		// chDirName
		//
		chDirName.Text = "名前";
		chDirName.Width = 120;
		//
		// chDirDir
		//
		chDirDir.Text = "場所";
		chDirDir.Width = 200;
		//
		// chDirDirs
		//
		chDirDirs.Text = "フォルダ";
		chDirDirs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		//
		// chDirFiles
		//
		chDirFiles.Text = "ファイル";
		chDirFiles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		//
		// chDirLastWrite
		//
		chDirLastWrite.Text = "更新日時";
		chDirLastWrite.Width = 115;
		//
		// chDirCreate
		//
		chDirCreate.Text = "作成日時";
		chDirCreate.Width = 115;
		//
		// chDirAttr
		//
		chDirAttr.Text = "属性";
		chDirAttr.Width = 50;
		//
		// laDirDir
		//
		laDirDir.AutoSize = true;
		laDirDir.Location = new System.Drawing.Point(6, 40);
		laDirDir.Margin = new System.Windows.Forms.Padding(0);
		laDirDir.Name = "laDirDir";
		laDirDir.Size = new System.Drawing.Size(42, 15);
		laDirDir.TabIndex = 3;
		laDirDir.Text = "フォルダ";
		//
		// laDirName
		//
		laDirName.Location = new System.Drawing.Point(6, 9);
		laDirName.Margin = new System.Windows.Forms.Padding(0);
		laDirName.Name = "laDirName";
		laDirName.Size = new System.Drawing.Size(55, 18);
		laDirName.TabIndex = 0;
		laDirName.Text = "名前";
		laDirName.DoubleClick += TipRegex_DoubleClick;
		//
		// tbDirDir
		//
		tbDirDir.AllowDrop = true;
		tbDirDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		tbDirDir.Location = new System.Drawing.Point(68, 37);
		tbDirDir.Name = "tbDirDir";
		tbDirDir.Size = new System.Drawing.Size(381, 23);
		tbDirDir.TabIndex = 4;
		tbDirDir.DragDrop += FileDirUpdateDragDrop;
		tbDirDir.DragEnter += FileDirUpdateDragEnter;
		//
		// cxDirSubDir
		//
		cxDirSubDir.AutoSize = true;
		cxDirSubDir.Location = new System.Drawing.Point(9, 68);
		cxDirSubDir.Name = "cxDirSubDir";
		cxDirSubDir.Size = new System.Drawing.Size(80, 19);
		cxDirSubDir.TabIndex = 6;
		cxDirSubDir.Text = "サブフォルダ";
		cxDirSubDir.UseVisualStyleBackColor = true;
		//
		// pgUpdate
		//
		pgUpdate.Controls.Add(btUpdateOpen);
		pgUpdate.Controls.Add(tbExclude);
		pgUpdate.Controls.Add(laExclude);
		pgUpdate.Controls.Add(cmUpdateName);
		pgUpdate.Controls.Add(btUpdateDir);
		pgUpdate.Controls.Add(laUpdateSts);
		pgUpdate.Controls.Add(btUpdateName);
		pgUpdate.Controls.Add(btUpdateStart);
		pgUpdate.Controls.Add(lvUpdate);
		pgUpdate.Controls.Add(laUpdateDir);
		pgUpdate.Controls.Add(laUpdateName);
		pgUpdate.Controls.Add(tbUpdateDir);
		pgUpdate.Controls.Add(cxUpdateSubDir);
		pgUpdate.Location = new System.Drawing.Point(4, 27);
		pgUpdate.Name = "pgUpdate";
		pgUpdate.Padding = new System.Windows.Forms.Padding(3);
		pgUpdate.Size = new System.Drawing.Size(492, 292);
		pgUpdate.TabIndex = 3;
		pgUpdate.Text = "更新検索";
		pgUpdate.UseVisualStyleBackColor = true;
		//
		// btUpdateOpen
		//
		btUpdateOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		btUpdateOpen.Enabled = false;
		btUpdateOpen.Location = new System.Drawing.Point(413, 263);
		btUpdateOpen.Name = "btUpdateOpen";
		btUpdateOpen.Size = new System.Drawing.Size(75, 27);
		btUpdateOpen.TabIndex = 14;
		btUpdateOpen.Text = "開く";
		btUpdateOpen.UseVisualStyleBackColor = true;
		btUpdateOpen.Click += ButtonOpen_Click;
		//
		// tbExclude
		//
		tbExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		tbExclude.ContextMenuStrip = ctMenuStrip;
		tbExclude.Location = new System.Drawing.Point(117, 97);
		tbExclude.Name = "tbExclude";
		tbExclude.Size = new System.Drawing.Size(273, 23);
		tbExclude.TabIndex = 10;
		//
		// laExclude
		//
		laExclude.AutoSize = true;
		laExclude.Location = new System.Drawing.Point(6, 100);
		laExclude.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		laExclude.Name = "laExclude";
		laExclude.Size = new System.Drawing.Size(74, 15);
		laExclude.TabIndex = 9;
		laExclude.Text = "除外する名前";
		//
		// cmUpdateName
		//
		cmUpdateName.AllowDrop = true;
		cmUpdateName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		cmUpdateName.ContextMenuStrip = ctMenuStrip;
		cmUpdateName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		cmUpdateName.DropDownHeight = 248;
		cmUpdateName.FormattingEnabled = true;
		cmUpdateName.IntegralHeight = false;
		cmUpdateName.Location = new System.Drawing.Point(68, 6);
		cmUpdateName.Name = "cmUpdateName";
		cmUpdateName.Size = new System.Drawing.Size(381, 24);
		cmUpdateName.TabIndex = 3;
		cmUpdateName.DrawItem += cmCmbBox_DrawItem;
		cmUpdateName.MeasureItem += cmCmbBox_MeasureItem;
		cmUpdateName.SelectedIndexChanged += cmCmbBox_SelectedIndexChanged;
		cmUpdateName.SizeChanged += cmCmbBox_SizeChanged;
		cmUpdateName.DragDrop += FileDirUpdateDragDrop;
		cmUpdateName.DragEnter += FileDirUpdateDragEnter;
		//
		// btUpdateDir
		//
		btUpdateDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btUpdateDir.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		btUpdateDir.Location = new System.Drawing.Point(455, 37);
		btUpdateDir.Name = "btUpdateDir";
		btUpdateDir.Size = new System.Drawing.Size(31, 23);
		btUpdateDir.TabIndex = 7;
		btUpdateDir.Text = "...";
		btUpdateDir.UseVisualStyleBackColor = true;
		btUpdateDir.Click += btUpdateDir_Click;
		//
		// laUpdateSts
		//
		laUpdateSts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		laUpdateSts.AutoSize = true;
		laUpdateSts.Location = new System.Drawing.Point(6, 262);
		laUpdateSts.Margin = new System.Windows.Forms.Padding(3);
		laUpdateSts.Name = "laUpdateSts";
		laUpdateSts.Size = new System.Drawing.Size(78, 30);
		laUpdateSts.TabIndex = 13;
		laUpdateSts.Text = "laUpdateSts\r\n012345";
		laUpdateSts.MouseDown += laSts_MouseDown;
		//
		// btUpdateName
		//
		btUpdateName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btUpdateName.Location = new System.Drawing.Point(455, 6);
		btUpdateName.Name = "btUpdateName";
		btUpdateName.Size = new System.Drawing.Size(31, 23);
		btUpdateName.TabIndex = 4;
		btUpdateName.Text = "...";
		btUpdateName.UseVisualStyleBackColor = true;
		btUpdateName.Click += btUpdateName_Click;
		//
		// btUpdateStart
		//
		btUpdateStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		btUpdateStart.Location = new System.Drawing.Point(413, 81);
		btUpdateStart.Name = "btUpdateStart";
		btUpdateStart.Size = new System.Drawing.Size(75, 27);
		btUpdateStart.TabIndex = 11;
		btUpdateStart.Text = "検索開始";
		btUpdateStart.UseVisualStyleBackColor = true;
		btUpdateStart.Click += btUpdateStart_Click;
		//
		// lvUpdate
		//
		lvUpdate.AllowColumnReorder = true;
		lvUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		lvUpdate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chUpdSub,
            chUpdFileWrite,
            chUpdFileWriteDate,
            chUpdFileCreate,
            chUpdFileCreateDate,
            chUpdDirWrite,
            chUpdDirWriteDate,
            chUpdDirCreate,
            chUpdDirCreateDate});
		lvUpdate.FullRowSelect = true;
		lvUpdate.GridLines = true;
		lvUpdate.HideSelection = false;
		lvUpdate.Location = new System.Drawing.Point(2, 128);
		lvUpdate.MultiSelect = false;
		lvUpdate.Name = "lvUpdate";
		lvUpdate.ShowItemToolTips = true;
		lvUpdate.Size = new System.Drawing.Size(486, 130);
		lvUpdate.TabIndex = 12;
		lvUpdate.UseCompatibleStateImageBehavior = false;
		lvUpdate.View = System.Windows.Forms.View.Details;
		lvUpdate.ColumnClick += lvUpdate_ColumnClick;
		lvUpdate.SelectedIndexChanged += ListView_SelectedIndexChanged;
		lvUpdate.DoubleClick += ListView_DoubleClick;
		//
		// chUpdSub
		//
		chUpdSub.Text = "サブフォルダ";
		chUpdSub.Width = 120;
		//
		// chUpdFileWrite
		//
		chUpdFileWrite.Text = "ファイル更新";
		chUpdFileWrite.Width = 200;
		//
		// chUpdFileWriteDate
		//
		chUpdFileWriteDate.Text = "ファイル更新日時";
		chUpdFileWriteDate.Width = 115;
		//
		// chUpdFileCreate
		//
		chUpdFileCreate.Text = "ファイル作成";
		chUpdFileCreate.Width = 200;
		//
		// chUpdFileCreateDate
		//
		chUpdFileCreateDate.Text = "ファイル作成日時";
		chUpdFileCreateDate.Width = 115;
		//
		// chUpdDirWrite
		//
		chUpdDirWrite.Text = "フォルダ更新";
		chUpdDirWrite.Width = 200;
		//
		// chUpdDirWriteDate
		//
		chUpdDirWriteDate.Text = "フォルダ更新日時";
		chUpdDirWriteDate.Width = 115;
		//
		// chUpdDirCreate
		//
		chUpdDirCreate.Text = "フォルダ作成";
		chUpdDirCreate.Width = 200;
		//
		// chUpdDirCreateDate
		//
		chUpdDirCreateDate.Text = "フォルダ作成日時";
		chUpdDirCreateDate.Width = 115;
		//
		// laUpdateDir
		//
		laUpdateDir.AutoSize = true;
		laUpdateDir.Location = new System.Drawing.Point(6, 40);
		laUpdateDir.Margin = new System.Windows.Forms.Padding(0);
		laUpdateDir.Name = "laUpdateDir";
		laUpdateDir.Size = new System.Drawing.Size(42, 15);
		laUpdateDir.TabIndex = 5;
		laUpdateDir.Text = "フォルダ";
		//
		// laUpdateName
		//
		laUpdateName.AutoSize = true;
		laUpdateName.Location = new System.Drawing.Point(6, 9);
		laUpdateName.Margin = new System.Windows.Forms.Padding(0);
		laUpdateName.Name = "laUpdateName";
		laUpdateName.Size = new System.Drawing.Size(31, 15);
		laUpdateName.TabIndex = 2;
		laUpdateName.Text = "名前";
		laUpdateName.DoubleClick += TipRegex_DoubleClick;
		//
		// tbUpdateDir
		//
		tbUpdateDir.AllowDrop = true;
		tbUpdateDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		tbUpdateDir.Location = new System.Drawing.Point(68, 37);
		tbUpdateDir.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
		tbUpdateDir.Name = "tbUpdateDir";
		tbUpdateDir.Size = new System.Drawing.Size(381, 23);
		tbUpdateDir.TabIndex = 6;
		tbUpdateDir.DragDrop += FileDirUpdateDragDrop;
		tbUpdateDir.DragEnter += FileDirUpdateDragEnter;
		//
		// cxUpdateSubDir
		//
		cxUpdateSubDir.AutoSize = true;
		cxUpdateSubDir.Location = new System.Drawing.Point(9, 68);
		cxUpdateSubDir.Name = "cxUpdateSubDir";
		cxUpdateSubDir.Size = new System.Drawing.Size(80, 19);
		cxUpdateSubDir.TabIndex = 8;
		cxUpdateSubDir.Text = "サブフォルダ";
		cxUpdateSubDir.UseVisualStyleBackColor = true;
		//
		// pgError
		//
		pgError.Controls.Add(btErrorOpen);
		pgError.Controls.Add(laError);
		pgError.Controls.Add(lvError);
		pgError.Location = new System.Drawing.Point(4, 27);
		pgError.Name = "pgError";
		pgError.Padding = new System.Windows.Forms.Padding(3);
		pgError.Size = new System.Drawing.Size(492, 292);
		pgError.TabIndex = 2;
		pgError.Text = "検索エラー";
		pgError.UseVisualStyleBackColor = true;
		//
		// btErrorOpen
		//
		btErrorOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		btErrorOpen.Enabled = false;
		btErrorOpen.Location = new System.Drawing.Point(413, 263);
		btErrorOpen.Name = "btErrorOpen";
		btErrorOpen.Size = new System.Drawing.Size(75, 27);
		btErrorOpen.TabIndex = 2;
		btErrorOpen.Text = "開く";
		btErrorOpen.UseVisualStyleBackColor = true;
		btErrorOpen.Click += ButtonOpen_Click;
		//
		// laError
		//
		laError.AutoSize = true;
		laError.Location = new System.Drawing.Point(6, 6);
		laError.Margin = new System.Windows.Forms.Padding(3);
		laError.Name = "laError";
		laError.Size = new System.Drawing.Size(46, 15);
		laError.TabIndex = 0;
		laError.Text = "laError";
		laError.TextChanged += laError_TextChanged;
		//
		// lvError
		//
		lvError.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
		lvError.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chErDate,
            chErDir,
            chErDesc,
            chErInfo});
		lvError.FullRowSelect = true;
		lvError.GridLines = true;
		lvError.HideSelection = false;
		lvError.Location = new System.Drawing.Point(2, 30);
		lvError.Name = "lvError";
		lvError.ShowItemToolTips = true;
		lvError.Size = new System.Drawing.Size(486, 228);
		lvError.TabIndex = 1;
		lvError.UseCompatibleStateImageBehavior = false;
		lvError.View = System.Windows.Forms.View.Details;
		lvError.SelectedIndexChanged += ListView_SelectedIndexChanged;
		lvError.DoubleClick += ListView_DoubleClick;
		//
		// chErDate
		//
		chErDate.Text = "日時";
		chErDate.Width = 65;
		//
		// chErDir
		//
		chErDir.Text = "フォルダ";
		chErDir.Width = 300;
		//
		// chErDesc
		//
		chErDesc.Text = "エラー内容";
		chErDesc.Width = 378;
		//
		// chErInfo
		//
		chErInfo.Text = "付加情報";
		chErInfo.Width = 300;
		//
		// pgSettings
		//
		pgSettings.Controls.Add(nudListUpdate);
		pgSettings.Controls.Add(PnSep00);
		pgSettings.Controls.Add(CxListPossible);
		pgSettings.Controls.Add(cxChangeAttr);
		pgSettings.Controls.Add(cxAddMatch);
		pgSettings.Controls.Add(cmExcept);
		pgSettings.Controls.Add(laExcept);
		pgSettings.Controls.Add(cxErrorDialog);
		pgSettings.Controls.Add(cxCase);
		pgSettings.Controls.Add(laAttribute);
		pgSettings.Controls.Add(cmAttribute);
		pgSettings.Controls.Add(cxDayWeek);
		pgSettings.Controls.Add(btReset);
		pgSettings.Controls.Add(laDateFmt);
		pgSettings.Controls.Add(cmDateFmt);
		pgSettings.Controls.Add(laListUnit);
		pgSettings.Controls.Add(laListUpdate);
		pgSettings.Controls.Add(cxSortFind);
		pgSettings.Controls.Add(laStatus);
		pgSettings.Controls.Add(cmStatus);
		pgSettings.Controls.Add(cxRestoreLoc);
		pgSettings.Controls.Add(cxAbsPath);
		pgSettings.Controls.Add(cxExportParam);
		pgSettings.Controls.Add(cxDelimLf);
		pgSettings.Location = new System.Drawing.Point(4, 27);
		pgSettings.Name = "pgSettings";
		pgSettings.Padding = new System.Windows.Forms.Padding(3);
		pgSettings.Size = new System.Drawing.Size(492, 292);
		pgSettings.TabIndex = 4;
		pgSettings.Text = "設定";
		pgSettings.UseVisualStyleBackColor = true;
		//
		// nudListUpdate
		//
		nudListUpdate.BackColor = System.Drawing.SystemColors.Window;
		nudListUpdate.Increment = new decimal(new int[] { 10, 0, 0, 0 });
		nudListUpdate.Location = new System.Drawing.Point(129, 142);
		nudListUpdate.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
		nudListUpdate.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
		nudListUpdate.Name = "nudListUpdate";
		nudListUpdate.Size = new System.Drawing.Size(75, 23);
		nudListUpdate.SuppressZero = false;
		nudListUpdate.TabIndex = 12;
		nudListUpdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		nudListUpdate.ThousandsSeparator = true;
		nudListUpdate.Value = new decimal(new int[] { 1000, 0, 0, 0 });
		nudListUpdate.ValueChanged += nudList_ValueChanged;
		//
		// PnSep00
		//
		PnSep00.BackColor = System.Drawing.Color.LightGray;
		PnSep00.Location = new System.Drawing.Point(230, 13);
		PnSep00.Name = "PnSep00";
		PnSep00.Size = new System.Drawing.Size(1, 120);
		PnSep00.TabIndex = 5;
		//
		// CxListPossible
		//
		CxListPossible.AutoSize = true;
		CxListPossible.Checked = true;
		CxListPossible.CheckState = System.Windows.Forms.CheckState.Checked;
		CxListPossible.Location = new System.Drawing.Point(249, 13);
		CxListPossible.Name = "CxListPossible";
		CxListPossible.Size = new System.Drawing.Size(176, 19);
		CxListPossible.TabIndex = 6;
		CxListPossible.Text = "エラー項目もできるだけリストする";
		ttGeneral.SetToolTip(CxListPossible, "フォルダ検索が対象");
		CxListPossible.UseVisualStyleBackColor = true;
		//
		// cxChangeAttr
		//
		cxChangeAttr.AutoSize = true;
		cxChangeAttr.Location = new System.Drawing.Point(249, 113);
		cxChangeAttr.Margin = new System.Windows.Forms.Padding(0);
		cxChangeAttr.Name = "cxChangeAttr";
		cxChangeAttr.Size = new System.Drawing.Size(184, 19);
		cxChangeAttr.TabIndex = 10;
		cxChangeAttr.Text = "検索属性状態の表示を変更する";
		cxChangeAttr.UseVisualStyleBackColor = true;
		cxChangeAttr.CheckedChanged += cxChangeAttr_CheckedChanged;
		//
		// cxAddMatch
		//
		cxAddMatch.AutoSize = true;
		cxAddMatch.Checked = true;
		cxAddMatch.CheckState = System.Windows.Forms.CheckState.Checked;
		cxAddMatch.Location = new System.Drawing.Point(249, 88);
		cxAddMatch.Margin = new System.Windows.Forms.Padding(0);
		cxAddMatch.Name = "cxAddMatch";
		cxAddMatch.Size = new System.Drawing.Size(126, 19);
		cxAddMatch.TabIndex = 9;
		cxAddMatch.Text = "検索条件を追加する";
		cxAddMatch.UseVisualStyleBackColor = true;
		cxAddMatch.CheckedChanged += cxAddMatch_CheckedChanged;
		//
		// cmExcept
		//
		cmExcept.ContextMenuStrip = ctMenuStrip;
		cmExcept.DropDownHeight = 207;
		cmExcept.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cmExcept.IntegralHeight = false;
		cmExcept.Location = new System.Drawing.Point(383, 141);
		cmExcept.Name = "cmExcept";
		cmExcept.Size = new System.Drawing.Size(45, 23);
		cmExcept.TabIndex = 15;
		cmExcept.SelectedIndexChanged += cmExcept_SelectedIndexChanged;
		//
		// laExcept
		//
		laExcept.AutoSize = true;
		laExcept.Location = new System.Drawing.Point(277, 144);
		laExcept.Margin = new System.Windows.Forms.Padding(0);
		laExcept.Name = "laExcept";
		laExcept.Size = new System.Drawing.Size(79, 15);
		laExcept.TabIndex = 14;
		laExcept.Text = "除外指定文字";
		//
		// cxErrorDialog
		//
		cxErrorDialog.AutoSize = true;
		cxErrorDialog.Checked = true;
		cxErrorDialog.CheckState = System.Windows.Forms.CheckState.Checked;
		cxErrorDialog.Location = new System.Drawing.Point(18, 113);
		cxErrorDialog.Margin = new System.Windows.Forms.Padding(0);
		cxErrorDialog.Name = "cxErrorDialog";
		cxErrorDialog.Size = new System.Drawing.Size(174, 19);
		cxErrorDialog.TabIndex = 4;
		cxErrorDialog.Text = "検索エラーダイアログを表示する";
		cxErrorDialog.UseVisualStyleBackColor = true;
		//
		// cxCase
		//
		cxCase.AutoSize = true;
		cxCase.Location = new System.Drawing.Point(249, 38);
		cxCase.Margin = new System.Windows.Forms.Padding(0);
		cxCase.Name = "cxCase";
		cxCase.Size = new System.Drawing.Size(159, 19);
		cxCase.TabIndex = 7;
		cxCase.Text = "大小文字区別を既定にする";
		cxCase.UseVisualStyleBackColor = true;
		//
		// laAttribute
		//
		laAttribute.AutoSize = true;
		laAttribute.Location = new System.Drawing.Point(15, 231);
		laAttribute.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		laAttribute.Name = "laAttribute";
		laAttribute.Size = new System.Drawing.Size(142, 15);
		laAttribute.TabIndex = 21;
		laAttribute.Text = "ファイル、フォルダの属性表示";
		//
		// cmAttribute
		//
		cmAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cmAttribute.Items.AddRange(new object[] { "  英語", "  日本語", "  略号で短く" });
		cmAttribute.Location = new System.Drawing.Point(214, 228);
		cmAttribute.Name = "cmAttribute";
		cmAttribute.Size = new System.Drawing.Size(139, 23);
		cmAttribute.TabIndex = 22;
		cmAttribute.SelectedIndexChanged += cmProperty_SelectedIndexChanged;
		//
		// cxDayWeek
		//
		cxDayWeek.AutoSize = true;
		cxDayWeek.Location = new System.Drawing.Point(365, 203);
		cxDayWeek.Name = "cxDayWeek";
		cxDayWeek.Size = new System.Drawing.Size(50, 19);
		cxDayWeek.TabIndex = 20;
		cxDayWeek.Text = "曜日";
		cxDayWeek.UseVisualStyleBackColor = true;
		cxDayWeek.CheckedChanged += cxDayWeek_CheckedChanged;
		//
		// btReset
		//
		btReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		btReset.Location = new System.Drawing.Point(15, 260);
		btReset.Name = "btReset";
		btReset.Size = new System.Drawing.Size(75, 27);
		btReset.TabIndex = 23;
		btReset.Text = "リセット";
		btReset.UseVisualStyleBackColor = true;
		btReset.Click += btReset_Click;
		//
		// laDateFmt
		//
		laDateFmt.AutoSize = true;
		laDateFmt.Location = new System.Drawing.Point(15, 202);
		laDateFmt.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		laDateFmt.Name = "laDateFmt";
		laDateFmt.Size = new System.Drawing.Size(142, 15);
		laDateFmt.TabIndex = 18;
		laDateFmt.Text = "ファイル、フォルダの日時表示";
		//
		// cmDateFmt
		//
		cmDateFmt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cmDateFmt.Items.AddRange(new object[] { "  年だけ", "  月まで", "  日まで", "  時まで", "  分まで", "  秒まで", "  100 ミリ秒まで", "  10 ミリ秒まで", "  1 ミリ秒まで" });
		cmDateFmt.Location = new System.Drawing.Point(214, 199);
		cmDateFmt.Name = "cmDateFmt";
		cmDateFmt.Size = new System.Drawing.Size(139, 23);
		cmDateFmt.TabIndex = 19;
		cmDateFmt.SelectedIndexChanged += cmDateFmt_SelectedIndexChanged;
		//
		// laListUnit
		//
		laListUnit.AutoSize = true;
		laListUnit.Location = new System.Drawing.Point(207, 144);
		laListUnit.Margin = new System.Windows.Forms.Padding(0);
		laListUnit.Name = "laListUnit";
		laListUnit.Size = new System.Drawing.Size(33, 15);
		laListUnit.TabIndex = 13;
		laListUnit.Text = "ミリ秒";
		//
		// laListUpdate
		//
		laListUpdate.AutoSize = true;
		laListUpdate.Location = new System.Drawing.Point(15, 144);
		laListUpdate.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		laListUpdate.Name = "laListUpdate";
		laListUpdate.Size = new System.Drawing.Size(79, 15);
		laListUpdate.TabIndex = 11;
		laListUpdate.Text = "リスト更新周期";
		laListUpdate.DoubleClick += laListUpdate_DoubleClick;
		//
		// cxSortFind
		//
		cxSortFind.AutoSize = true;
		cxSortFind.Location = new System.Drawing.Point(18, 88);
		cxSortFind.Margin = new System.Windows.Forms.Padding(0);
		cxSortFind.Name = "cxSortFind";
		cxSortFind.Size = new System.Drawing.Size(156, 19);
		cxSortFind.TabIndex = 3;
		cxSortFind.Text = "検索中もリストを並べ替える";
		cxSortFind.UseVisualStyleBackColor = true;
		//
		// laStatus
		//
		laStatus.AutoSize = true;
		laStatus.Location = new System.Drawing.Point(15, 173);
		laStatus.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
		laStatus.Name = "laStatus";
		laStatus.Size = new System.Drawing.Size(158, 15);
		laStatus.TabIndex = 16;
		laStatus.Text = "検索状況ダイアログの表示位置";
		//
		// cmStatus
		//
		cmStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		cmStatus.Items.AddRange(new object[] { "  フォームの上", "  フォームの下", "  固定位置", "  Windows に委ねる" });
		cmStatus.Location = new System.Drawing.Point(214, 170);
		cmStatus.Name = "cmStatus";
		cmStatus.Size = new System.Drawing.Size(139, 23);
		cmStatus.TabIndex = 17;
		//
		// cxRestoreLoc
		//
		cxRestoreLoc.AutoSize = true;
		cxRestoreLoc.Checked = true;
		cxRestoreLoc.CheckState = System.Windows.Forms.CheckState.Checked;
		cxRestoreLoc.Location = new System.Drawing.Point(249, 63);
		cxRestoreLoc.Margin = new System.Windows.Forms.Padding(0);
		cxRestoreLoc.Name = "cxRestoreLoc";
		cxRestoreLoc.Size = new System.Drawing.Size(168, 19);
		cxRestoreLoc.TabIndex = 8;
		cxRestoreLoc.Text = "表示位置を記憶して復元する";
		cxRestoreLoc.UseVisualStyleBackColor = true;
		//
		// cxAbsPath
		//
		cxAbsPath.AutoSize = true;
		cxAbsPath.Location = new System.Drawing.Point(18, 13);
		cxAbsPath.Margin = new System.Windows.Forms.Padding(0);
		cxAbsPath.Name = "cxAbsPath";
		cxAbsPath.Size = new System.Drawing.Size(179, 19);
		cxAbsPath.TabIndex = 0;
		cxAbsPath.Text = "検索結果を絶対パスで表示する";
		cxAbsPath.UseVisualStyleBackColor = true;
		//
		// cxExportParam
		//
		cxExportParam.AutoSize = true;
		cxExportParam.Checked = true;
		cxExportParam.CheckState = System.Windows.Forms.CheckState.Checked;
		cxExportParam.Location = new System.Drawing.Point(18, 63);
		cxExportParam.Margin = new System.Windows.Forms.Padding(0);
		cxExportParam.Name = "cxExportParam";
		cxExportParam.Size = new System.Drawing.Size(170, 19);
		cxExportParam.TabIndex = 2;
		cxExportParam.Text = "ファイル出力で条件も出力する";
		cxExportParam.UseVisualStyleBackColor = true;
		//
		// cxDelimLf
		//
		cxDelimLf.AutoSize = true;
		cxDelimLf.Location = new System.Drawing.Point(18, 38);
		cxDelimLf.Margin = new System.Windows.Forms.Padding(0);
		cxDelimLf.Name = "cxDelimLf";
		cxDelimLf.Size = new System.Drawing.Size(165, 19);
		cxDelimLf.TabIndex = 1;
		cxDelimLf.Text = "1行コピー区切りを改行にする";
		cxDelimLf.UseVisualStyleBackColor = true;
		//
		// tmListView
		//
		tmListView.Tick += tmListView_Tick;
		//
		// ttListUpdate
		//
		ttListUpdate.AutoPopDelay = 10000;
		ttListUpdate.InitialDelay = 500;
		ttListUpdate.ReshowDelay = 100;
		ttListUpdate.ShowAlways = true;
		//
		// ttRegex
		//
		ttRegex.AutoPopDelay = 30000;
		ttRegex.InitialDelay = 500;
		ttRegex.ReshowDelay = 100;
		ttRegex.ShowAlways = true;
		ttRegex.ToolTipTitle = "名前欄の記入(正規表現)説明";
		//
		// ttGeneral
		//
		ttGeneral.ShowAlways = true;
		//
		// UfFindFile
		//
		AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		ClientSize = new System.Drawing.Size(504, 328);
		ContextMenuStrip = ctMenuStrip;
		Controls.Add(taFind);
		Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
		Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		Name = "UfFindFile";
		Padding = new System.Windows.Forms.Padding(3, 3, 1, 2);
		Text = "FindFile";
		TopMost = true;
		FormClosing += ufFindFile_FormClosing;
		Load += ufFindFile_Load;
		Shown += ufFindFile_Shown;
		ResizeBegin += ufFindFile_ResizeBegin;
		ResizeEnd += ufFindFile_ResizeEnd;
		ClientSizeChanged += ufFindFile_ClientSizeChanged;
		CtExecute.ResumeLayout(false);
		ctMenuStrip.ResumeLayout(false);
		taFind.ResumeLayout(false);
		pgFile.ResumeLayout(false);
		pgFile.PerformLayout();
		pnAddMatch.ResumeLayout(false);
		pnAddMatch.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(nudFileSizeGe)).EndInit();
		((System.ComponentModel.ISupportInitialize)(nudFileSizeLe)).EndInit();
		pgDir.ResumeLayout(false);
		pgDir.PerformLayout();
		pnDirAddMatch.ResumeLayout(false);
		pnDirAddMatch.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(nudDirGe)).EndInit();
		((System.ComponentModel.ISupportInitialize)(nudDirLe)).EndInit();
		pgUpdate.ResumeLayout(false);
		pgUpdate.PerformLayout();
		pgError.ResumeLayout(false);
		pgError.PerformLayout();
		pgSettings.ResumeLayout(false);
		pgSettings.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(nudListUpdate)).EndInit();
		ResumeLayout(false);
	}
}

}
