// Stand-in for the robot controller that the pendant's SDK reaches: "the current controller" is the text file
// named by the environment variable VIRTUAL_CONTROLLER (format in README.md), polled about every 200 ms on a
// background thread; a change of a value raises ValueChanged or Changed off the UI thread, as the real one does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.RapidDomain;

namespace ABB.Robotics.Controllers
{
	/// <summary>
	/// The current controller: its RAPID tasks and data and its I/O signals.
	/// </summary>
	public class Controller : IDisposable
	{
		#region Private member fields
		private readonly string _File;
		private readonly object _Lock = new object();
		private readonly List<Watch> _Watches = new List<Watch>();
		// RAPID type and literal of each symbol path; "TASK name" and "SIGNAL name" keys hold tasks and signals
		private Dictionary<string, string> _Types;
		private Dictionary<string, string> _Values;
		private volatile bool _Disposed = false;
		#endregion

		public Controller() {
			_File = Environment.GetEnvironmentVariable("VIRTUAL_CONTROLLER");
			if (string.IsNullOrEmpty(_File))
				throw new InvalidOperationException("No controller: set VIRTUAL_CONTROLLER to a controller file");
			string content = ReadContent();
			Load(content);
			Rapid = new Rapid(this);
			IOSystem = new IOSystem(this);
			Thread poll = new Thread(() => Poll(content));
			poll.IsBackground = true;
			poll.Start();
		}

		public Rapid Rapid { get; private set; }
		public IOSystem IOSystem { get; private set; }

		/// <summary>
		/// Ends the controller's events.
		/// </summary>
		public void Dispose() {
			_Disposed = true;
			lock (_Lock) {
				_Watches.Clear();
			}
		}

		#region Controller file
		private string ReadContent() {
			// shared with a writer, so that a test or an editor can rewrite the file while it is read
			using (StreamReader reader = new StreamReader(new FileStream(_File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))) {
				return reader.ReadToEnd();
			}
		}

		private void Load(string content) {
			Dictionary<string, string> types = new Dictionary<string, string>();
			Dictionary<string, string> values = new Dictionary<string, string>();
			string[] lines = content.Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				string line = RapidLiteral.StripComment(lines[i]).Trim();
				if (line.Length == 0)
					continue;
				Match item = Regex.Match(line, @"^(\S+)\s+(\S+)\s*(.*)$");
				if (!item.Success)
					throw new FormatException(_File + ":" + (i + 1) + ": expected TASK name, SIGNAL name value or path type value");
				string first = item.Groups[1].Value;
				if (first == "TASK" || first == "SIGNAL") {
					values[first + " " + item.Groups[2].Value] = item.Groups[3].Value;
				}
				else {
					types[first] = item.Groups[2].Value;
					values[first] = item.Groups[3].Value;
				}
			}
			lock (_Lock) {
				_Types = types;
				_Values = values;
			}
		}

		private void Poll(string seen) {
			while (!_Disposed) {
				Thread.Sleep(200);
				string content;
				try {
					content = ReadContent();
				}
				catch (IOException) {
					continue;   // being replaced: read it at the next poll
				}
				if (content == seen)
					continue;
				seen = content;
				List<Watch> changed = new List<Watch>();
				try {
					Load(content);
				}
				catch (FormatException exc) {
					Console.Error.WriteLine(exc.Message);
					continue;
				}
				lock (_Lock) {
					foreach (Watch watch in _Watches) {
						string literal;
						if (_Values.TryGetValue(watch.Key, out literal) && literal != watch.Literal) {
							watch.Literal = literal;
							changed.Add(watch);
						}
					}
				}
				// raised holding no lock: the handlers call back into the controller
				foreach (Watch watch in changed) {
					try {
						watch.Changed();
					}
					catch (Exception exc) {
						Console.Error.WriteLine("VIRTUAL_CONTROLLER " + watch.Key + ": " + exc.Message);
					}
				}
			}
		}
		#endregion

