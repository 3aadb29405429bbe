// Stand-in for the teach pendant that loads TpsView plug-ins: the shortest program that does its part for the Weld Guide view.
using System;
using System.Windows.Forms;
using ABB.Robotics.Tps.Taf;

namespace TpsHost
{
	/// <summary>
	/// Installs and activates the Weld Guide view, shows it until it is closed, then deactivates and uninstalls it.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main() {
			TpsViewWeldGuide.TpsViewWeldGuide view = new TpsViewWeldGuide.TpsViewWeldGuide();
			view.ClientSize = view.Size;   // the pendant gives a view its whole size to draw in
			((ITpsViewSetup)view).Install(null, null);
			((ITpsViewActivation)view).Activate();
			Application.Run(view);
			((ITpsViewActivation)view).Deactivate();
			((ITpsViewSetup)view).Uninstall();
		}
	}
}
