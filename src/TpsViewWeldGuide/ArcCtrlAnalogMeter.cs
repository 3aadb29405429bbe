using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace ABB.Robotics.Processes.Arc
{
	/// <summary>
	/// Analog meter of the arc add-in: its Image, its Title in TitleFont, MinLevel and MaxLevel at the ends
	/// of a half-circle scale and a needle at Value within that range.
	/// </summary>
	public class ArcCtrlAnalogMeter : Control
	{
		#region Private member fields
		private Image _Image = null;
		private string _Title = "";
		private Font _TitleFont = null;
		private double _MinLevel = 0.0;
		private double _MaxLevel = 100.0;
		private double _Value = 0.0;
		#endregion

		public ArcCtrlAnalogMeter() {
			// ResizeRedraw is needed because OnPaint derives the scale radius and pivot from the
			// current size.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		#region Properties
		public Image Image {
			get { return _Image; }
			set { _Image = value; Invalidate(); }
		}

		public string Title {
			get { return _Title; }
			set { _Title = value; Invalidate(); }
		}

		public Font TitleFont {
			// When no TitleFont has been set, the control's own Font is used.
			get { return _TitleFont ?? Font; }
			set { _TitleFont = value; Invalidate(); }
		}

		public double MinLevel {
			get { return _MinLevel; }
			set { _MinLevel = value; Invalidate(); }
		}

		public double MaxLevel {
			get { return _MaxLevel; }
			set { _MaxLevel = value; Invalidate(); }
		}

		public double Value {
			get { return _Value; }
			set { _Value = value; Invalidate(); }
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			if (_Image != null)
				g.DrawImage(_Image, ClientRectangle);
			// For a 200x200 control the radius is min(100, 120) - 10 = 90 and the pivot is (100,
			// 130). The arc that starts at 180° and sweeps 180° is the upper half circle.
			float radius = Math.Min(Width / 2f, Height * 0.6f) - 10;
			PointF pivot = new PointF(Width / 2f, Height * 0.65f);
			g.DrawArc(Pens.Black, pivot.X - radius, pivot.Y - radius, 2 * radius, 2 * radius, 180, 180);

			using (StringFormat below = new StringFormat()) {
				below.Alignment = StringAlignment.Center;
				g.DrawString(FormatLevel(_MinLevel), Font, Brushes.Black, pivot.X - radius, pivot.Y + 4, below);
				g.DrawString(FormatLevel(_MaxLevel), Font, Brushes.Black, pivot.X + radius, pivot.Y + 4, below);
				g.DrawString(_Title, TitleFont, Brushes.Black, pivot.X, pivot.Y + radius * 0.3f, below);
			}

			// the needle turns from the left end of the scale (MinLevel) to its right end (MaxLevel)
			double range = _MaxLevel - _MinLevel;
			// Value is clamped to [0, 1] of the range. When MaxLevel <= MinLevel, the needle rests
			// at the left end. Example: on a 0..100 scale, Value 25 gives part 0.25 and an angle
			// of 0.75π (135°).
			double part = range > 0 ? Math.Max(0.0, Math.Min(1.0, (_Value - _MinLevel) / range)) : 0.0;
			double angle = Math.PI * (1.0 - part);
			using (Pen needle = new Pen(Color.Red, 3)) {
				// The Y offset is subtracted because screen Y grows downward. The needle reaches
				// 90% of the radius.
				g.DrawLine(needle, pivot, new PointF(pivot.X + (float)(radius * 0.9 * Math.Cos(angle)), pivot.Y - (float)(radius * 0.9 * Math.Sin(angle))));
			}
			g.FillEllipse(Brushes.Black, pivot.X - 5, pivot.Y - 5, 10, 10);
		}

		private static string FormatLevel(double level) {
			return level.ToString(CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