		#region Watches
		internal bool Declares(string key) {
			lock (_Lock) {
				return _Values.ContainsKey(key);
			}
		}

		/// <summary>
		/// Follows the value under key until the watch is disposed; null where the controller does not declare it.
		/// </summary>
		internal Watch Watch(string key, Action changed) {
			lock (_Lock) {
				string literal;
				if (_Disposed || !_Values.TryGetValue(key, out literal))
					return null;
				string type;
				_Types.TryGetValue(key, out type);
				Watch watch = new Watch(this, key, type, literal, changed);
				_Watches.Add(watch);
				return watch;
			}
		}

		internal void Unwatch(Watch watch) {
			lock (_Lock) {
				_Watches.Remove(watch);
			}
		}
		#endregion
	}

	/// <summary>
	/// One value of the controller that a RapidData or a signal follows.
	/// </summary>
	internal sealed class Watch : IDisposable
	{
		internal readonly Controller Controller;
		internal readonly string Key;
		internal readonly string Type;
		internal readonly Action Changed;
		internal volatile string Literal;

		internal Watch(Controller controller, string key, string type, string literal, Action changed) {
			Controller = controller;
			Key = key;
			Type = type;
			Literal = literal;
			Changed = changed;
		}

		public void Dispose() {
			Controller.Unwatch(this);
		}
	}
}

namespace ABB.Robotics.Controllers.RapidDomain
{
	public delegate void DataValueChangedEventHandler(object sender, DataValueChangedEventArgs e);

	public class DataValueChangedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// The RAPID domain of the controller.
	/// </summary>
	public class Rapid
	{
		private readonly Controller _Controller;

		internal Rapid(Controller controller) {
			_Controller = controller;
		}

		/// <summary>
		/// The task of this name, or null where the controller has none.
		/// </summary>
		public Task GetTask(string name) {
			return _Controller.Declares("TASK " + name) ? new Task() : null;
		}

		public RapidData GetRapidData(string task, string module, string name) {
			return GetRapidData(new string[] { task, module, name });
		}

		/// <summary>
		/// The data symbol at this path, or null where the controller does not declare it.
		/// </summary>
		public RapidData GetRapidData(string[] path) {
			RapidData data = new RapidData(_Controller, string.Join("/", path));
			return data.Declared ? data : null;
		}

		public RapidDataType GetRapidDataType(string name) {
			return new RapidDataType();
		}
	}

	/// <summary>
	/// A RAPID task.
	/// </summary>
	public class Task : IDisposable
	{
		internal Task() {}

		public void Dispose() {}
	}

	/// <summary>
	/// A RAPID data symbol of the controller, followed until it is disposed.
	/// </summary>
	public class RapidData : IDisposable
	{
		private readonly Watch _Watch;

		internal RapidData(Controller controller, string key) {
			_Watch = controller.Watch(key, OnValueChanged);
		}

		internal bool Declared {
			get { return _Watch != null; }
		}

		public event DataValueChangedEventHandler ValueChanged;

		/// <summary>
		/// A Num for num, a Pos for pos, else the literal.
		/// </summary>
		public object Value {
			get {
				string literal = _Watch.Literal;
				switch (_Watch.Type) {
				case "num": return new Num(double.Parse(literal, CultureInfo.InvariantCulture));
				case "pos":
					string[] xyz = RapidLiteral.Components(literal);
					return new Pos(ParseFloat(xyz[0]), ParseFloat(xyz[1]), ParseFloat(xyz[2]));
				default: return literal;
				}
			}
		}

		/// <summary>
		/// Item index of an array, counted from 1 as in RAPID.
		/// </summary>
		public object ReadItem(int index) {
			return RapidLiteral.Components(_Watch.Literal)[index - 1];
		}

		public void Dispose() {
			_Watch.Dispose();
		}

		private void OnValueChanged() {
			DataValueChangedEventHandler handler = ValueChanged;
			if (handler != null)
				handler(this, new DataValueChangedEventArgs());
		}

