/*
 * Shows the application's own message box: a fixed dialog with an optional icon, a word-wrapped
 * message, an optional input text box, a red status line and a row of buttons. Every public MBox
 * overload fills an MBData and reaches the private MBox. That method moves to the owner's thread
 * if needed, builds an MBForm, lets MBData.Dlg customise it, lays it out with Arrange and shows it
 * modally. InputText builds on this with a closing handler that keeps the box open until the text
 * passes validation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Library {
    //----------------------------------------------------------------------------
    // メッセージボックス（アプリ独自）
    //----------------------------------------------------------------------------
    public static class MsgBoxA {
        public enum MBBtns { OK, OKCancel, YesNo, YesNoCancel, Custom }
        public enum MBDBtn { Bt1, Bt2, Bt3 }
        public enum MBIcon { None, Information, Question, Error, Warning }

        // 表示前に呼ばれる（ボックスのカスタマイズ用）
        public delegate void MBDlgNew(MBForm mb);

        /// <summary>
        /// Everything one box needs. Fields left unset fall back to the static defaults below or to
        /// the form's own choices.
        /// </summary>
        public class MBData {
            public IWin32Window Owner;
            public string Msg;
            public string Title;
            public MBBtns Btns;
            public MBIcon? Icon;             // null は MBIconDefault
            public string[] BtnsS;           // Custom のボタン表示
            public DialogResult[] ResS;      // Custom のボタン毎の結果（null は OK, Yes, Cancel）
            public Point? Pos;               // 表示位置（null は中央）
            public int WiMax;                // メッセージの最大幅（0 は既定）
            public DateTime? DateTitle;      // タイトルに付加する日時
            public string TBox;              // null 以外は入力テキストボックスを表示
            public MBDlgNew Dlg;
        }

        public static Icon MBIconTitle;
        public static string MBTitleDefault;
        public static MBIcon MBIconDefault = MBIcon.None;
        /// <summary>
        /// Set on each show and still referenced after the box closes; ClearResource disposes it
        /// and clears the reference.
        /// </summary>
        public static MBForm LastBox;        // 最後に表示したボックス

        public static DialogResult MBox(string msg, string title = null) => MBox(null, msg, title);
        public static DialogResult MBox(string msg, MBIcon icon) => MBox(new MBData { Msg = msg, Icon = icon });
        public static DialogResult MBox(string msg, MBBtns btns, MBDBtn dbtn = MBDBtn.Bt1) => MBox(null, msg, btns, null, dbtn);
        public static DialogResult MBox(IWin32Window owner, string msg, string title = null, MBBtns btns = MBBtns.OK, MBIcon? icon = null) =>
            MBox(new MBData { Owner = owner, Msg = msg, Title = title, Btns = btns, Icon = icon });
        public static DialogResult MBox(IWin32Window owner, string msg, MBBtns btns, MBIcon? icon = null, MBDBtn dbtn = MBDBtn.Bt1) =>
            MBox(new MBData { Owner = owner, Msg = msg, Btns = btns, Icon = icon }, dbtn);

        /// <summary>
        /// Makes the first button the default.
        /// </summary>
        public static DialogResult MBox(MBData d) => MBox(d, MBDBtn.Bt1);

        private static DialogResult MBox(MBData d, MBDBtn dbtn) {
            // 検索スレッドなどからは所有者のスレッドで表示する
            if (d.Owner is Control c && c.InvokeRequired) {
                // Invoke blocks until the box has been shown and closed on the owner's thread, and
                // passes its result back.
                return (DialogResult)c.Invoke(new Func<DialogResult>(() => MBox(d, dbtn)));
            }
            using (var mb = new MBForm(d, dbtn)) {
                LastBox = mb;
                // The customisation hook runs before Arrange, so any text or controls it changes
                // are included in the layout.
                d.Dlg?.Invoke(mb);
                mb.Arrange();
                var res = mb.ShowDialog(d.Owner);
                LastBox = mb;
                return res;
            }
        }

        //============================================================
        // テキスト入力（validate が false の間は閉じない）
        //============================================================
        public static bool InputText(IWin32Window owner, string msg, string text, Func<string, MBForm, bool> validate, out string result) {
            bool ok = false;
            string s = text;
            MBox(new MBData {
                Owner = owner, Msg = msg, Btns = MBBtns.OKCancel, Icon = MBIcon.Question, TBox = text,
                Dlg = mb => mb.FormClosing += (sndr, ea) => {
                    if (mb.DialogResult != DialogResult.OK) return;
                    s = mb.tbMsg.Text;
                    ok = validate == null || validate(s, mb);
                    ea.Cancel = !ok;
                    ok &= mb.DialogResult == DialogResult.OK;   // 検証が OK 以外で閉じたら取り消し
                }
            });
            result = s;
            return ok;
        }

        public static void ClearResource() {
            LastBox?.Dispose();
            LastBox = null;
        }

        //============================================================
        // ボックスのフォーム
        //============================================================
        public class MBForm : Form {
            public TextBox tbMsg = new TextBox();
            public Label laMsg = new Label();
            private readonly Label laSts = new Label();
            private readonly PictureBox pbIcon = new PictureBox();
            private readonly List<Button> Bts = new List<Button>();
            /// <summary>
            /// The widest the message may wrap to: MBData.WiMax if positive, otherwise the smaller
            /// of 640 and the primary screen's working width less 50.
            /// </summary>
            private readonly int WiMax;
            private readonly bool bTBox;
            /// <summary>
            /// Margin in pixels around the content, and halved between rows.
            /// </summary>
            private const int Mg = 12;

            /// <summary>
            /// Sets up the title, start position, icon, message, text box, status line and buttons;
            /// sizes and positions are set later by Arrange.
            /// </summary>
            internal MBForm(MBData d, MBDBtn dbtn) {
                Text = (d.Title ?? MBTitleDefault) + (d.DateTitle == null ? null : " " + d.DateTitle.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MinimizeBox = MaximizeBox = false;
                ShowIcon = MBIconTitle != null;
                if (ShowIcon) Icon = MBIconTitle;
                ShowInTaskbar = d.Owner == null;
                // An explicit position wins; otherwise the box is centred on its owner, or on the
                // screen when there is no owner.
                StartPosition = d.Pos != null ? FormStartPosition.Manual : d.Owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                if (d.Pos != null) Location = d.Pos.Value;
                WiMax = d.WiMax > 0 ? d.WiMax : Math.Min(640, Screen.PrimaryScreen.WorkingArea.Width - 50);

                // アイコン（ストックアイコン、取得できなければ SystemIcons）
                int ico = (int)(d.Icon ?? MBIconDefault);
                if (ico != (int)MBIcon.None) {
                    // The MBIcon value indexes both arrays. The first gives the stock icon, and if
                    // no bitmap comes back, the matching SystemIcons entry is used instead. None
                    // never reaches here, so the first entries are not used.
                    pbIcon.Image = Util.ShStockIconBitmap(new[] { 0, 79, 23, 80, 78 }[ico], false)
                        ?? new[] { null, SystemIcons.Information, SystemIcons.Question, SystemIcons.Error, SystemIcons.Warning }[ico].ToBitmap();
                    pbIcon.SizeMode = PictureBoxSizeMode.AutoSize;
                    pbIcon.Location = new Point(Mg, Mg);
                    Controls.Add(pbIcon);
                }
                laMsg.Text = d.Msg;
                laMsg.AutoSize = false;
                Controls.Add(laMsg);
                tbMsg.Text = d.TBox;
                tbMsg.Visible = bTBox = d.TBox != null;
                Controls.Add(tbMsg);
                laSts.AutoSize = false;
                laSts.ForeColor = Color.Red;
                Controls.Add(laSts);

                // ボタン
                string[] caps;
                DialogResult[] ress;
                switch (d.Btns) {
                case MBBtns.OKCancel:    ress = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MBBtns.YesNo:       ress = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MBBtns.YesNoCancel: ress = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                // Custom labels come from BtnsS, and the loop below indexes ress by label, so ResS
                // or this default must have at least as many entries as BtnsS.
                case MBBtns.Custom:      ress = d.ResS ?? new[] { DialogResult.OK, DialogResult.Yes, DialogResult.Cancel }; break;
                default:                 ress = new[] { DialogResult.OK }; break;
                }
                caps = d.Btns == MBBtns.Custom ? d.BtnsS : Array.ConvertAll(ress, r =>
                    r == DialogResult.OK ? "OK" : r == DialogResult.Cancel ? "キャンセル" : r == DialogResult.Yes ? "はい(&Y)" : "いいえ(&N)");
                for (int i = 0; i < caps.Length; i++) {
                    var bt = new Button { Text = caps[i], DialogResult = ress[i], AutoSize = true, MinimumSize = new Size(88, 26) };
                    Bts.Add(bt);
                    Controls.Add(bt);
                    // Esc triggers the last Cancel button, or the only button when there is just
                    // one.
                    if (ress[i] == DialogResult.Cancel || caps.Length == 1) CancelButton = bt;
                }
                // The default-button index is clamped to the buttons present, so Bt3 on a
                // two-button box selects the second.
                AcceptButton = Bts[Math.Min((int)dbtn, Bts.Count - 1)];
            }

            // 配置（表示前、ステータス行の変更時）
            internal void Arrange() {
                // Lays the controls out top to bottom and sizes the window to fit. pbIcon.Parent
                // shows whether an icon was added.
                int x = pbIcon.Parent == null ? Mg : pbIcon.Right + Mg;
                var sz = TextRenderer.MeasureText(laMsg.Text ?? "", laMsg.Font, new Size(WiMax - x - Mg, 0),
                    TextFormatFlags.WordBreak | (laMsg.UseMnemonic ? 0 : TextFormatFlags.NoPrefix));
                // A message shorter than the icon is centred on it vertically. The extra 4 pixels
                // of width give room beyond the measured text.
                laMsg.SetBounds(x, Mg + (pbIcon.Parent == null ? 0 : Math.Max(0, (pbIcon.Height - sz.Height) / 2)), sz.Width + 4, sz.Height);
                // With a text box, the content is at least 200 pixels wide, or the text box's
                // minimum width if that is larger.
                int w = Math.Max(laMsg.Width, bTBox ? Math.Max(tbMsg.MinimumSize.Width, 200) : 0);
                int y = Math.Max(laMsg.Bottom, pbIcon.Parent == null ? 0 : pbIcon.Bottom) + Mg;
                if (bTBox) {
                    tbMsg.SetBounds(x, y, w, tbMsg.Height);
                    y = tbMsg.Bottom + Mg / 2;
                }
                bool bSts = !string.IsNullOrEmpty(laSts.Text);
                laSts.Visible = bSts;
                if (bSts) {
                    laSts.SetBounds(x, y, w, TextRenderer.MeasureText(laSts.Text, laSts.Font, new Size(w, 0), TextFormatFlags.WordBreak).Height);
                    y = laSts.Bottom + Mg / 2;
                }
                int wb = 0;
                // Adds each button's preferred width plus a 6-pixel gap.
                foreach (var bt in Bts) wb += bt.PreferredSize.Width + 6;
                int cw = Math.Max(x + w + Mg, wb + 2 * Mg);
                // Buttons are right-aligned. With two 88-pixel buttons wb is 188, so the first
                // starts at cw − 194 and the second ends at cw − 12, one margin from the edge.
                int bx = cw - Mg - wb + 6;
                foreach (var bt in Bts) {
                    bt.SetBounds(bx, y + Mg / 2, bt.PreferredSize.Width, bt.PreferredSize.Height);
                    bx += bt.Width + 6;
                }
                // The height is based on the first button, so the box needs at least one button.
                ClientSize = new Size(cw, y + Mg / 2 + Bts[0].Height + Mg);
            }

            protected override void OnLoad(EventArgs e) {
                base.OnLoad(e);
                // Focus goes to the text box if there is one, otherwise to the default button.
                // SelectAll marks the prefilled text so typing replaces it.
                ActiveControl = bTBox ? tbMsg : (Control)AcceptButton;
                tbMsg.SelectAll();
            }

            // ステータス行
            public string MBS {
                get => laSts.Text;
                // Relays out only once the window exists; before that, MBox calls Arrange itself.
                set { laSts.Text = value; if (IsHandleCreated) Arrange(); }
            }

            // 入力値が無効
            public bool InValid {
                // The state is read back from the text box's background colour.
                get => tbMsg.BackColor == NumericUpDownB.BgError;
                set { tbMsg.BackColor = value ? NumericUpDownB.BgError : NumericUpDownB.BgNormal; }
            }

            // 所有フォームがアクティブになったら count 回まで本ボックスをアクティブに戻す
            public void Reactivate(ref int count, Form owner) {
                if (count <= 0 || IsDisposed || !Visible) return;
                count--;
                owner.BeginInvoke(new Action(Activate));
            }

            protected override void Dispose(bool disposing) {
                // The icon bitmap was created for this box, so it is released along with it.
                if (disposing) pbIcon.Image?.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
