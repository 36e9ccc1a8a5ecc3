/*
 * NumericUpDown that can lay a borderless TextBox over its edit area and parse typed text, decimal
 * or 0x hexadecimal, into Value. A background colour shows whether the text is valid and in range.
 * Text and Value feed each other, and the NoUpdateText flag stops a parsed Value from rewriting
 * the text being typed. The overlay follows the control's parent, position, size, visibility and
 * enabled state. Every instance is kept in a static list, so SetTbNumericAll can switch overlays
 * everywhere.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using Library;
using System.Globalization;

namespace Library {

	public class NumericUpDownB : NumericUpDown {
		/// <summary>
		/// Every constructed instance is added; Dispose(true) is what removes it.
		/// </summary>
		private static List<NumericUpDownB> LsNumericUpDownB = new List<NumericUpDownB>();

		public static bool UseTbNumeric = true;
		private Func<NumericUpDownB, string> ToStr_;
		/// <summary>
		/// Per-instance hook, used instead of the shared one when set; returning false skips the
		/// normal wheel step, and null or true keeps it.
		/// </summary>
		public Func<NumericUpDownB, MouseEventArgs, bool> OnMouseWheelA;
		public static Func<NumericUpDownB, MouseEventArgs, bool> OnMouseWheelACom = null;
		public static Color BgNormal = SystemColors.Window;
		public static Color BgError = Color.MistyRose;
		public static Color BgRange = Color.LemonChiffon;
		private string Format = "#0";
		/// <summary>
		/// Hex mode kept apart from base.Hexadecimal, which is forced false while the overlay
		/// exists.
		/// </summary>
		private bool Hexadecimal_;
		/// <summary>
		/// Null defers to AdjustIncrementCom; if both are null, increment adjustment is off.
		/// </summary>
		public bool? AdjustIncrement = default;
		public static bool? AdjustIncrementCom = default;
		/// <summary>
		/// True while Value is assigned from parsed text, so UpdateEditText leaves the user's text
		/// alone.
		/// </summary>
		private bool NoUpdateText;
		private bool SuppressZero_;
		public NumericUpDownB() {
			InitializeComponent();

			LsNumericUpDownB.Add(this);
		}

		[DefaultValue(false), Description("Hexadecimal を入力文字列 0x で自動的に設定する。")]
		public bool TbNumericAutoHex {
			get; set;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Func<NumericUpDownB, string> ToStr {
			get => ToStr_;
			set { ToStr_ = value; UpdateEditText(); }
		}

		protected override void OnMouseWheel(MouseEventArgs e) {
			if ((OnMouseWheelA ?? OnMouseWheelACom)?.Invoke(this, e) != false) base.OnMouseWheel(e);
		}

		public void UpdateEditTextA() => UpdateEditText();

		protected override void UpdateEditText() {
			if (NoUpdateText) return;

			(TbNumeric ?? (Control)this).Text = ToStr_?.Invoke(this) ?? ValueStr();
			(TbNumeric ?? (Control)this).BackColor = BgNormal;
		}

		/// <summary>
		/// With TbNumericAutoHex on and an overlay, a "0x" prefix turns hex mode on and its absence
		/// turns it off; for example "0x1F" is stripped to "1F" and parses as 31. Returns true only
		/// when the text parses and lies in Minimum..Maximum; with range 0..100, "150" parses but
		/// shows BgRange and leaves Value unchanged.
		/// </summary>
		private bool GetValue(out decimal val) {
			var UseTb = TbNumeric != null;

			var s = UseTb ? TbNumeric.Text : Text;
			var AutoHex = TbNumericAutoHex && UseTb;
			var hex = Hexadecimal_ || (AutoHex && s.StartsWith("0x", true, null));

			if (AutoHex) Hexadecimal_ = hex;

			Color bg;
			bool ok;

			if (Hexadecimal_) {
				if (hex && s.StartsWith("0x", true, null)) s = s.Substring(2);

				ok = long.TryParse(s, NumberStyles.HexNumber, null, out long v);
				val = v;
			}
			else {
				// A null provider means the current culture's separators apply.
				ok = decimal.TryParse(s, NumberStyles.Number, null, out val);
			}

			if (ok) {
				ok = Minimum <= val && val <= Maximum;
				bg = ok ? BgNormal : BgRange;
			}
			else bg = BgError;

			(UseTb ? TbNumeric : (Control)this).BackColor = bg;

			return ok;
		}

		public new bool Hexadecimal {
			get => ((TbNumeric == null) ? base.Hexadecimal : Hexadecimal_);
			set {
				Hexadecimal_ = value;
				if (TbNumeric == null) base.Hexadecimal = value;
				UpdateEditText();
			}
		}

		public new HorizontalAlignment TextAlign {
			get => base.TextAlign;
			set {
				base.TextAlign = value;
				if (TbNumeric != null) TbNumeric.TextAlign = value;
			}
		}

		public new bool Visible {
			get => base.Visible;
			set {
				base.Visible = value;
				if (TbNumeric != null) {
					TbNumeric.Visible = value;
					if (value) TbNumeric.BringToFront();
				}
			}
		}

		/// <summary>
		/// Clamps before assigning, since Value throws outside Minimum..Maximum, then redraws the
		/// text because base.UpButton is not called.
		/// </summary>
		public override void UpButton() {
			Value = Math.Min(Value + Increment, Maximum);
			UpdateEditText();
		}

		public override void DownButton() {
			Value = Math.Max(Value - Increment, Minimum);
			UpdateEditText();
		}

		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);

			if (TbNumeric == null) return;

			// The overlay is a sibling control, so it must move to the new parent to stay on top.
			if (TbNumeric.Parent != null) TbNumeric.Parent.Controls.Remove(TbNumeric);

			Parent?.Controls.Add(TbNumeric);

			TbNumeric.BringToFront();
		}

		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);

			if (GetValue(out var val)) {
				NoUpdateText = true;
				Value = val;
				NoUpdateText = false;
			}
		}

		/// <summary>
		/// With DecimalPlaces 2, Value 345 gives 10^(2-1) = 10; Value 0.5 gives 10^(-1-1) = 0.01;
		/// zero, having no logarithm, takes the minimum step 0.01.
		/// </summary>
		protected override void OnValueChanged(EventArgs e) {
			base.OnValueChanged(e);

			if (!(AdjustIncrement ?? AdjustIncrementCom ?? false)) return;

			double increment;
			var minStep = Math.Pow(10d, -DecimalPlaces);

			if (Value == 0) increment = minStep;
			else increment = Math.Max(minStep, Math.Pow(10d, Math.Floor(Math.Log10(Math.Abs((double)Value))) - 1d));

			Increment = (decimal)increment;
		}

		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);

			if (TbNumeric != null) SetSizeTbNumeric();
		}

		protected override void OnLocationChanged(EventArgs e) {
			base.OnLocationChanged(e);

			if (TbNumeric != null) SetLocTbNumeric();
		}

		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);

			if (TbNumeric != null) TbNumeric.Enabled = Enabled;
		}

		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);

			if (TbNumeric != null) TbNumeric.Visible = Visible;
		}

		/// <summary>
		/// Clamps instead of letting Value throw.
		/// </summary>
		public void SetValue(decimal val) => Value = Math.Min(Math.Max(val, Minimum), Maximum);

		public TextBox TbNumeric { get; private set; }

		public void SetTbNumeric(bool set) {
			void OnGotFocus(object s, EventArgs e) { TbNumeric.Focus(); }

			// Does nothing when the overlay is already in the requested state.
			if (set == (TbNumeric != null)) return;

			if (set) {
				TbNumeric = new TextBox {
					Multiline = false,
					BorderStyle = BorderStyle.None,
					TabStop = false,
					Visible = Visible,
					TextAlign = TextAlign,
					Text = ValueStr(),
					Name = "Tb" + Name,
					Tag = this,
				};

				SetLocTbNumeric();
				SetSizeTbNumeric();

				// Same parse path as OnTextChanged, for text typed into the overlay.
				TbNumeric.TextChanged += (s, e) => {
					if (GetValue(out decimal val)) {
						NoUpdateText = true;
						Value = val;
						NoUpdateText = false;
					}
				};

				// フォーカス移動キー
				TbNumeric.KeyDown += (s, e) => e.Handled = e.KeyCode == Keys.Tab;
				TbNumeric.KeyUp += (s, e) => e.Handled = e.KeyCode == Keys.Tab;
				// Tab and Shift+Tab move focus from this control to the next or previous one; the
				// other key handlers swallow the Tab so the TextBox does not act on it.
				TbNumeric.PreviewKeyDown += (s, e) => {
					if (Parent == null) return;
					var f = Parent.FindForm();

					if (f == null) return;

					var forward = false;
					switch (e.KeyData) {
						case Keys.Tab:
							forward = true;
							break;
						case Keys.Shift | Keys.Tab:
							break;
						default:
							return;
					}

					f.SelectNextControl(this, forward, true, true, true);
					e.IsInputKey = true;
				};
				TbNumeric.KeyPress += (s, e) => e.Handled = e.KeyChar == '\t';

				// Leaving the box replaces the typed text with the formatted Value and resets the
				// colour.
				TbNumeric.LostFocus += (s, e) => UpdateEditText();

				// Focus landing on the NumericUpDown is passed on to the overlay.
				GotFocus += OnGotFocus;

				TbNumeric.MouseWheel += (s, e) => OnMouseWheel(e);

				if (Parent != null) Parent.Controls.Add(TbNumeric);

				TbNumeric.BringToFront();

				base.Hexadecimal = false;
			}
			else {
				GotFocus -= OnGotFocus;

				TbNumeric.Enabled = false;
				TbNumeric.Dispose();
				TbNumeric = null;

				// The field kept hex mode while the overlay forced base off; restoring it here
				// lets the control itself display hex again.
				base.Hexadecimal = Hexadecimal_;

				UpdateEditText();
			}
		}

		/// <summary>
		/// Returns how many instances were switched, counting only those not already in the
		/// requested state.
		/// </summary>
		public static int SetTbNumericAll(bool set) {
			var n = 0;

			foreach (var i in LsNumericUpDownB) {
				if (set != (i.TbNumeric != null)) {
					i.SetTbNumeric(set);
					n++;
				}
			}

			return n;
		}

		/// <summary>
		/// Width is the control's width less 21 pixels, and the position is offset 3 pixels right
		/// and down, in the shared parent's coordinates.
		/// </summary>
		public void SetSizeTbNumeric() => TbNumeric.Width = Width - 21;
		public void SetLocTbNumeric() {
			TbNumeric.Left = Left + 3;
			TbNumeric.Top = Top + 3;
		}

		internal static void SetTbNumberRecur(Control cont, bool use) {
			UseTbNumeric = use;

			List<NumericUpDownB> ls = new List<NumericUpDownB>();

			void GetNudB(Control c1) {
				if (c1 is NumericUpDownB nBox) ls.Add(nBox);
				if (c1.Controls.Count != 0) {
					foreach (Control c2 in c1.Controls) GetNudB(c2);
				}
			}

			// Instances are collected first because SetTbNumeric adds TextBoxes to parents'
			// Controls, which would alter a collection during its enumeration.
			GetNudB(cont);

			foreach (var i in ls) i.SetTbNumeric(use);
		}

		public new int DecimalPlaces {
			get => base.DecimalPlaces;
			set { base.DecimalPlaces = value; SetFormat(); }
		}

		public new bool ThousandsSeparator {
			get => base.ThousandsSeparator;
			set { base.ThousandsSeparator = value; SetFormat(); }
		}

		public bool SuppressZero {
			get => SuppressZero_;
			set { SuppressZero_ = value; SetFormat(); }
		}

		/// <summary>
		/// ThousandsSeparator on, DecimalPlaces 2, SuppressZero on gives "#,0.##", so 1234.5 shows
		/// as "1,234.5"; with SuppressZero off it is "#,0.00", giving "1,234.50" in a
		/// comma-and-period culture.
		/// </summary>
		private void SetFormat() {
			Format = "#" + (ThousandsSeparator ? "," : null) + "0";
			if (DecimalPlaces > 0) Format += "." + new string(SuppressZero ? '#' : '0', DecimalPlaces);
			UpdateEditText();
		}

		private string ValueStr() {
			if (!Hexadecimal) {
				return Value.ToString(Format);
			}
			else {
				// The cast drops any fraction; 255 becomes "0xFF".
				return string.Format("0x{0:X}", (long)Value);
			}
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			if (disposing) LsNumericUpDownB.Remove(this);

			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
	}
}