		private static float ParseFloat(string literal) {
			return float.Parse(literal, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A RAPID num.
	/// </summary>
	public struct Num
	{
		private readonly double _Value;

		public Num(double value) {
			_Value = value;
		}

		public static explicit operator double(Num num) {
			return num._Value;
		}

		public override string ToString() {
			return _Value.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A RAPID pos.
	/// </summary>
	public struct Pos
	{
		public float X;
		public float Y;
		public float Z;

		public Pos(float x, float y, float z) {
			X = x;
			Y = y;
			Z = z;
		}
	}

	/// <summary>
	/// A RAPID record type.
	/// </summary>
	public class RapidDataType
	{
		internal RapidDataType() {}
	}

	/// <summary>
	/// A value of a RAPID record type, split into its components.
	/// </summary>
	public class UserDefined : IDisposable
	{
		public UserDefined(RapidDataType type) {
			Components = new string[0];
		}

		/// <summary>
		/// The literals of the record's top-level components, counted from 0.
		/// </summary>
		public string[] Components { get; private set; }

		public void FillFromString(string literal) {
			Components = RapidLiteral.Components(literal);
		}

		public void Dispose() {}
	}

	/// <summary>
	/// Reads RAPID literals.
	/// </summary>
	internal static class RapidLiteral
	{
		/// <summary>
		/// The top-level components of a record or array literal: nested records and quoted strings stay whole.
		/// </summary>
		internal static string[] Components(string literal) {
			literal = literal.Trim();
			if (literal.Length < 2 || literal[0] != '[' || literal[literal.Length - 1] != ']')
				throw new FormatException("Not a RAPID record or array: " + literal);
			List<string> components = new List<string>();
			int depth = 0;
			int start = 1;
			bool quoted = false;
			for (int i = 1; i < literal.Length - 1; i++) {
				char c = literal[i];
				if (c == '"')
					quoted = !quoted;
				else if (!quoted && c == '[')
					depth++;
				else if (!quoted && c == ']')
					depth--;
				else if (!quoted && depth == 0 && c == ',') {
					components.Add(literal.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
			components.Add(literal.Substring(start, literal.Length - 1 - start).Trim());
			return components.ToArray();
		}

		/// <summary>
		/// The line up to a # outside a quoted string.
		/// </summary>
		internal static string StripComment(string line) {
			bool quoted = false;
			for (int i = 0; i < line.Length; i++) {
				if (line[i] == '"')
					quoted = !quoted;
				else if (line[i] == '#' && !quoted)
					return line.Substring(0, i);
			}
			return line;
		}
	}
}

namespace ABB.Robotics.Controllers.IOSystemDomain
{
	public delegate void SignalChangedEventHandler(object sender, SignalChangedEventArgs e);

	public class SignalChangedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// The I/O system of the controller.
	/// </summary>
	public class IOSystem
	{
		private readonly Controller _Controller;

		internal IOSystem(Controller controller) {
			_Controller = controller;
		}

		/// <summary>
		/// The signal of this name, or null where the controller has none.
		/// </summary>
		public DigitalSignal GetSignal(string name) {
			DigitalSignal signal = new DigitalSignal(_Controller, "SIGNAL " + name);
			return signal.Declared ? signal : null;
		}
	}

	/// <summary>
	/// A digital signal of the controller, followed until it is disposed.
	/// </summary>
	public class DigitalSignal : IDisposable
	{
		private readonly Watch _Watch;

		internal DigitalSignal(Controller controller, string key) {
			_Watch = controller.Watch(key, OnChanged);
		}

		internal bool Declared {
			get { return _Watch != null; }
		}

		public event SignalChangedEventHandler Changed;

		public int Value {
			get { return int.Parse(_Watch.Literal, CultureInfo.InvariantCulture); }
		}

		public void Dispose() {
			_Watch.Dispose();
		}

		private void OnChanged() {
			SignalChangedEventHandler handler = Changed;
			if (handler != null)
				handler(this, new SignalChangedEventArgs());
		}
	}
}
