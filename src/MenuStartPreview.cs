/*
 * Draws a preview of a start menu from bitmap pieces held in resources, over a stretched
 * background. Each piece has a source rectangle covering its whole bitmap and a destination
 * rectangle; most pieces sit at the right edge of their left neighbour. The width setters stretch
 * one middle piece and then call OnResize, which recomputes every position and invalidates. State
 * only chooses which set of pieces OnPaint draws, so it needs no layout. The user picture comes
 * from a bitmap in the temp folder when one exists, otherwise from a resource image.
 */
using System;
using System.ComponentModel;
using System.Security.Principal;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using StartSize.Properties;
using System.IO;

namespace StartSize
{
	public class MenuStartPreview : Control
	{
		/// <summary>
		/// Inset of the user picture inside the A piece, in pixels on both axes.
		/// </summary>
		private const int userImageOffset = 5;
		/// <summary>
		/// The user picture is drawn as a square of this size, whatever its own size.
		/// </summary>
		private const int userImageWidth = 21;

		private IContainer components;

		private int leftWidth;
		private int rightWidth;
		private int recentWidth;
		private int searchWidth;
		private State state;

		private string userImagePath = string.Empty;
		/// <summary>
		/// Replaced in the constructor when a matching bitmap file is found.
		/// </summary>
		private Image userImage = Resources.U;

		/// <summary>
		/// Source rectangle for the background, 2 pixels smaller than the Back bitmap on each axis,
		/// so the bitmap's right and bottom edges are left out when it is stretched.
		/// </summary>
		private Rectangle backRectangle;
		private Rectangle lRectangle;
		private Rectangle lmRectangle;
		private Rectangle mRectangle;
		private Rectangle mrRectangle;
		private Rectangle aRectangle;
		private Rectangle rRectangle;
		private Rectangle barRectangle;
		private Rectangle m1Rectangle;
		private Rectangle m1r1Rectangle;
		private Rectangle r1Rectangle;
		private Rectangle l2r2Rectangle;
		private Rectangle r2Rectangle;
		private Rectangle uRectangle;

		/// <summary>
		/// Destination rectangles. Their X and Y are rewritten by OnResize, and their widths are
		/// set from the pieces or by the width setters.
		/// </summary>
		private Rectangle lDestRectangle;
		private Rectangle lmDestRectangle;
		private Rectangle mDestRectangle;
		private Rectangle mrDestRectangle;
		private Rectangle aDestRectangle;
		private Rectangle rDestRectangle;
		private Rectangle barDestRectangle;
		private Rectangle m1DestRectangle;
		private Rectangle m1r1DestRectangle;
		private Rectangle r1DestRectangle;
		private Rectangle l2r2DestRectangle;
		private Rectangle r2DestRectangle;
		private Rectangle uDestRectangle;

		/// <summary>
		/// Only used until the first OnResize, which recomputes it from the control height.
		/// </summary>
		private int bottomLeftMargin = 20;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Releases the file that Image.FromFile keeps open.
			if (disposing)
				userImage.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#region Properties

		public int LeftWidth
		{
			get
			{
				return leftWidth;
			}

			set
			{
				leftWidth = value;
				// Only the stretched piece changes width. For example, a LeftWidth of 300 gives
				// 300 >> 1 = 150, minus 14 = 136 pixels. OnResize then moves every piece to its
				// right and repaints the control.
				lmDestRectangle.Width = (leftWidth >> 1) - 14;
				this.OnResize(null);
			}
		}

		public int RightWidth
		{
			get
			{
				return rightWidth;
			}

			set
			{
				rightWidth = value;
				// Same rule as LeftWidth, applied to the piece right of M.
				mrDestRectangle.Width = (rightWidth >> 1) - 14;
				this.OnResize(null);
			}
		}

		public int RecentWidth
		{
			get
			{
				return recentWidth;
			}

			set
			{
				recentWidth = value;
				m1r1DestRectangle.Width = (recentWidth >> 1) - 14;
				this.OnResize(null);
			}
		}

		public int SearchWidth
		{
			get
			{
				return searchWidth;
			}

			set
			{
				searchWidth = value;
				// This setter subtracts 22 rather than 14. For example, a SearchWidth of 300 gives
				// 150 - 22 = 128 pixels.
				l2r2DestRectangle.Width = (searchWidth >> 1) - 22;
				this.OnResize(null);
			}
		}

		public State State
		{
			get
			{
				return state;
			}

			set
			{
				// Only the drawn pieces change with the state, not their positions, so a repaint
				// is enough.
				state = value;
				this.Invalidate();
			}
		}

		#endregion Properties

		#region Constructors

