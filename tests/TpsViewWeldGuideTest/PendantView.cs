using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The views share the process's VIRTUAL_CONTROLLER and Console.Error.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TpsViewWeldGuideTest
{
	/// <summary>
	/// The Weld Guide view opened as the pendant opens it, on a controller file that the test rewrites.
	/// </summary>
	internal sealed class PendantView : IDisposable
	{
		#region Private member fields
		private readonly string _File = Path.GetTempFileName();
		private string _Content;
		#endregion

		public PendantView(string content) {
			Write(content);
			Environment.SetEnvironmentVariable("VIRTUAL_CONTROLLER", _File);
			View = new TpsViewWeldGuide.TpsViewWeldGuide();
			IntPtr handle = View.Handle;   // the view invokes its updates on its handle
		}

		/// <summary>
		/// The controller file shipped in stubs/.
		/// </summary>
		public static string Shipped {
			get { return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "controller.txt")); }
		}

		public TpsViewWeldGuide.TpsViewWeldGuide View { get; private set; }

		public T Field<T>(string name) {
			return (T)typeof(TpsViewWeldGuide.TpsViewWeldGuide).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(View);
		}

		public Control Control(string name) {
			return Field<Control>(name);
		}

		/// <summary>
		/// Gives new values, in one write, to items named by their RAPID path or as "SIGNAL name".
		/// </summary>
		public void Change(params string[] namesAndValues) {
			string content = _Content;
			for (int i = 0; i < namesAndValues.Length; i += 2) {
				string kept = Regex.Escape(namesAndValues[i]) + (namesAndValues[i].StartsWith("SIGNAL ") ? "" : @"\s+\S+");
				Regex item = new Regex("^(" + kept + @")\s.*$", RegexOptions.Multiline);
				Assert.Matches(item, content);
				content = item.Replace(content, "$1 " + namesAndValues[i + 1]);
			}
			Write(content);
		}

		/// <summary>
		/// Runs the view's messages until read gives expected, at most 5 s, and asserts that it does.
		/// </summary>
		public void Expect<T>(T expected, Func<T> read) {
			Stopwatch waited = Stopwatch.StartNew();
			while (!Equals(expected, read()) && waited.ElapsedMilliseconds < 5000)
				Pump(10);
			Assert.Equal(expected, read());
		}

		public void Pump(int milliseconds) {
			Stopwatch waited = Stopwatch.StartNew();
			do {
				Application.DoEvents();
				Thread.Sleep(5);
			} while (waited.ElapsedMilliseconds < milliseconds);
		}

		/// <summary>
		/// What the action writes to standard error, where GTPUMessageBox and the controller report.
		/// </summary>
		public static string StandardError(Action action) {
			TextWriter standardError = Console.Error;
			StringWriter reported = new StringWriter();
			Console.SetError(reported);
			try {
				action();
			}
			finally {
				Console.SetError(standardError);
			}
			return reported.ToString();
		}

		public void Dispose() {
			View.Dispose();
			File.Delete(_File);
		}

		private void Write(string content) {
			// replaced whole, so that the controller never reads half a file
			_Content = content;
			File.WriteAllText(_File + ".new", content);
			File.Delete(_File);
			File.Move(_File + ".new", _File);
		}
	}
}
