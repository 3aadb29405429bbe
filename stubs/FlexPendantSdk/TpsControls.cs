// Stand-in for the teach pendant's Windows Forms controls: plain Windows Forms controls with the members
// that TpsViewWeldGuide calls, written from those calls alone.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ABB.Robotics.Tps.Windows.Forms
{
	public enum HorAlign { Left }
	public enum VerAlign { Top }
	public enum LineStyle { Regular }

	/// <summary>
	/// A view the pendant shows; its Text is the view's title.
	/// </summary>
	public class TpsForm : Form
	{
	}

	/// <summary>
	/// A label whose Title is the text it shows.
	/// </summary>
	public class TpsLabel : Label
	{
		public string Title {
			get { return Text; }
			set { Text = value; }
		}

		public ContentAlignment TextAlignment {
			get { return TextAlign; }
			set { TextAlign = value; }
		}
	}

	/// <summary>
	/// A group box whose Title is the text it shows.
	/// </summary>
	public class GroupBox : System.Windows.Forms.GroupBox
	{
		public string Title {
			get { return Text; }
			set { Text = value; }
		}

		public HorAlign HorizontalAlign { get; set; }
		public VerAlign VerticalAlign { get; set; }
		public LineStyle LineStyle { get; set; }
	}

	/// <summary>
	/// A list to pick one item from.
	/// </summary>
	public class ComboBox : System.Windows.Forms.ComboBox
	{
		public ComboBox() {
			DropDownStyle = ComboBoxStyle.DropDownList;
		}
	}

	/// <summary>
	/// A lamp beside its Text: lit while Value is not 0.
	/// </summary>
	public class Led : Control
	{
		#region Private member fields
		private int _Value = 0;
		#endregion

		public Led() {
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public int Value {
			get { return _Value; }
			set { _Value = value; Invalidate(); }
		}

		public Image OnImage { get; set; }
		public Image OffImage { get; set; }
		public Image IndeterminateImage { get; set; }

		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			int diameter = Height - 6;
			e.Graphics.FillEllipse(_Value != 0 ? Brushes.LimeGreen : Brushes.DimGray, 2, 3, diameter, diameter);
			e.Graphics.DrawEllipse(Pens.Black, 2, 3, diameter, diameter);
			TextRenderer.DrawText(e.Graphics, Text, Font, new Point(diameter + 8, (Height - Font.Height) / 2), ForeColor);
		}
	}

	/// <summary>
	/// The pendant's fonts.
	/// </summary>
	public static class TpsFont
	{
		public static readonly Font Font11b = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold, GraphicsUnit.Pixel);
		public static readonly Font Font12b = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
	}

	/// <summary>
	/// The pendant's message box, which is not here: its text goes to standard error.
	/// </summary>
	public static class GTPUMessageBox
	{
		public static void Show(Control owner, EventHandler closed, string text) {
			Console.Error.WriteLine(text);
		}
	}
}