		public MenuStartPreview()
		{
			// On fait un test pour savoir si l'utilisateur possède une vignette au format bitmap. Elle est placée dans le répertoire temporaire : %temp%\%username%.bmp
			string username = WindowsIdentity.GetCurrent().Name;
			string[] win32account = username.Split('\\');
			if (win32account.Length == 2)
			{
				// For example, an account name of PC\bob gives the temp folder followed by
				// \bob.bmp.
				userImagePath = Environment.GetEnvironmentVariable("temp") + "\\" + win32account[1] + ".bmp";
				if (File.Exists(userImagePath))
				{
					userImage = Image.FromFile(userImagePath);
				}
			}

			// The control is double-buffered and repainted on every resize, so the stretched
			// pieces are redrawn without flicker.
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			this.backRectangle = new Rectangle(0, 0, Resources.Back.Width - 2, Resources.Back.Height - 2);

			this.lRectangle = GetImageRectangle(Resources.L);
			this.lmRectangle = GetImageRectangle(Resources.LM);
			this.mRectangle = GetImageRectangle(Resources.M);
			this.mrRectangle = GetImageRectangle(Resources.MR);
			this.aRectangle = GetImageRectangle(Resources.A);
			this.rRectangle = GetImageRectangle(Resources.R);
			this.barRectangle = GetImageRectangle(Resources.Bar);
			this.m1Rectangle = GetImageRectangle(Resources.M1);
			this.m1r1Rectangle = GetImageRectangle(Resources.M1R1);
			this.r1Rectangle = GetImageRectangle(Resources.R1);
			// Uses the LM bitmap's size because Search mode draws the LM bitmap into this
			// rectangle.
			this.l2r2Rectangle = GetImageRectangle(Resources.LM);
			this.r2Rectangle = GetImageRectangle(Resources.R2);
			this.uRectangle = GetImageRectangle(userImage);

			// Height is still the default control height here. OnResize moves everything once the
			// real size is known.
			this.lDestRectangle = new Rectangle(new Point(this.bottomLeftMargin, Height - this.bottomLeftMargin - this.barRectangle.Height - this.lRectangle.Height), this.lRectangle.Size);
			this.lmDestRectangle = new Rectangle(LocateNextTo(lDestRectangle), this.lmRectangle.Size);
			this.mDestRectangle = new Rectangle(LocateNextTo(lmDestRectangle), this.mRectangle.Size);
			this.mrDestRectangle = new Rectangle(LocateNextTo(mDestRectangle), this.mrRectangle.Size);
			this.rDestRectangle = new Rectangle(LocateNextTo(mrDestRectangle), this.rRectangle.Size);
			// Placed right of M for now. OnResize centres it over the MR piece.
			this.aDestRectangle = new Rectangle(LocateNextTo(mDestRectangle), this.aRectangle.Size);
			this.barDestRectangle = new Rectangle(new Point(lDestRectangle.Left, lDestRectangle.Bottom), this.barRectangle.Size);
			// M1 starts where M starts, since Recent mode draws M1 in place of M.
			this.m1DestRectangle = new Rectangle(LocateNextTo(lmDestRectangle), this.m1Rectangle.Size);
			this.m1r1DestRectangle = new Rectangle(LocateNextTo(m1DestRectangle), this.m1r1Rectangle.Size);
			this.r1DestRectangle = new Rectangle(LocateNextTo(m1r1DestRectangle), this.r1Rectangle.Size);
			// L2R2 takes LM's place right after L, since Search mode replaces LM onwards.
			this.l2r2DestRectangle = new Rectangle(LocateNextTo(lDestRectangle), this.l2r2Rectangle.Size);
			this.r2DestRectangle = new Rectangle(LocateNextTo(l2r2DestRectangle), this.r2Rectangle.Size);
			this.uDestRectangle = new Rectangle(aDestRectangle.X + MenuStartPreview.userImageOffset, aDestRectangle.Y + MenuStartPreview.userImageOffset, MenuStartPreview.userImageWidth, MenuStartPreview.userImageWidth);

			InitializeComponent();
		}

		#endregion Constructors

		private Rectangle GetImageRectangle(Image img)
		{
			return new Rectangle(0, 0, img.Width, img.Height);
		}

		private Point LocateNextTo(Rectangle rect)
		{
			return new Point(rect.Right, rect.Top);
		}

		#region Event Handlers

