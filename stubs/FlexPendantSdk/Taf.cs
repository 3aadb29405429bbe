// Stand-in for the teach pendant's view framework (TAF) and its resources: the assembly attributes,
// view interfaces and helpers that TpsViewWeldGuide calls, written from those calls alone.
using System;
using System.Drawing;
using System.IO;

namespace ABB.Robotics
{
	/// <summary>
	/// Identifies a pendant assembly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class AssemblyIdAttribute : Attribute
	{
		public AssemblyIdAttribute(string id) {}
	}
}

namespace ABB.Robotics.Tps.Taf
{
	/// <summary>
	/// When a pendant assembly was built.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class AssemblyBuildTimeAttribute : Attribute
	{
		public AssemblyBuildTimeAttribute(string buildTime) {}
	}

	/// <summary>
	/// Where the pendant's view manager lists a view.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class TapAssemblySetupAttribute : Attribute
	{
		public TapAssemblySetupAttribute(int tapId, string path, int sequence, string caption, Type viewType, string application, string culture) {}
	}

	/// <summary>
	/// The icon the pendant shows for a view.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class TapAssemblyIconAttribute : Attribute
	{
		public TapAssemblyIconAttribute(string iconPath) {}
	}

	/// <summary>
	/// A view the pendant installs when it loads it and uninstalls when it closes it.
	/// </summary>
	public interface ITpsViewSetup
	{
		bool Install(object sender, object data);
		void Uninstall();
	}

	/// <summary>
	/// A view the pendant activates when it is shown and deactivates when it is hidden.
	/// </summary>
	public interface ITpsViewActivation
	{
		void Activate();
		void Deactivate();
	}

	/// <summary>
	/// Traces exceptions that a view handled itself.
	/// </summary>
	public static class ExceptionHandler
	{
		public static void TraceHandledSystemExceptions(object sender, string location, Exception exc) {
			Console.Error.WriteLine(sender.GetType().Name + "." + location + ": " + exc.Message);
		}
	}
}

namespace ABB.Robotics.Tps.Resources
{
	/// <summary>
	/// The view manager's place for views.
	/// </summary>
	public static class TpsViewManagerTap20
	{
		public const int TapId = 20;
		public const string Path = "TpsViewManager";
		public const int Sequence = 0;
	}

	/// <summary>
	/// The pictures shipped with the pendant.
	/// </summary>
	public class TpsResourceManager
	{
		/// <summary>
		/// Loads the picture shipped under this name.
		/// </summary>
		public Image GetImage(string name) {
			using (Stream stream = typeof(TpsResourceManager).Assembly.GetManifestResourceStream(name)) {
				using (Image image = Image.FromStream(stream)) {
					return new Bitmap(image);
				}
			}
		}
	}
}
