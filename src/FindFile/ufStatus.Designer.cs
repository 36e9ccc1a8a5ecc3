using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Library;

namespace NsFindFile {
  public partial class ufStatus : Form {
    private System.ComponentModel.IContainer components;
    internal System.Windows.Forms.Label laStatus0;
    internal System.Windows.Forms.Label laStatus2;
    internal System.Windows.Forms.Label laStatus1;
    internal System.Windows.Forms.Timer tmStatus;
    internal System.Windows.Forms.Button btCancel;
    internal System.Windows.Forms.Button btPause;
    private System.Windows.Forms.ContextMenuStrip Cms;
    private System.Windows.Forms.ToolStripMenuItem TsmiTopMost;
    private System.Windows.Forms.ToolStripMenuItem TsmiWidth;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      btCancel = new Button();
      btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btCancel.AutoSize = true;
      btCancel.Location = new System.Drawing.Point(266, 49);
      btCancel.Name = "btCancel";
      btCancel.Size = new Size(82, 27);
      btCancel.TabIndex = 4;
      btCancel.Text = "キャンセル(&C)";
      btCancel.UseVisualStyleBackColor = true;
      btCancel.Click += new System.EventHandler(btCancel_Click);
      //
      // laStatus0
      //
      this.laStatus0 = new System.Windows.Forms.Label();
      this.laStatus0.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
                  | System.Windows.Forms.AnchorStyles.Left) 
                  | System.Windows.Forms.AnchorStyles.Right));
      this.laStatus0.AutoEllipsis = true;
      this.laStatus0.Location = new System.Drawing.Point(9, 9);
      this.laStatus0.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
      this.laStatus0.Name = "laStatus0";
      this.laStatus0.Size = new System.Drawing.Size(340, 17);
      this.laStatus0.TabIndex = 0;
      this.laStatus0.Text = "laStatus0";
      //
      // laStatus2
      //
      this.laStatus2 = new System.Windows.Forms.Label();
      this.laStatus2.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
                  | System.Windows.Forms.AnchorStyles.Left) 
                  | System.Windows.Forms.AnchorStyles.Right));
      this.laStatus2.AutoEllipsis = true;
      this.laStatus2.Location = new System.Drawing.Point(9, 49);
      this.laStatus2.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
      this.laStatus2.Name = "laStatus2";
      this.laStatus2.Size = new System.Drawing.Size(172, 17);
      this.laStatus2.TabIndex = 2;
      this.laStatus2.Text = "laStatus2";
      //
      // laStatus1
      //
      this.laStatus1 = new System.Windows.Forms.Label();
      this.laStatus1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
                  | System.Windows.Forms.AnchorStyles.Left) 
                  | System.Windows.Forms.AnchorStyles.Right));
      this.laStatus1.AutoEllipsis = true;
      this.laStatus1.Location = new System.Drawing.Point(9, 29);
      this.laStatus1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
      this.laStatus1.Name = "laStatus1";
      this.laStatus1.Size = new System.Drawing.Size(340, 17);
      this.laStatus1.TabIndex = 1;
      this.laStatus1.Text = "laStatus1";
      //
      // btPause
      //
      btPause = new Button();
      btPause.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btPause.AutoSize = true;
      btPause.Location = new System.Drawing.Point(178, 49);
      btPause.Name = "btPause";
      btPause.Size = new Size(82, 27);
      btPause.TabIndex = 3;
      btPause.Text = csPause;
      btPause.UseVisualStyleBackColor = true;
      btPause.Click += new System.EventHandler(btPause_Click);
      //
      // tmStatus
      //
      tmStatus = new System.Windows.Forms.Timer(this.components);
      tmStatus.Tick += new EventHandler(tmStatus_Tick);
      //
      // Cms
      //
      this.Cms = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.TsmiTopMost = new System.Windows.Forms.ToolStripMenuItem();
			this.TsmiWidth = new System.Windows.Forms.ToolStripMenuItem();
			this.Cms.SuspendLayout();
			this.SuspendLayout();
			//
			// Cms.Items
			//
			this.Cms.Items.AddRange(new ToolStripItem[] { this.TsmiTopMost, this.TsmiWidth });
			this.Cms.Name = "Cms";
			this.Cms.ShowCheckMargin = true;
			this.Cms.ShowImageMargin = false;
			this.Cms.Size = new System.Drawing.Size(185, 48);
			this.Cms.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.Cms_ItemClicked);
			//
			// TsmiTopMost
			//
			this.TsmiTopMost.Name = "TsmiTopMost";
			this.TsmiTopMost.Size = new System.Drawing.Size(184, 22);
			this.TsmiTopMost.Text = "常に最前面 (&T)";
			//
			// TsmiWidth
			//
			this.TsmiWidth.Name = "TsmiWidth";
			this.TsmiWidth.Size = new System.Drawing.Size(184, 22);
			this.TsmiWidth.Text = "本体幅に固定する (&W)";
			//
			// ufStatus
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.ClientSize = new System.Drawing.Size(354, 81);
			this.ContextMenuStrip = this.Cms;
			this.Controls.Add(this.btPause);
			this.Controls.Add(this.laStatus1);
			this.Controls.Add(this.laStatus0);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.laStatus2);
			this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = (System.Drawing.Icon)(new System.ComponentModel.ComponentResourceManager(typeof(ufStatus)).GetObject("$this.Icon"));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(370, 120);
			this.Name = "ufStatus";
			this.ShowInTaskbar = false;
			this.Text = "ufStatus";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ufStatus_FormClosing);
			this.Cms.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}


  }
}