		protected override void OnResize(System.EventArgs e)
		{
			// Centres the group vertically, counting the half of A that sticks out above the row.
			// For example, with Height 100, Bar 10, A 40 and L 30: (100 - 10 - 20 - 30) >> 1 = 20.
			// The same value is also used as the left margin.
			this.bottomLeftMargin = (this.Height - this.barRectangle.Height - (this.aRectangle.Height >> 1) - this.lRectangle.Height) >> 1;

			this.lDestRectangle.X = this.bottomLeftMargin;
			this.lmDestRectangle.X = this.lDestRectangle.Right;
			this.mDestRectangle.X = this.lmDestRectangle.Right;
			this.mrDestRectangle.X = this.mDestRectangle.Right;
			this.rDestRectangle.X = this.mrDestRectangle.Right;
			// A is centred over the MR piece and nudged 3 pixels right. For example, an MR width
			// of 136 and an A width of 40 give M's right edge + 48 + 3.
			this.aDestRectangle.X = this.mDestRectangle.Right + ((this.mrDestRectangle.Width - this.aRectangle.Width) >> 1) + 3;
			// The user picture follows A so it stays inside A's frame.
			this.uDestRectangle.X = this.aDestRectangle.X + MenuStartPreview.userImageOffset;
			this.barDestRectangle.X = this.bottomLeftMargin;

			this.m1DestRectangle.X = this.mDestRectangle.X;
			this.m1r1DestRectangle.X = this.m1DestRectangle.Right;
			this.r1DestRectangle.X = this.m1r1DestRectangle.Right;

			this.l2r2DestRectangle.X = this.lmDestRectangle.X;
			this.r2DestRectangle.X = this.l2r2DestRectangle.Right;

			// With the numbers above, 100 - 20 - 10 - 30 = 40, so L's bottom edge is at 70.
			this.lDestRectangle.Y = this.Height - this.bottomLeftMargin - this.barRectangle.Height - this.lRectangle.Height;
			this.lmDestRectangle.Y = this.lDestRectangle.Y;
			this.mDestRectangle.Y = this.lDestRectangle.Y;
			this.mrDestRectangle.Y = this.lDestRectangle.Y;
			// A rises by half its height above the row. With the numbers above, its top is at 40 -
			// 20 = 20.
			this.aDestRectangle.Y = this.lDestRectangle.Y - (this.aRectangle.Height >> 1);
			this.uDestRectangle.Y = this.aDestRectangle.Y + MenuStartPreview.userImageOffset;
			this.rDestRectangle.Y = this.lDestRectangle.Y;
			// One pixel above L's bottom edge, so the bar overlaps L's last row. With the numbers
			// above, it starts at 69.
			this.barDestRectangle.Y = this.Height - this.bottomLeftMargin - this.barRectangle.Height - 1;

			this.m1DestRectangle.Y = this.lmDestRectangle.Y;
			this.m1r1DestRectangle.Y = this.lmDestRectangle.Y;
			this.r1DestRectangle.Y = this.lmDestRectangle.Y;

			this.l2r2DestRectangle.Y = this.lDestRectangle.Y;
			this.r2DestRectangle.Y = this.lDestRectangle.Y;

			// The width setters call this method with null, so Resize handlers receive null event
			// arguments from those calls.
			this.Invalidate();
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Favours speed over quality, since the whole preview is repainted on every resize.
			pe.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
			pe.Graphics.SmoothingMode = SmoothingMode.None;
			pe.Graphics.InterpolationMode = InterpolationMode.Low;

			pe.Graphics.DrawImage(Resources.Back, ClientRectangle, backRectangle, GraphicsUnit.Pixel);
			// Nearest-neighbour scaling makes stretched pieces such as LM repeat their pixels
			// instead of blurring them.
			pe.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;

			switch (this.state)
			{
				case State.Normal:
					pe.Graphics.DrawImage(Resources.L, lDestRectangle, lRectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.LM, lmDestRectangle, lmRectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.M, mDestRectangle, mRectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.MR, mrDestRectangle, mrRectangle, GraphicsUnit.Pixel);
					// The user picture is scaled from its own size down to the 21-pixel square, so
					// it alone gets high-quality interpolation before the mode is set back to Low.
					pe.Graphics.InterpolationMode = InterpolationMode.High;
					pe.Graphics.DrawImage(userImage, uDestRectangle, uRectangle, GraphicsUnit.Pixel);
					pe.Graphics.InterpolationMode = InterpolationMode.Low;
					// A is drawn after the user picture, so it lies on top of it.
					pe.Graphics.DrawImage(Resources.A, aDestRectangle, aRectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.R, rDestRectangle, rRectangle, GraphicsUnit.Pixel);
					break;

				case State.Recent:
					pe.Graphics.DrawImage(Resources.L, lDestRectangle, lRectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.LM, lmDestRectangle, lmRectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.M1, m1DestRectangle, m1Rectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.M1R1, m1r1DestRectangle, m1r1Rectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.R1, r1DestRectangle, r1Rectangle, GraphicsUnit.Pixel);
					break;

				case State.Search:
					pe.Graphics.DrawImage(Resources.L, lDestRectangle, lRectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.LM, l2r2DestRectangle, l2r2Rectangle, GraphicsUnit.Pixel);
					pe.Graphics.DrawImage(Resources.R2, r2DestRectangle, r2Rectangle, GraphicsUnit.Pixel);
					break;
			}

			// Bar and bottom line are drawn in every state, after the pieces, so they lie on top.
			pe.Graphics.DrawImage(Resources.Bar, barDestRectangle, barRectangle, GraphicsUnit.Pixel);
			pe.Graphics.DrawLine(Pens.LightGray, 0, Height - 1, Width, Height - 1);
		}

		#endregion Event Handlers
	}
}
