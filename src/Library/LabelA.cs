/*
 * Label whose text lives in its own field; a changed value forces an immediate repaint, then
 * raises TextChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Library {
	public class LabelA : Label {
		private string text;
		public override string Text {
			get => text;
			set {
				// Null is stored as an empty string, and an unchanged value does nothing.
				if (value == null) value = "";
				if (text != value) {
					text = value;

					Refresh();

					OnTextChanged(EventArgs.Empty);
				}
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private System.ComponentModel.IContainer components;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
	}
}
