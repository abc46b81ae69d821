/*
 * A custom-painted control. Setting ShadowColor triggers a repaint, and OnPaint redraws the whole
 * client area each time: first the gradient, then the text over it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace StartSize
{
	/// <summary>
	/// A band with a vertical gradient, ShadowColor at the top fading to BackColor, with "Dalbedex"
	/// centred in BackColor.
	/// </summary>
	public class DalbedexInShadow : Control
	{
		private Color shadowColor;

		private IContainer components;

		public Color ShadowColor
		{
			get
			{
				return this.shadowColor;
			}

			set
			{
				this.shadowColor = value;
				this.Invalidate();
			}
		}

		public DalbedexInShadow()
		{
			InitializeComponent();
			this.Location = new Point(0, 0);
			this.Font = new Font("Arial", 9.0f, FontStyle.Bold);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// An angle of 90 degrees makes the gradient run downward, from ShadowColor at the top
			// edge to BackColor at the bottom edge.
			using (Brush background = new LinearGradientBrush(ClientRectangle, this.ShadowColor, this.BackColor, 90))
				pe.Graphics.FillRectangle(background, this.ClientRectangle);
			// The x position is the free width halved by a right shift. For example, a Width of
			// 200 and a text width of 60 give 70. Text wider than the control gives a negative x.
			using (Brush dalbedexBrush = new SolidBrush(this.BackColor))
				pe.Graphics.DrawString("Dalbedex", this.Font, dalbedexBrush, (int)(this.Width - pe.Graphics.MeasureString("Dalbedex", this.Font).Width) >> 1, 0);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
