using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace NsFindFile {
  public partial class ufOpenFile : Form {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btCancel;
    private System.Windows.Forms.Timer tmDisplay;
    private System.Windows.Forms.Panel pnPanel;
    private System.Windows.Forms.Label la01;
    private System.Windows.Forms.Label la00;
    private System.Windows.Forms.Label la02;
    private System.Windows.Forms.Label la03;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ufOpenFile));
      this.btCancel = new System.Windows.Forms.Button();
      this.tmDisplay = new System.Windows.Forms.Timer(this.components);
      this.pnPanel = new System.Windows.Forms.Panel();
      this.la01 = new System.Windows.Forms.Label();
      this.la00 = new System.Windows.Forms.Label();
      this.la02 = new System.Windows.Forms.Label();
      this.la03 = new System.Windows.Forms.Label();
      this.pnPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // btCancel
      // 
      this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btCancel.Location = new System.Drawing.Point(295, 3);
      this.btCancel.Margin = new System.Windows.Forms.Padding(4);
      this.btCancel.Name = "btCancel";
      this.btCancel.Size = new System.Drawing.Size(144, 44);
      this.btCancel.TabIndex = 5;
      this.btCancel.Text = "キャンセル(&C)";
      this.btCancel.UseVisualStyleBackColor = true;
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      // 
      // tmDisplay
      // 
      this.tmDisplay.Tick += new System.EventHandler(this.tmDisplay_Tick);
      // 
      // pnPanel
      // 
      this.pnPanel.Controls.Add(this.btCancel);
      this.pnPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnPanel.Location = new System.Drawing.Point(8, 132);
      this.pnPanel.Margin = new System.Windows.Forms.Padding(0);
      this.pnPanel.Name = "pnPanel";
      this.pnPanel.Size = new System.Drawing.Size(443, 50);
      this.pnPanel.TabIndex = 6;
      //
      // la01
      // 
      this.la01.AutoSize = true;
      this.la01.Dock = System.Windows.Forms.DockStyle.Top;
      this.la01.Location = new System.Drawing.Point(8, 39);
      this.la01.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.la01.Name = "la01";
      this.la01.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
      this.la01.Size = new System.Drawing.Size(80, 31);
      this.la01.TabIndex = 2;
      this.la01.Text = "フォルダ：";
      // 
      // la00
      // 
      this.la00.AutoSize = true;
      this.la00.Dock = System.Windows.Forms.DockStyle.Top;
      this.la00.Location = new System.Drawing.Point(8, 8);
      this.la00.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.la00.Name = "la00";
      this.la00.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
      this.la00.Size = new System.Drawing.Size(79, 31);
      this.la00.TabIndex = 0;
      this.la00.Text = "ファイル：\r\n";
      // 
      // la02
      // 
      this.la02.AutoSize = true;
      this.la02.Dock = System.Windows.Forms.DockStyle.Top;
      this.la02.Location = new System.Drawing.Point(8, 70);
      this.la02.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.la02.Name = "la02";
      this.la02.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
      this.la02.Size = new System.Drawing.Size(46, 31);
      this.la02.TabIndex = 7;
      this.la02.Text = "XXX";
      // 
      // la03
      // 
      this.la03.AutoSize = true;
      this.la03.Dock = System.Windows.Forms.DockStyle.Top;
      this.la03.Location = new System.Drawing.Point(8, 101);
      this.la03.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.la03.Name = "la03";
      this.la03.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
      this.la03.Size = new System.Drawing.Size(40, 31);
      this.la03.TabIndex = 8;
      this.la03.Text = "aaa";
      // 
      // ufOpenFile
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(459, 188);
      this.Controls.Add(this.pnPanel);
      this.Controls.Add(this.la03);
      this.Controls.Add(this.la02);
      this.Controls.Add(this.la01);
      this.Controls.Add(this.la00);
      this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ufOpenFile";
      this.Padding = new System.Windows.Forms.Padding(8);
      this.ShowInTaskbar = false;
      this.Text = "最新を開く";
      this.TopMost = true;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ufOpenFile_FormClosing);
      this.Load += new System.EventHandler(this.ufOpenFile_Load);
      this.Shown += new System.EventHandler(this.ufOpenFile_Shown);
      this.pnPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    // ########################################################
  }
}
