/*
 * Asks, when a single folder has been given, whether dates should be set on the folder, its
 * contents or both, and whether subfolders are included. The constructor seeds the controls from
 * UfFileDate.Param, and closing writes Mode and SubFolder back to it. While ShowDialog runs, the
 * form borrows two items from oFileDate's context menu and later returns them to their recorded
 * positions. oFileDate must be assigned before construction, because the constructor reads its
 * menu.
 */
using Library;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NsFindFile {
    // ファイルの日時変更  2020-02-25(火)
    // ひと月の下旬を中旬にするとき「*205-1*」=>「*205-2*」とかするので区切りを dポイント,数字&アルファベットもいれ変更可能にする

    /// <summary>
    /// ファイルの日時変更
    /// </summary>
    partial class UfFileDate:Form {
        /// <summary>イメージEXIFの新・既存不一致の扱い</summary>
        internal enum EExif { Manual, Auto, Modify, Digitized, Original }

        /// <summary>開く位置の優先順位</summary>
        internal enum EPos {
            /// <summary>ウィンドウ位置</summary>
            Windows,
            /// <summary>最後</summary>
            Last,
            /// <summary>マウス位置て上右</summary>
            MouseRB,
            /// <summary>マウス位置て上左</summary>
            MouseLB,
            /// <summary>マウス位置中央</summary>
            MouseC
        }

        enum ESts { Invalid, OkFile, OkDir, AlreadyFile, AlreadyDir, ErDir, NotExist, Fail, ExifDir, NotImage, NoDate, OutDate, ErDate, NotDir, Cancel, CancelAll }

        /// <summary>更新、作成、アクセス日時</summary>
        struct FiDt { internal DateTime LastWriteTime, CreationTime, LastAccessTime; }
    }

    /// <summary>フォルダひとつが指定されたときの対象選択</summary>
    internal class UfFileDateTarget:Form {
        /// <summary>
        /// Set by the constructor to the most recently created instance.
        /// </summary>
        internal static UfFileDateTarget This;
        internal static UfFindFile oFindFile;
        internal static UfFileDate oFileDate;

        /// <summary>
        /// True when the dialog was placed relative to the visible main date form. In that case
        /// closing does not store its own position.
        /// </summary>
        static bool PosP;
        static ToolStripMenuItem[] Tsmis;
        /// <summary>
        /// The original index of each borrowed item in oFileDate.Cms, captured once at construction
        /// so the items can be reinserted where they were.
        /// </summary>
        static int[] TsmiIdxs;

        IContainer components;
        Label LaDir;
        Label LaName;
        Button BtCancel;
        Button BtOk;
        internal RadioButton RbBoth;
        RadioButton RbFolder;
        RadioButton RbFiles;
        CheckBox CxSubFolder;
        Label LaExplanation;
        ContextMenuStrip Cms;

        internal UfFileDateTarget() {
            InitializeComponent();
            This = this;

            Icon = Properties.Resources.FileDate01;

            // Cms項目
            Tsmis = new ToolStripMenuItem[] { oFileDate.TsmiPosition, oFileDate.TsmiHelp };
            TsmiIdxs = new int[Tsmis.Length];
            for(int i = 0; i < Tsmis.Length; i++) TsmiIdxs[i] = oFileDate.Cms.Items.IndexOf(Tsmis[i]);
            // 状態
            RadioButton rb = null;
            // Any other mode leaves the designer default, RbFolder, checked.
            switch(UfFileDate.Param.Mode) {
            case FileDateMode.CmdLineBoth: rb = RbBoth; break;
            case FileDateMode.CmdLineFiles: rb = RbFiles; break;
            case FileDateMode.Single: rb = RbFolder; break;
            }
            if(rb != null) rb.Checked = true;
            CxSubFolder.Checked = UfFileDate.Param.SubFolder;
            // The subfolder option only matters when folder contents are processed.
            CxSubFolder.Enabled = rb != RbFolder;
        }

        private void UfFileDateTargetFormClosing(object sender, FormClosingEventArgs e) {
            // The dialog's position is saved only when it was not anchored to the main form.
            if(!PosP) UfFileDate.Param.Pos = Util.Center(this.Bounds);
        }

        private void BtClick(object sender, EventArgs e) {
            // This runs for both OK and Cancel. If no radio button is checked, the mode becomes
            // the out-of-range value -1.
            UfFileDate.Param.Mode = RbFolder.Checked ? FileDateMode.Single
                : RbFiles.Checked ? FileDateMode.CmdLineFiles
                : RbBoth.Checked ? FileDateMode.CmdLineBoth : (FileDateMode)(-1);
            UfFileDate.Param.SubFolder = CxSubFolder.Checked;
            // Both buttons share this handler, so the sender decides the result.
            DialogResult = sender == BtOk ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private void RbCheckedChanged(object sender, EventArgs e) {
            RadioButton rb = (RadioButton)sender;
            // CheckedChanged fires for the button being unchecked as well. Only the newly checked
            // one is handled.
            if(!rb.Checked) return;
            CxSubFolder.Enabled = rb != RbFolder;
        }

        internal DialogResult ShowDialog(FileInfo info) {
            // The main form is used as the anchor only if Param.PosP is set and that form is
            // currently visible.
            UfFileDate form = UfFileDate.Param.PosP && oFileDate.Visible ? oFileDate : null;
            UfFileDate.SetLocation(this, form, UfFileDate.Param.PosK);
            PosP = form != null;

            // info describes the folder itself, so the parent path goes in LaDir and the folder
            // name in LaName.
            LaDir.Text = info.DirectoryName;
            LaName.Text = "フォルダ：" + info.Name;

            // The borrowed items live in this dialog's menu only while it is modal. They are
            // handed back right after ShowDialog returns.
            SetTsmiPosition(true);
            DialogResult = DialogResult.None;
            DialogResult ret = base.ShowDialog();
            SetTsmiPosition(false);

            return ret;
        }

        private void UfFileDateTargetKeyUp(object sender, KeyEventArgs e) {
            if(e.KeyData != Keys.F1) return; // 手動のみ

            ShowHelp();
        }

        internal void SetTsmiPosition(bool set) {
            ContextMenuStrip toMenu = oFileDate.Cms;
            toMenu.SuspendLayout();
            Cms.SuspendLayout();
            if(set) {
                foreach(var tsmi in Tsmis) {
                    // An item can belong to only one ToolStrip, so it is taken out of the main
                    // menu first.
                    toMenu.Items.Remove(tsmi);
                    Cms.Items.Add(tsmi);
                }
            } else {
                Cms.Items.Clear();
                // Each item is reinserted at its recorded index, in array order.
                for(int i = 0; i < Tsmis.Length; i++) toMenu.Items.Insert(TsmiIdxs[i], Tsmis[i]);
            }
            toMenu.ResumeLayout(false);
            Cms.ResumeLayout(false);
        }

        private void CmsItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            ToolStripItem tsmi = e.ClickedItem;

            if(tsmi == oFileDate.TsmiShowHelp) {
                // The menu is closed before help opens so it does not stay on screen.
                Cms.Close();
                ShowHelp();
            } else if(tsmi == oFileDate.TsmiAbout) {
                UfFindFile.ShowAbout(this);
            }
        }

        internal bool ShowHelp() {
            string msg;
            // If help cannot be shown, msg holds the reason and it is displayed instead.
            bool ret = FindFile.ShowHelp(EHelp.FdTarget, out msg);
            if(!ret) MsgBoxA.MBox(this, msg);
            return ret;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// RbFolder starts checked. KeyPreview lets F1 reach the form's KeyUp handler from any
        /// control.
        /// </summary>
        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.LaDir = new System.Windows.Forms.Label();
            this.LaName = new System.Windows.Forms.Label();
            this.RbFiles = new System.Windows.Forms.RadioButton();
            this.RbFolder = new System.Windows.Forms.RadioButton();
            this.CxSubFolder = new System.Windows.Forms.CheckBox();
            this.RbBoth = new System.Windows.Forms.RadioButton();
            this.BtCancel = new System.Windows.Forms.Button();
            this.BtOk = new System.Windows.Forms.Button();
            this.LaExplanation = new System.Windows.Forms.Label();
            this.Cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // LaDir
            // 
            this.LaDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LaDir.AutoEllipsis = true;
            this.LaDir.Location = new System.Drawing.Point(10, 39);
            this.LaDir.Margin = new System.Windows.Forms.Padding(3);
            this.LaDir.Name = "LaDir";
            this.LaDir.Size = new System.Drawing.Size(369, 15);
            this.LaDir.TabIndex = 1;
            this.LaDir.Text = "LaDir";
            // 
            // LaName
            // 
            this.LaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LaName.AutoEllipsis = true;
            this.LaName.Location = new System.Drawing.Point(10, 60);
            this.LaName.Margin = new System.Windows.Forms.Padding(3);
            this.LaName.Name = "LaName";
            this.LaName.Size = new System.Drawing.Size(369, 15);
            this.LaName.TabIndex = 2;
            this.LaName.Text = "LaName";
            // 
            // RbFiles
            // 
            this.RbFiles.AutoSize = true;
            this.RbFiles.Location = new System.Drawing.Point(97, 91);
            this.RbFiles.Name = "RbFiles";
            this.RbFiles.Size = new System.Drawing.Size(94, 19);
            this.RbFiles.TabIndex = 4;
            this.RbFiles.Text = "フォルダの中身";
            this.RbFiles.UseVisualStyleBackColor = true;
            this.RbFiles.CheckedChanged += new System.EventHandler(this.RbCheckedChanged);
            // 
            // RbFolder
            // 
            this.RbFolder.AutoSize = true;
            this.RbFolder.Checked = true;
            this.RbFolder.Location = new System.Drawing.Point(12, 91);
            this.RbFolder.Name = "RbFolder";
            this.RbFolder.Size = new System.Drawing.Size(60, 19);
            this.RbFolder.TabIndex = 3;
            this.RbFolder.TabStop = true;
            this.RbFolder.Text = "フォルダ";
            this.RbFolder.UseVisualStyleBackColor = true;
            this.RbFolder.CheckedChanged += new System.EventHandler(this.RbCheckedChanged);
            // 
            // CxSubFolder
            // 
            this.CxSubFolder.AutoSize = true;
            this.CxSubFolder.Location = new System.Drawing.Point(97, 120);
            this.CxSubFolder.Name = "CxSubFolder";
            this.CxSubFolder.Size = new System.Drawing.Size(144, 19);
            this.CxSubFolder.TabIndex = 6;
            this.CxSubFolder.Text = "サブフォルダ以降も含める";
            this.CxSubFolder.UseVisualStyleBackColor = true;
            // 
            // RbBoth
            // 
            this.RbBoth.AutoSize = true;
            this.RbBoth.Location = new System.Drawing.Point(228, 91);
            this.RbBoth.Name = "RbBoth";
            this.RbBoth.Size = new System.Drawing.Size(137, 19);
            this.RbBoth.TabIndex = 5;
            this.RbBoth.Text = "フォルダとフォルダの中身";
            this.RbBoth.UseVisualStyleBackColor = true;
            this.RbBoth.CheckedChanged += new System.EventHandler(this.RbCheckedChanged);
            // 
            // BtCancel
            // 
            this.BtCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtCancel.Location = new System.Drawing.Point(295, 152);
            this.BtCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.BtCancel.Name = "BtCancel";
            this.BtCancel.Size = new System.Drawing.Size(75, 27);
            this.BtCancel.TabIndex = 8;
            this.BtCancel.Text = "キャンセル";
            this.BtCancel.UseVisualStyleBackColor = true;
            this.BtCancel.Click += new System.EventHandler(this.BtClick);
            // 
            // BtOk
            // 
            this.BtOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtOk.Location = new System.Drawing.Point(212, 152);
            this.BtOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.BtOk.Name = "BtOk";
            this.BtOk.Size = new System.Drawing.Size(75, 27);
            this.BtOk.TabIndex = 7;
            this.BtOk.Text = "OK";
            this.BtOk.UseVisualStyleBackColor = true;
            this.BtOk.Click += new System.EventHandler(this.BtClick);
            // 
            // LaExplanation
            // 
            this.LaExplanation.AutoSize = true;
            this.LaExplanation.Location = new System.Drawing.Point(10, 12);
            this.LaExplanation.Name = "LaExplanation";
            this.LaExplanation.Size = new System.Drawing.Size(330, 15);
            this.LaExplanation.TabIndex = 0;
            this.LaExplanation.Text = "フォルダひとつが指定されました。 日時を設定する対象を選択します。";
            // 
            // Cms
            // 
            this.Cms.Name = "Cms";
            this.Cms.ShowCheckMargin = true;
            this.Cms.ShowImageMargin = false;
            this.Cms.Size = new System.Drawing.Size(61, 4);
            this.Cms.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.CmsItemClicked);
            // 
            // UfFileDateTarget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(383, 188);
            this.ContextMenuStrip = this.Cms;
            this.Controls.Add(this.LaExplanation);
            this.Controls.Add(this.RbBoth);
            this.Controls.Add(this.BtCancel);
            this.Controls.Add(this.RbFolder);
            this.Controls.Add(this.CxSubFolder);
            this.Controls.Add(this.BtOk);
            this.Controls.Add(this.RbFiles);
            this.Controls.Add(this.LaName);
            this.Controls.Add(this.LaDir);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UfFileDateTarget";
            this.Text = "日時を設定する対象";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UfFileDateTargetFormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.UfFileDateTargetKeyUp);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
