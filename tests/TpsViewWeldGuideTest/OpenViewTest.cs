/*
 * Opens the Weld Guide view on two controller files and checks its task selector, title and
 * meters. With the shipped file, both tasks are listed and the first is selected. With a file that
 * declares the same tasks but nothing more, no task is listed and the selector is disabled.
 */
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Processes.Arc;
using Xunit;

namespace TpsViewWeldGuideTest
{
	public class OpenViewTest
	{
		[Fact]
		public void OpensOnTheTasksWithWeldGuideCode() {
			using (PendantView pendant = new PendantView(PendantView.Shipped)) {
				ComboBox tasks = pendant.Field<ComboBox>("m_SelTask");
				Assert.Equal(new object[] { "T_ROB1", "T_ROB2" }, tasks.Items.Cast<object>());
				Assert.Equal("T_ROB1", tasks.Text);
				Assert.True(tasks.Enabled);
				Assert.Equal("WeldGuide/AWC NOT connected", pendant.View.Text);
				ArcCtrlAnalogMeter voltage = pendant.Field<ArcCtrlAnalogMeter>("_voltageAnalogMeter");
				ArcCtrlAnalogMeter current = pendant.Field<ArcCtrlAnalogMeter>("_currentAnalogMeter");
				// Each array is MinLevel, MaxLevel, Value. Voltage spans 0 to 50 and reads 0 on
				// opening.
				Assert.Equal(new[] { 0.0, 50.0, 0.0 }, new[] { voltage.MinLevel, voltage.MaxLevel, voltage.Value });
				Assert.Equal(new[] { 0.0, 400.0, 0.0 }, new[] { current.MinLevel, current.MaxLevel, current.Value });
			}
			// Declaring the tasks alone doesn't make the view treat them as having WeldGuide code.
			using (PendantView pendant = new PendantView("TASK T_ROB1\nTASK T_ROB2\nSIGNAL soAwRunning 0\n")) {
				ComboBox tasks = pendant.Field<ComboBox>("m_SelTask");
				Assert.Empty(tasks.Items);
				Assert.False(tasks.Enabled);
				Assert.Equal("No task with WeldGuide code found", pendant.View.Text);
			}
		}
	}
}
