/*
 * Teach-pendant view that watches the seam-tracking sensor variables of one robot task on the
 * connected controller and shows them live in labels, LEDs and two analog meters. The constructor
 * builds the controls and opens the controller. It lists T_ROB1 and T_ROB2 only when their
 * equipment task answers the device-id probe, then sets the meter ranges and subscribes to RAPID
 * variables and one output signal. Each controller event is passed to the UI thread with Invoke,
 * and the paired handler rereads the stored RapidData field. Picking another task rewrites the
 * shared task fields and rebuilds every subscription; Dispose and each reconnect release them
 * through DisconnectRapidData.
 */
using System;
using System.ComponentModel;
using ABB.Robotics;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Globalization;

using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.RapidDomain;

using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Tps.Windows.Forms;

using ABB.Robotics.Processes.Arc;

#region BaseViews Assembly Attributes

// Setup attributes for the TPU
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TpsViewWeldGuideTest", AllInternalsVisible = true)]
[assembly: System.Reflection.AssemblyVersion("6.4.1027.0")]
[assembly: System.Reflection.AssemblyCompany("ABB Robotics")]
[assembly: System.Reflection.AssemblyConfiguration("Argon")]
[assembly: ABB.Robotics.Tps.Taf.AssemblyBuildTime("2010-04-27T04:51:40")]
[assembly: ABB.Robotics.AssemblyId("10046414-C0BD-4E4F-92C2-F545EFC19ABF")]
[assembly: ABB.Robotics.Tps.Taf.TapAssemblySetup(ABB.Robotics.Tps.Resources.TpsViewManagerTap20.TapId, ABB.Robotics.Tps.Resources.TpsViewManagerTap20.Path, ABB.Robotics.Tps.Resources.TpsViewManagerTap20.Sequence, "Weld Guide", typeof(TpsViewWeldGuide.TpsViewWeldGuide), "Arc", "en-US")]
[assembly: ABB.Robotics.Tps.Taf.TapAssemblyIcon("TpsViewWeldGuide/Resources/WeldGuide.ico")]
#endregion

namespace TpsViewWeldGuide
{
	/// <summary>
  /// Summary description for TpsViewWeldGuide.
	/// </summary>
	public class TpsViewWeldGuide : TpsForm, ITpsViewSetup, ITpsViewActivation
	{
		#region Private member fields
		// the connected controller
		private Controller _Controller = null;
		// gui components for welder power source
		private ArcCtrlAnalogMeter _voltageAnalogMeter;
		private ArcCtrlAnalogMeter _currentAnalogMeter;
		// designer controls
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_SeamName;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbSeamName;
		private ABB.Robotics.Tps.Windows.Forms.GroupBox m_grVoltageAnalogMeter;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_Voltage;
		private ABB.Robotics.Tps.Windows.Forms.GroupBox m_grCurrentAnalogMeter;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_Current;
		private ABB.Robotics.Tps.Windows.Forms.GroupBox m_grCorrections;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_CorrLeft;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_CorrDown;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_CorrUp;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_CorrRight;
		private ABB.Robotics.Tps.Windows.Forms.Led m_ProcessOn;
		private ABB.Robotics.Tps.Windows.Forms.GroupBox m_grWeldGuideStatus;
		private ABB.Robotics.Tps.Windows.Forms.Led m_WgActive;
		private ABB.Robotics.Tps.Windows.Forms.Led m_WgReady;
		private ABB.Robotics.Tps.Windows.Forms.Led m_WgCurrentSensorOk;
		private ABB.Robotics.Tps.Windows.Forms.Led m_WgArcOn;
		private ABB.Robotics.Tps.Windows.Forms.Led m_WgFault;
		private ABB.Robotics.Tps.Windows.Forms.GroupBox m_grTrackData;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbTargetCurrent;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbGainZ;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbGainY;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbTracktype;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_TrackType;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_TargetCurrent;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_Gain_Z;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_Gain_Y;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_WeldLength;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbWeldLength;
		private ABB.Robotics.Tps.Windows.Forms.ComboBox m_SelTask;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_WeldSpeed;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_WeaveWidth;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_TotalCorrY;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_TotalCorrZ;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbWeldSpeed;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbWeaveWidth;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbTotalCorrY;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbTotalCorrZ;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_WeaveFreq;
		private ABB.Robotics.Tps.Windows.Forms.TpsLabel m_lbWeaveFreq;
		// maximum incremental correction before it is shown in red
		private double _MaxIncCorr = 0.5;
		// Equipment task of the selected robot task
		private string _SelEquipTaskName = "tAwSys_1";
		/// <summary>
		/// Suffix appended to the soAwRunning signal name: empty for T_ROB1, so the signal is
		/// soAwRunning, and "2" for T_ROB2, so the signal is soAwRunning2.
		/// </summary>
		private string _SelTaskIoIndex = "";
		// Index in signal arrays, 1-4
		private int _SelTaskArrayIndex = 1;
		/// <summary>
		/// Stays false until ConnectToController has finished. This keeps the SelectedIndexChanged
		/// event, raised while InitTaskList selects the first entry, from starting a second
		/// connect; Dispose clears it again.
		/// </summary>
		private bool _FormInitialized = false;
		/// <summary>
		/// Set when the Ready bit of nWgInputs is first seen, so the title is rebuilt from the
		/// device id only once per rising edge. It is cleared on a task change and whenever Ready
		/// drops.
		/// </summary>
		private bool _SensorConnected = false;
		/// <summary>
		/// Weave width and weld speed limits, filled from the current track data. The wide ±1000
		/// defaults mean nothing is highlighted until that data has been read once.
		/// </summary>
		private double _MaxWeaveWidth = 1000.0;
		private double _MinWeaveWidth = -1000.0;
		private double _MaxWeldSpeed = 1000.0;
		private double _MinWeldSpeed = -1000.0;
		/// <summary>
		/// True while the RapidData fields and parse templates are held. Handlers check it so they
		/// do not parse into released templates, and DisconnectRapidData releases only when it is
		/// set.
		/// </summary>
		private bool _RapidDataConnected = false;
		private RapidData nWgInputs;
		private RapidData nWgCurrent;
		private RapidData nWgVoltage;
		private RapidData nWgWeldLength;
		private RapidData psWgLatestCorr;
		private RapidData psWgTotalCorr;
		private RapidData IntCdata;
		private RapidData IntWeave;
		private RapidData nWgTrackMode;
		/// <summary>
		/// Parse templates built from the controller data types arctrackdata, capdata, capspeeddata
		/// and capweavedata. FillFromString reuses them on every update, so they must exist before
		/// the track and weave handlers run.
		/// </summary>
		private UserDefined _TrackData;
		private UserDefined _ActiveIntCdata;
		private UserDefined _ActiveCapSpeedData;
		private UserDefined _ActiveCapWeaveData;
		/// <summary>
		/// Last track mode read from nWgTrackMode; the speed and width limits are highlighted only
		/// while it is 1.
		/// </summary>
		private int _CurrentTrackMode = 0;
		private RapidData WgCurrentTrackData;
		private RapidData nWgMainCurrent;
		/// <summary>
		/// Output signal that locks the task selector and resets the meters. It is null when no
		/// digital signal with the derived name exists.
		/// </summary>
		private DigitalSignal soAwRunning;
		private RapidData stWgSeamName;
		#endregion
		/// <summary>
		/// Order matters: InitializeCustomComponent adds the meters into group boxes created by
		/// InitializeComponent, and ConnectToController needs both the task combo box and the
		/// meters.
		/// </summary>
		public TpsViewWeldGuide()
		{
			InitializeComponent();
			InitializeCustomComponent();
			ConnectToController();
		}

		#region Dispose
		/// <summary>
		/// This method disposes the TPS-interconnection.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Subscriptions are released only on explicit disposal with a live controller.
			// _FormInitialized is cleared first so that no selection change can reconnect during
			// teardown.
			if (!IsDisposed)
			{
				try
				{
					if(disposing)
					{
						if(_Controller != null)
						{
							_FormInitialized = false;
							DisconnectRapidData();
							if(_Controller != null)
							{
								_Controller.Dispose();
								_Controller = null;
							}
						}
					}
				}
				catch (SystemException exc)
				{
					// A system exception while releasing is only traced, and base.Dispose still
					// runs from the finally block.
					ExceptionHandler.TraceHandledSystemExceptions(this, "Dispose", exc);
				}
				finally
				{
					base.Dispose(disposing);
				}			
			}
		}
		#endregion

		#region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SeamName = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbSeamName = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_SelTask = new ABB.Robotics.Tps.Windows.Forms.ComboBox();
            this.m_grVoltageAnalogMeter = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.m_Voltage = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_grCurrentAnalogMeter = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.m_Current = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_grCorrections = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.m_CorrDown = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_CorrUp = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_CorrRight = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_CorrLeft = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_ProcessOn = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.m_grWeldGuideStatus = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.m_WgCurrentSensorOk = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.m_WgArcOn = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.m_WgFault = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.m_WgActive = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.m_WgReady = new ABB.Robotics.Tps.Windows.Forms.Led();
            this.m_grTrackData = new ABB.Robotics.Tps.Windows.Forms.GroupBox();
            this.m_TargetCurrent = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_Gain_Z = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_Gain_Y = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_TrackType = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbTargetCurrent = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbGainZ = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbGainY = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbTracktype = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_WeldLength = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbWeldLength = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_WeldSpeed = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_WeaveWidth = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_TotalCorrY = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_TotalCorrZ = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbWeldSpeed = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbWeaveWidth = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbTotalCorrY = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbTotalCorrZ = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_WeaveFreq = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_lbWeaveFreq = new ABB.Robotics.Tps.Windows.Forms.TpsLabel();
            this.m_grVoltageAnalogMeter.SuspendLayout();
            this.m_grCurrentAnalogMeter.SuspendLayout();
            this.m_grCorrections.SuspendLayout();
            this.m_grWeldGuideStatus.SuspendLayout();
            this.m_grTrackData.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SeamName
            // 
            this.m_SeamName.BackColor = System.Drawing.Color.Gainsboro;
            this.m_SeamName.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_SeamName.Location = new System.Drawing.Point(120, 31);
            this.m_SeamName.Size = new System.Drawing.Size(391, 23);
            this.m_SeamName.TabIndex = 2;
            this.m_SeamName.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_SeamName.Title = "\"\"";
            // 
            // m_lbSeamName
            // 
            this.m_lbSeamName.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_lbSeamName.Location = new System.Drawing.Point(3, 31);
            this.m_lbSeamName.Size = new System.Drawing.Size(111, 23);
            this.m_lbSeamName.TabIndex = 3;
            this.m_lbSeamName.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbSeamName.Title = "SeamName";
            // 
            // m_SelTask
            // 
            this.m_SelTask.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_SelTask.Location = new System.Drawing.Point(517, 31);
            this.m_SelTask.Size = new System.Drawing.Size(120, 26);
            this.m_SelTask.TabIndex = 4;
            this.m_SelTask.Text = "";
            this.m_SelTask.SelectedIndexChanged += new System.EventHandler(this.m_SelTask_SelectedIndexChanged);
            // 
            // m_grVoltageAnalogMeter
            // 
            this.m_grVoltageAnalogMeter.Controls.Add(this.m_Voltage);
            this.m_grVoltageAnalogMeter.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.m_grVoltageAnalogMeter.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Regular;
            this.m_grVoltageAnalogMeter.Location = new System.Drawing.Point(211, 60);
            this.m_grVoltageAnalogMeter.Name = "m_grVoltageAnalogMeter";
            this.m_grVoltageAnalogMeter.Size = new System.Drawing.Size(210, 235);
            this.m_grVoltageAnalogMeter.Title = "";
            this.m_grVoltageAnalogMeter.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
            // 
            // m_Voltage
            // 
            this.m_Voltage.BackColor = System.Drawing.Color.Gainsboro;
            this.m_Voltage.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_Voltage.Location = new System.Drawing.Point(55, 208);
            this.m_Voltage.Size = new System.Drawing.Size(100, 23);
            this.m_Voltage.TabIndex = 0;
            this.m_Voltage.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_Voltage.Title = "0.0";
            // 
            // m_grCurrentAnalogMeter
            // 
            this.m_grCurrentAnalogMeter.Controls.Add(this.m_Current);
            this.m_grCurrentAnalogMeter.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.m_grCurrentAnalogMeter.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Regular;
            this.m_grCurrentAnalogMeter.Location = new System.Drawing.Point(427, 60);
            this.m_grCurrentAnalogMeter.Name = "m_grCurrentAnalogMeter";
            this.m_grCurrentAnalogMeter.Size = new System.Drawing.Size(210, 235);
            this.m_grCurrentAnalogMeter.Title = "";
            this.m_grCurrentAnalogMeter.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
            // 
            // m_Current
            // 
            this.m_Current.BackColor = System.Drawing.Color.Gainsboro;
            this.m_Current.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_Current.Location = new System.Drawing.Point(55, 208);
            this.m_Current.Size = new System.Drawing.Size(100, 23);
            this.m_Current.TabIndex = 0;
            this.m_Current.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_Current.Title = "0";
            // 
            // m_grCorrections
            // 
            this.m_grCorrections.Controls.Add(this.m_CorrDown);
            this.m_grCorrections.Controls.Add(this.m_CorrUp);
            this.m_grCorrections.Controls.Add(this.m_CorrRight);
            this.m_grCorrections.Controls.Add(this.m_CorrLeft);
            this.m_grCorrections.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.m_grCorrections.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Regular;
            this.m_grCorrections.Location = new System.Drawing.Point(211, 295);
            this.m_grCorrections.Name = "m_grCorrections";
            this.m_grCorrections.Size = new System.Drawing.Size(118, 92);
            this.m_grCorrections.Title = "Corrections";
            this.m_grCorrections.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
            // 
            // m_CorrDown
            // 
            this.m_CorrDown.BackColor = System.Drawing.Color.Gainsboro;
            this.m_CorrDown.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_CorrDown.Location = new System.Drawing.Point(33, 65);
            this.m_CorrDown.Size = new System.Drawing.Size(55, 23);
            this.m_CorrDown.TabIndex = 3;
            this.m_CorrDown.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_CorrDown.Title = "0.00";
            // 
            // m_CorrUp
            // 
            this.m_CorrUp.BackColor = System.Drawing.Color.Gainsboro;
            this.m_CorrUp.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_CorrUp.Location = new System.Drawing.Point(33, 15);
            this.m_CorrUp.Size = new System.Drawing.Size(55, 25);
            this.m_CorrUp.TabIndex = 2;
            this.m_CorrUp.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_CorrUp.Title = "0.00";
            // 
            // m_CorrRight
            // 
            this.m_CorrRight.BackColor = System.Drawing.Color.Gainsboro;
            this.m_CorrRight.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_CorrRight.Location = new System.Drawing.Point(60, 41);
            this.m_CorrRight.Size = new System.Drawing.Size(55, 23);
            this.m_CorrRight.TabIndex = 1;
            this.m_CorrRight.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_CorrRight.Title = "0.00";
            // 
            // m_CorrLeft
            // 
            this.m_CorrLeft.BackColor = System.Drawing.Color.Gainsboro;
            this.m_CorrLeft.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_CorrLeft.Location = new System.Drawing.Point(3, 41);
            this.m_CorrLeft.Size = new System.Drawing.Size(55, 23);
            this.m_CorrLeft.TabIndex = 0;
            this.m_CorrLeft.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_CorrLeft.Title = "0.00";
            // 
            // m_ProcessOn
            // 
            this.m_ProcessOn.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_ProcessOn.IndeterminateImage = null;
            this.m_ProcessOn.Location = new System.Drawing.Point(6, 60);
            this.m_ProcessOn.OffImage = null;
            this.m_ProcessOn.OnImage = null;
            this.m_ProcessOn.Size = new System.Drawing.Size(130, 23);
            this.m_ProcessOn.TabIndex = 8;
            this.m_ProcessOn.Text = "Process On";
            // 
            // m_grWeldGuideStatus
            // 
            this.m_grWeldGuideStatus.Controls.Add(this.m_WgCurrentSensorOk);
            this.m_grWeldGuideStatus.Controls.Add(this.m_WgArcOn);
            this.m_grWeldGuideStatus.Controls.Add(this.m_WgFault);
            this.m_grWeldGuideStatus.Controls.Add(this.m_WgActive);
            this.m_grWeldGuideStatus.Controls.Add(this.m_WgReady);
            this.m_grWeldGuideStatus.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.m_grWeldGuideStatus.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Regular;
            this.m_grWeldGuideStatus.Location = new System.Drawing.Point(3, 89);
            this.m_grWeldGuideStatus.Name = "m_grWeldGuideStatus";
            this.m_grWeldGuideStatus.Size = new System.Drawing.Size(202, 162);
            this.m_grWeldGuideStatus.Title = "WeldGuide Status";
            this.m_grWeldGuideStatus.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
            // 
            // m_WgCurrentSensorOk
            // 
            this.m_WgCurrentSensorOk.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WgCurrentSensorOk.IndeterminateImage = null;
            this.m_WgCurrentSensorOk.Location = new System.Drawing.Point(3, 133);
            this.m_WgCurrentSensorOk.OffImage = null;
            this.m_WgCurrentSensorOk.OnImage = null;
            this.m_WgCurrentSensorOk.Size = new System.Drawing.Size(190, 23);
            this.m_WgCurrentSensorOk.TabIndex = 4;
            this.m_WgCurrentSensorOk.Text = "Sensor OK";
            // 
            // m_WgArcOn
            // 
            this.m_WgArcOn.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WgArcOn.IndeterminateImage = null;
            this.m_WgArcOn.Location = new System.Drawing.Point(3, 104);
            this.m_WgArcOn.OffImage = null;
            this.m_WgArcOn.OnImage = null;
            this.m_WgArcOn.Size = new System.Drawing.Size(190, 23);
            this.m_WgArcOn.TabIndex = 3;
            this.m_WgArcOn.Text = "Arc On";
            // 
            // m_WgFault
            // 
            this.m_WgFault.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WgFault.IndeterminateImage = null;
            this.m_WgFault.Location = new System.Drawing.Point(3, 75);
            this.m_WgFault.OffImage = null;
            this.m_WgFault.OnImage = null;
            this.m_WgFault.Size = new System.Drawing.Size(190, 23);
            this.m_WgFault.TabIndex = 2;
            this.m_WgFault.Text = "Fault";
            // 
            // m_WgActive
            // 
            this.m_WgActive.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WgActive.IndeterminateImage = null;
            this.m_WgActive.Location = new System.Drawing.Point(3, 46);
            this.m_WgActive.OffImage = null;
            this.m_WgActive.OnImage = null;
            this.m_WgActive.Size = new System.Drawing.Size(190, 23);
            this.m_WgActive.TabIndex = 1;
            this.m_WgActive.Text = "Active";
            // 
            // m_WgReady
            // 
            this.m_WgReady.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WgReady.IndeterminateImage = null;
            this.m_WgReady.Location = new System.Drawing.Point(3, 17);
            this.m_WgReady.OffImage = null;
            this.m_WgReady.OnImage = null;
            this.m_WgReady.Size = new System.Drawing.Size(190, 23);
            this.m_WgReady.TabIndex = 0;
            this.m_WgReady.Text = "Ready";
            // 
            // m_grTrackData
            // 
            this.m_grTrackData.Controls.Add(this.m_TargetCurrent);
            this.m_grTrackData.Controls.Add(this.m_Gain_Z);
            this.m_grTrackData.Controls.Add(this.m_Gain_Y);
            this.m_grTrackData.Controls.Add(this.m_TrackType);
            this.m_grTrackData.Controls.Add(this.m_lbTargetCurrent);
            this.m_grTrackData.Controls.Add(this.m_lbGainZ);
            this.m_grTrackData.Controls.Add(this.m_lbGainY);
            this.m_grTrackData.Controls.Add(this.m_lbTracktype);
            this.m_grTrackData.HorizontalAlign = ABB.Robotics.Tps.Windows.Forms.HorAlign.Left;
            this.m_grTrackData.LineStyle = ABB.Robotics.Tps.Windows.Forms.LineStyle.Regular;
            this.m_grTrackData.Location = new System.Drawing.Point(3, 257);
            this.m_grTrackData.Name = "m_grTrackData";
            this.m_grTrackData.Size = new System.Drawing.Size(202, 130);
            this.m_grTrackData.Title = "Track Data";
            this.m_grTrackData.VerticalAlign = ABB.Robotics.Tps.Windows.Forms.VerAlign.Top;
            // 
            // m_TargetCurrent
            // 
            this.m_TargetCurrent.BackColor = System.Drawing.Color.Gainsboro;
            this.m_TargetCurrent.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_TargetCurrent.Location = new System.Drawing.Point(143, 102);
            this.m_TargetCurrent.Size = new System.Drawing.Size(50, 23);
            this.m_TargetCurrent.TabIndex = 7;
            this.m_TargetCurrent.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_TargetCurrent.Title = "0";
            // 
            // m_Gain_Z
            // 
            this.m_Gain_Z.BackColor = System.Drawing.Color.Gainsboro;
            this.m_Gain_Z.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_Gain_Z.Location = new System.Drawing.Point(143, 73);
            this.m_Gain_Z.Size = new System.Drawing.Size(50, 23);
            this.m_Gain_Z.TabIndex = 6;
            this.m_Gain_Z.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_Gain_Z.Title = "0";
            // 
            // m_Gain_Y
            // 
            this.m_Gain_Y.BackColor = System.Drawing.Color.Gainsboro;
            this.m_Gain_Y.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_Gain_Y.Location = new System.Drawing.Point(143, 44);
            this.m_Gain_Y.Size = new System.Drawing.Size(50, 23);
            this.m_Gain_Y.TabIndex = 5;
            this.m_Gain_Y.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_Gain_Y.Title = "0";
            // 
            // m_TrackType
            // 
            this.m_TrackType.BackColor = System.Drawing.Color.Gainsboro;
            this.m_TrackType.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_TrackType.Location = new System.Drawing.Point(71, 15);
            this.m_TrackType.Size = new System.Drawing.Size(128, 23);
            this.m_TrackType.TabIndex = 4;
            this.m_TrackType.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_TrackType.Title = "CenterLine";
            // 
            // m_lbTargetCurrent
            // 
            this.m_lbTargetCurrent.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_lbTargetCurrent.Location = new System.Drawing.Point(3, 102);
            this.m_lbTargetCurrent.Size = new System.Drawing.Size(90, 23);
            this.m_lbTargetCurrent.TabIndex = 3;
            this.m_lbTargetCurrent.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbTargetCurrent.Title = "Current";
            // 
            // m_lbGainZ
            // 
            this.m_lbGainZ.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_lbGainZ.Location = new System.Drawing.Point(3, 73);
            this.m_lbGainZ.Size = new System.Drawing.Size(90, 23);
            this.m_lbGainZ.TabIndex = 2;
            this.m_lbGainZ.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbGainZ.Title = "Gain Z";
            // 
            // m_lbGainY
            // 
            this.m_lbGainY.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_lbGainY.Location = new System.Drawing.Point(3, 44);
            this.m_lbGainY.Size = new System.Drawing.Size(90, 23);
            this.m_lbGainY.TabIndex = 1;
            this.m_lbGainY.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbGainY.Title = "Gain Y";
            // 
            // m_lbTracktype
            // 
            this.m_lbTracktype.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_lbTracktype.Location = new System.Drawing.Point(3, 15);
            this.m_lbTracktype.Size = new System.Drawing.Size(56, 23);
            this.m_lbTracktype.TabIndex = 0;
            this.m_lbTracktype.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbTracktype.Title = "Type";
            // 
            // m_WeldLength
            // 
            this.m_WeldLength.BackColor = System.Drawing.Color.Gainsboro;
            this.m_WeldLength.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WeldLength.Location = new System.Drawing.Point(413, 297);
            this.m_WeldLength.Size = new System.Drawing.Size(68, 23);
            this.m_WeldLength.TabIndex = 11;
            this.m_WeldLength.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_WeldLength.Title = "0";
            // 
            // m_lbWeldLength
            // 
            this.m_lbWeldLength.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.m_lbWeldLength.Location = new System.Drawing.Point(336, 297);
            this.m_lbWeldLength.Size = new System.Drawing.Size(75, 23);
            this.m_lbWeldLength.TabIndex = 12;
            this.m_lbWeldLength.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbWeldLength.Title = "Length";
            // 
            // m_WeldSpeed
            // 
            this.m_WeldSpeed.BackColor = System.Drawing.Color.Gainsboro;
            this.m_WeldSpeed.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WeldSpeed.Location = new System.Drawing.Point(413, 326);
            this.m_WeldSpeed.Size = new System.Drawing.Size(68, 23);
            this.m_WeldSpeed.TabIndex = 14;
            this.m_WeldSpeed.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_WeldSpeed.Title = "0";
            // 
            // m_WeaveWidth
            // 
            this.m_WeaveWidth.BackColor = System.Drawing.Color.Gainsboro;
            this.m_WeaveWidth.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WeaveWidth.Location = new System.Drawing.Point(568, 326);
            this.m_WeaveWidth.Size = new System.Drawing.Size(68, 23);
            this.m_WeaveWidth.TabIndex = 15;
            this.m_WeaveWidth.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_WeaveWidth.Title = "0";
            // 
            // m_TotalCorrY
            // 
            this.m_TotalCorrY.BackColor = System.Drawing.Color.Gainsboro;
            this.m_TotalCorrY.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_TotalCorrY.Location = new System.Drawing.Point(413, 357);
            this.m_TotalCorrY.Size = new System.Drawing.Size(68, 23);
            this.m_TotalCorrY.TabIndex = 16;
            this.m_TotalCorrY.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_TotalCorrY.Title = "0";
            // 
            // m_TotalCorrZ
            // 
            this.m_TotalCorrZ.BackColor = System.Drawing.Color.Gainsboro;
            this.m_TotalCorrZ.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_TotalCorrZ.Location = new System.Drawing.Point(568, 357);
            this.m_TotalCorrZ.Size = new System.Drawing.Size(68, 23);
            this.m_TotalCorrZ.TabIndex = 17;
            this.m_TotalCorrZ.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_TotalCorrZ.Title = "0";
            // 
            // m_lbWeldSpeed
            // 
            this.m_lbWeldSpeed.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.m_lbWeldSpeed.Location = new System.Drawing.Point(335, 326);
            this.m_lbWeldSpeed.Size = new System.Drawing.Size(75, 23);
            this.m_lbWeldSpeed.TabIndex = 18;
            this.m_lbWeldSpeed.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbWeldSpeed.Title = "Speed";
            // 
            // m_lbWeaveWidth
            // 
            this.m_lbWeaveWidth.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.m_lbWeaveWidth.Location = new System.Drawing.Point(493, 326);
            this.m_lbWeaveWidth.Size = new System.Drawing.Size(72, 23);
            this.m_lbWeaveWidth.TabIndex = 19;
            this.m_lbWeaveWidth.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbWeaveWidth.Title = "Width";
            // 
            // m_lbTotalCorrY
            // 
            this.m_lbTotalCorrY.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.m_lbTotalCorrY.Location = new System.Drawing.Point(335, 359);
            this.m_lbTotalCorrY.Size = new System.Drawing.Size(75, 23);
            this.m_lbTotalCorrY.TabIndex = 20;
            this.m_lbTotalCorrY.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbTotalCorrY.Title = "Total Y";
            // 
            // m_lbTotalCorrZ
            // 
            this.m_lbTotalCorrZ.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.m_lbTotalCorrZ.Location = new System.Drawing.Point(493, 355);
            this.m_lbTotalCorrZ.Size = new System.Drawing.Size(72, 23);
            this.m_lbTotalCorrZ.TabIndex = 21;
            this.m_lbTotalCorrZ.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbTotalCorrZ.Title = "Total  Z";
            // 
            // m_WeaveFreq
            // 
            this.m_WeaveFreq.BackColor = System.Drawing.Color.Gainsboro;
            this.m_WeaveFreq.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.m_WeaveFreq.Location = new System.Drawing.Point(568, 297);
            this.m_WeaveFreq.Size = new System.Drawing.Size(68, 23);
            this.m_WeaveFreq.TabIndex = 22;
            this.m_WeaveFreq.TextAlignment = System.Drawing.ContentAlignment.TopRight;
            this.m_WeaveFreq.Title = "0";
            // 
            // m_lbWeaveFreq
            // 
            this.m_lbWeaveFreq.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font11b;
            this.m_lbWeaveFreq.Location = new System.Drawing.Point(493, 297);
            this.m_lbWeaveFreq.Size = new System.Drawing.Size(72, 23);
            this.m_lbWeaveFreq.TabIndex = 23;
            this.m_lbWeaveFreq.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.m_lbWeaveFreq.Title = "WvFrq.";
            // 
            // TpsViewWeldGuide
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_lbWeaveFreq);
            this.Controls.Add(this.m_WeaveFreq);
            this.Controls.Add(this.m_lbTotalCorrZ);
            this.Controls.Add(this.m_lbTotalCorrY);
            this.Controls.Add(this.m_lbWeaveWidth);
            this.Controls.Add(this.m_lbWeldSpeed);
            this.Controls.Add(this.m_TotalCorrZ);
            this.Controls.Add(this.m_TotalCorrY);
            this.Controls.Add(this.m_WeaveWidth);
            this.Controls.Add(this.m_WeldSpeed);
            this.Controls.Add(this.m_lbSeamName);
            this.Controls.Add(this.m_SeamName);
            this.Controls.Add(this.m_grTrackData);
            this.Controls.Add(this.m_grCorrections);
            this.Controls.Add(this.m_grCurrentAnalogMeter);
            this.Controls.Add(this.m_grWeldGuideStatus);
            this.Controls.Add(this.m_lbWeldLength);
            this.Controls.Add(this.m_grVoltageAnalogMeter);
            this.Controls.Add(this.m_SelTask);
            this.Controls.Add(this.m_ProcessOn);
            this.Controls.Add(this.m_WeldLength);
            this.Size = new System.Drawing.Size(640, 390);
            this.Controls.SetChildIndex(this.m_WeldLength, 0);
            this.Controls.SetChildIndex(this.m_ProcessOn, 0);
            this.Controls.SetChildIndex(this.m_SelTask, 0);
            this.Controls.SetChildIndex(this.m_grVoltageAnalogMeter, 0);
            this.Controls.SetChildIndex(this.m_lbWeldLength, 0);
            this.Controls.SetChildIndex(this.m_grWeldGuideStatus, 0);
            this.Controls.SetChildIndex(this.m_grCurrentAnalogMeter, 0);
            this.Controls.SetChildIndex(this.m_grCorrections, 0);
            this.Controls.SetChildIndex(this.m_grTrackData, 0);
            this.Controls.SetChildIndex(this.m_SeamName, 0);
            this.Controls.SetChildIndex(this.m_lbSeamName, 0);
            this.Controls.SetChildIndex(this.m_WeldSpeed, 0);
            this.Controls.SetChildIndex(this.m_WeaveWidth, 0);
            this.Controls.SetChildIndex(this.m_TotalCorrY, 0);
            this.Controls.SetChildIndex(this.m_TotalCorrZ, 0);
            this.Controls.SetChildIndex(this.m_lbWeldSpeed, 0);
            this.Controls.SetChildIndex(this.m_lbWeaveWidth, 0);
            this.Controls.SetChildIndex(this.m_lbTotalCorrY, 0);
            this.Controls.SetChildIndex(this.m_lbTotalCorrZ, 0);
            this.Controls.SetChildIndex(this.m_WeaveFreq, 0);
            this.Controls.SetChildIndex(this.m_lbWeaveFreq, 0);
            this.m_grVoltageAnalogMeter.ResumeLayout(false);
            this.m_grCurrentAnalogMeter.ResumeLayout(false);
            this.m_grCorrections.ResumeLayout(false);
            this.m_grWeldGuideStatus.ResumeLayout(false);
            this.m_grTrackData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// AnalogMeter GUI editor setup not working, therefor manual code is used
        /// </summary>
        private void InitializeCustomComponent() {
            // Framed borders for the value labels, set in code next to the meters.
            m_SeamName.BorderStyle = BorderStyle.FixedSingle;
            m_CorrUp.BorderStyle = BorderStyle.FixedSingle;
            m_CorrLeft.BorderStyle = BorderStyle.FixedSingle;
            m_CorrRight.BorderStyle = BorderStyle.FixedSingle;
            m_CorrDown.BorderStyle = BorderStyle.FixedSingle;
            m_TrackType.BorderStyle = BorderStyle.FixedSingle;
            m_Gain_Y.BorderStyle = BorderStyle.FixedSingle;
            m_Gain_Z.BorderStyle = BorderStyle.FixedSingle;
            m_TargetCurrent.BorderStyle = BorderStyle.FixedSingle;
            m_WeldLength.BorderStyle = BorderStyle.FixedSingle;
            m_Voltage.BorderStyle = BorderStyle.FixedSingle;
            m_Current.BorderStyle = BorderStyle.FixedSingle;
            m_WeaveFreq.BorderStyle = BorderStyle.FixedSingle;
            m_WeldSpeed.BorderStyle = BorderStyle.FixedSingle;
            m_WeaveWidth.BorderStyle = BorderStyle.FixedSingle;
            m_TotalCorrY.BorderStyle = BorderStyle.FixedSingle;
            m_TotalCorrZ.BorderStyle = BorderStyle.FixedSingle;
            
            // One image is loaded and shared by both meters.
            TpsResourceManager trm = new TpsResourceManager();
            Image uImage = trm.GetImage("AnalogMeter200.jpg");
            // 
            // analogMeter1Volt
            // 
            this._voltageAnalogMeter = new ABB.Robotics.Processes.Arc.ArcCtrlAnalogMeter();
            this.m_grVoltageAnalogMeter.Controls.Add(this._voltageAnalogMeter);
            this._voltageAnalogMeter.Image = uImage;
            // The meter fills the top 200 pixels of its 210x235 group box, which leaves the value
            // label at y 208 visible below it.
            this._voltageAnalogMeter.Bounds = new System.Drawing.Rectangle(5, 5, 200, 200);
            this._voltageAnalogMeter.Title = "Voltage";
            this._voltageAnalogMeter.TitleFont = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this._voltageAnalogMeter.Name = "AnalogVoltage";
            this._voltageAnalogMeter.Visible = true;
            // 
            // analogMeter1Amp
            // 
            this._currentAnalogMeter = new ABB.Robotics.Processes.Arc.ArcCtrlAnalogMeter();
            this.m_grCurrentAnalogMeter.Controls.Add(this._currentAnalogMeter);
            this._currentAnalogMeter.Bounds = new System.Drawing.Rectangle( 5, 5, 200, 200);
            this._currentAnalogMeter.Image = uImage;
            this._currentAnalogMeter.Title = "Current";
            this._currentAnalogMeter.TitleFont = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this._currentAnalogMeter.Name = "AnalogCurrent";
            this._currentAnalogMeter.Visible = true;
            }
        #endregion
        #region Private initialization methods
        private void ConnectToController() {
            // Kept false throughout, so the selection made inside InitTaskList does not take the
            // SelectedIndexChanged reconnect path.
            _FormInitialized = false;
            _Controller =  new Controller(); // Get THE current controller  
            if(InitTaskList()) {
                // This overwrites the device title the probe in InitTaskList just wrote; the Ready
                // bit handler later restores it through UpdateDeviceIdAndVersion.
                this.Text = "WeldGuide/AWC NOT connected";
                UpdateAnalogMetersMinMax();
                ConnectRapidData();

                _FormInitialized = true;
            }
            else {
                // No probe succeeded, so the selector is disabled and no RAPID data is subscribed.
                this.Text = "No task with WeldGuide code found";  
                this.m_SelTask.Enabled = false;
            }               
        }

        /// <summary>
        /// Only T_ROB1 and T_ROB2 are probed. For each task that exists, the task fields are
        /// pointed at it, and it is listed only if UpdateDeviceIdAndVersion can read its device id
        /// and version. Returns true when at least one task was listed; on any exception a message
        /// box is shown and false is returned.
        /// </summary>
        private bool InitTaskList() {
            // Connect Task list
            try {
                  m_SelTask.Items.Clear();   // clear seam task list

                  // The task object is disposed right after the existence check; only its name is
                  // kept.
                  using (Task tg = _Controller.Rapid.GetTask("T_ROB1")) {
                        if (tg != null) {
                              UpdateTaskNameVariables("T_ROB1");
                              // The probe reads through _SelEquipTaskName, so
                              // UpdateTaskNameVariables must run just before it.
                              if (UpdateDeviceIdAndVersion()) 
                                  m_SelTask.Items.Add("T_ROB1");
                        }
                  } 
                  using (Task tg = _Controller.Rapid.GetTask("T_ROB2")) {
                        if (tg != null) {
                              UpdateTaskNameVariables("T_ROB2");
                              if (UpdateDeviceIdAndVersion()) 
                                  m_SelTask.Items.Add("T_ROB2");
                        }
                  }

                  if (m_SelTask.Items.Count > 0 ) {
                        m_SelTask.SelectedIndex = 0;   // Read current  Taskname and then update variables
                        // Needed because the probes left the task fields on the last probed task,
                        // e.g. tAwSys_2 when both tasks exist and T_ROB1 is selected.
                        UpdateTaskNameVariables(m_SelTask.Text);
                        return true;
                  }
            }
            catch (Exception exc) {
                  GTPUMessageBox.Show(this, null, "InitTaskList Error" + exc.Message);
            }
                        return false;
        }
        #endregion
        #region ITpsViewSetup Members

  /// <summary>
  /// The setup and activation hooks do nothing; Install always returns false.
  /// </summary>
  void ITpsViewSetup.Uninstall() {}
  bool ITpsViewSetup.Install(object sender, object data) {return false; }
        #endregion
        #region ITpsViewActivation Members

  void ITpsViewActivation.Deactivate() {} 
  void ITpsViewActivation.Activate() {}

        #endregion

        #region Sel Task methods
        /// <summary>
        /// Ignored until construction has finished. After that it re-points the task fields,
        /// rereads the meter ranges and rebuilds all subscriptions for the newly picked task.
        /// </summary>
        private void m_SelTask_SelectedIndexChanged(object sender, EventArgs e) {
            if (_FormInitialized) {
                UpdateTaskNameVariables(m_SelTask.Text);
                UpdateAnalogMetersMinMax();
                _SensorConnected = false;   // the title is read again for the selected task's WeldGuide
                ConnectRapidData(); 
            }
        }

        /// <summary>
        /// Maps T_ROBn to array index n, IO suffix n (empty for 1) and equipment task tAwSys_n. Any
        /// other name, including an empty combo text, falls back to the T_ROB1 values. For example,
        /// T_ROB3 gives index 3, signal soAwRunning3 and task tAwSys_3.
        /// </summary>
        private void UpdateTaskNameVariables(string TaskName) {
            switch (TaskName) {
                  case "T_ROB1" :
                       _SelTaskArrayIndex = 1;
                       _SelTaskIoIndex = "";
                       _SelEquipTaskName = "tAwSys_1";
                       return;
                  case "T_ROB2" : 
                       _SelTaskArrayIndex = 2;
                       _SelTaskIoIndex = "2";
                       _SelEquipTaskName = "tAwSys_2";
                       return;
                  case "T_ROB3" : 
                       _SelTaskArrayIndex = 3;
                       _SelTaskIoIndex = "3";
                       _SelEquipTaskName = "tAwSys_3";
                       return;
                  case "T_ROB4" :
                       _SelTaskArrayIndex = 4;
                       _SelTaskIoIndex = "4";
                       _SelEquipTaskName = "tAwSys_4";
                       return;
                  default:
                       _SelTaskArrayIndex = 1;
                       _SelTaskIoIndex = "";
                       _SelEquipTaskName = "tAwSys_1";
                       return;
            }
        }

        /// <summary>
        /// Any earlier subscriptions are dropped first, so handlers are never attached twice. Every
        /// per-task variable lives in module sAwcEquip of the equipment task. _RapidDataConnected
        /// is set only after every lookup and template has succeeded.
        /// </summary>
        private void ConnectRapidData(){
            if (_RapidDataConnected) {
                this.DisconnectRapidData();
            }
            try {
                  // read access
                  nWgTrackMode = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgTrackMode");
                  WgCurrentTrackData = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","WgCurrentTrackData");

                  nWgMainCurrent = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgMainCurrent");

                  // These events fire on a controller thread; each handler forwards to the UI
                  // thread.
                  nWgTrackMode.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgTrackMode_ValueChanged);
                  WgCurrentTrackData.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(WgCurrentTrackData_ValueChanged);
                  nWgMainCurrent.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgMainCurrent_ValueChanged);
                
                  nWgCurrent = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgCurrent");
                  nWgCurrent.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgCurrent_ValueChanged);
                  nWgVoltage = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgVoltage");
                  nWgVoltage.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgVoltage_ValueChanged);
                  psWgLatestCorr = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","psWgLatestCorr");
                  psWgLatestCorr.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(psWgLatestCorr_ValueChanged);
                  psWgTotalCorr = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","psWgTotalCorr");
                  psWgTotalCorr.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(psWgTotalCorr_ValueChanged);

                  // Looked up by name alone, without a task or module. UpdateSpeedAndWeaveData
                  // later reads one element of each, chosen by _SelTaskArrayIndex.
                  IntCdata = _Controller.Rapid.GetRapidData(new string[1] { "IntCdata"});
                  IntWeave = _Controller.Rapid.GetRapidData(new string[1] { "IntWeave"});
                  IntCdata.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(IntCdata_ValueChanged);
                  IntWeave.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(IntWeave_ValueChanged);

                  nWgInputs = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgInputs");
                  nWgInputs.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgInputs_ValueChanged);
                  nWgWeldLength = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgWeldLength");
                  nWgWeldLength.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgWeldLength_ValueChanged);
                  stWgSeamName = _Controller.Rapid.GetRapidData( _SelEquipTaskName, "sAwcEquip","stWgSeamName");
                  stWgSeamName.ValueChanged += new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(stWgSeamName_ValueChanged);

                  // The as cast gives null when the signal is not digital, and then no handler is
                  // attached.
                  soAwRunning = _Controller.IOSystem.GetSignal("soAwRunning" + _SelTaskIoIndex) as DigitalSignal;
                  if (soAwRunning != null) {
                        soAwRunning.Changed += new ABB.Robotics.Controllers.IOSystemDomain.SignalChangedEventHandler(soAwRunning_Changed);
                  }
          
                  // Templates for parsing the string values of these types in the track and weave
                  // handlers.
                  RapidDataType trackRDT = _Controller.Rapid.GetRapidDataType("arctrackdata");
                  _TrackData = new UserDefined(trackRDT);
                  RapidDataType dataRDT = _Controller.Rapid.GetRapidDataType("capdata");
                  _ActiveIntCdata = new UserDefined(dataRDT);

                  RapidDataType speedRDT = _Controller.Rapid.GetRapidDataType("capspeeddata");
                  _ActiveCapSpeedData = new UserDefined(speedRDT);
                  RapidDataType weaveRDT = _Controller.Rapid.GetRapidDataType("capweavedata");
                  _ActiveCapWeaveData = new UserDefined(weaveRDT);

                  _RapidDataConnected = true;
                            
                  } 
            catch(Exception exc) {
                  _RapidDataConnected = true;   // so that what was fetched before the error is released
                  this.DisconnectRapidData();
                  GTPUMessageBox.Show(this, null, "ConnectRapidData error" + exc.Message);
            }
        }

        /// <summary>
        /// For each meter, the controller values are applied only when both are Num and min is
        /// below max; otherwise the meter keeps its previous range. Either way the needle is set to
        /// the minimum. For example, min 0 and max 40 give range 0..40 with the needle at 0, while
        /// min 40 and max 0 leave the old range in place.
        /// </summary>
        private void UpdateAnalogMetersMinMax() {
            // update Analog Meter_Max and Meter_Min

                try {
                        // Update Meter_ Max and _Min Data

                        // Voltage

                        using (RapidData nMinData = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgVoltageMeterMin")) {
                              using (RapidData nMaxData = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgVoltageMeterMax")) {
                                    if (nMinData.Value is Num && nMaxData.Value is Num) {
                                          // Values go through their string form and are parsed
                                          // with the invariant culture, so a decimal point parses
                                          // whatever the pendant language is.
                                          double tmpMin = Convert.ToDouble(nMinData.Value.ToString(), CultureInfo.InvariantCulture);
                                          double tmpMax = Convert.ToDouble(nMaxData.Value.ToString(), CultureInfo.InvariantCulture);
                                          if (tmpMin < tmpMax) {	
                                                _voltageAnalogMeter.MaxLevel = tmpMax;
                                                _voltageAnalogMeter.MinLevel = tmpMin;
                                          }
                                    }
                                    _voltageAnalogMeter.Enabled = true;
                                    // The needle rests at the minimum until the first reading
                                    // arrives.
                                    _voltageAnalogMeter.Value = _voltageAnalogMeter.MinLevel;
                              }
                        }

                        // Current
                        using (RapidData nMinData = _Controller.Rapid.GetRapidData( _SelEquipTaskName, "sAwcEquip","nWgCurrentMeterMin")) {
                              using (RapidData nMaxData = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgCurrentMeterMax")) {
                                    if (nMinData.Value is Num && nMaxData.Value is Num) {
                                          double tmpMin = Convert.ToDouble(nMinData.Value.ToString(), CultureInfo.InvariantCulture);
                                          double tmpMax = Convert.ToDouble(nMaxData.Value.ToString(), CultureInfo.InvariantCulture);
                                          if (tmpMin < tmpMax ) {	
                                                _currentAnalogMeter.MaxLevel = tmpMax;
                                                _currentAnalogMeter.MinLevel = tmpMin;
                                          }
                                    }
                                    _currentAnalogMeter.Enabled = true;
                                    _currentAnalogMeter.Value = _currentAnalogMeter.MinLevel;
                              }
                        }
                } 

                catch (Exception exc) {
                        GTPUMessageBox.Show(this, null, "UpdateAnalogMeterMinMax error" + exc.Message);
                }
  }

        /// <summary>
        /// Detaches every handler, then disposes each RapidData and the signal and nulls their
        /// fields, so the next connect starts from empty. Any exception is swallowed.
        /// </summary>
        private void DisconnectRapidData() {
            try {
                  if (_RapidDataConnected) {
                        // Removing a handler with a new delegate works because delegate equality
                        // compares the target and the method.
                        if (nWgTrackMode != null) nWgTrackMode.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgTrackMode_ValueChanged);
                        if (WgCurrentTrackData != null) WgCurrentTrackData.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(WgCurrentTrackData_ValueChanged);
                        if (nWgMainCurrent != null) nWgMainCurrent.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgMainCurrent_ValueChanged);
                        if (nWgInputs != null) nWgInputs.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgInputs_ValueChanged);
                        if (nWgWeldLength != null) nWgWeldLength.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgWeldLength_ValueChanged);
                        if (nWgVoltage != null) nWgVoltage.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgVoltage_ValueChanged);
                        if (nWgCurrent != null) nWgCurrent.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(nWgCurrent_ValueChanged);
                        if (psWgLatestCorr != null) psWgLatestCorr.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(psWgLatestCorr_ValueChanged);
                        if (psWgTotalCorr != null) psWgTotalCorr.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(psWgTotalCorr_ValueChanged);
                        if (IntCdata != null) IntCdata.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(IntCdata_ValueChanged);
                        if (IntWeave != null) IntWeave.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(IntWeave_ValueChanged);
                        if (stWgSeamName != null) stWgSeamName.ValueChanged -= new ABB.Robotics.Controllers.RapidDomain.DataValueChangedEventHandler(stWgSeamName_ValueChanged);

                        if (soAwRunning != null) {
                              soAwRunning.Changed -= new ABB.Robotics.Controllers.IOSystemDomain.SignalChangedEventHandler(soAwRunning_Changed);
                              soAwRunning.Dispose();
                              soAwRunning = null;
                        }

                        if (stWgSeamName != null) {
                              stWgSeamName.Dispose();
                              stWgSeamName = null;
                        }
                        if (nWgWeldLength != null) {
                              nWgWeldLength.Dispose();
                              nWgWeldLength = null;
                        }
                        
                        if (nWgInputs != null) {
                              nWgInputs.Dispose();
                              nWgInputs = null;
                        }
                        
                        if (nWgTrackMode != null) {
                              nWgTrackMode.Dispose();
                              nWgTrackMode = null;
                        }
                       
                        if (WgCurrentTrackData != null) {
                              WgCurrentTrackData.Dispose();
                              WgCurrentTrackData = null;
                        }
                        if (nWgMainCurrent != null) {
                              nWgMainCurrent.Dispose();
                              nWgMainCurrent = null;
                        }
                        if (nWgVoltage != null) {
                              nWgVoltage.Dispose();
                              nWgVoltage = null;
                        }
                        if (nWgCurrent != null) {
                              nWgCurrent.Dispose();
                              nWgCurrent = null;
                        }
                        if (psWgLatestCorr != null) {
                              psWgLatestCorr.Dispose();
                              psWgLatestCorr = null;
                        }
                        if (psWgTotalCorr != null) {
                              psWgTotalCorr.Dispose();
                              psWgTotalCorr = null;
                        }
                        if (IntCdata != null){
                              IntCdata.Dispose();
                              IntCdata = null;
                        }
                        if (IntWeave != null) {
                              IntWeave.Dispose();
                              IntWeave = null;
                        }
                        // The parse templates are released last; the next ConnectRapidData creates
                        // them again.
                        _TrackData.Dispose();
                        _ActiveIntCdata.Dispose();
                        _ActiveCapSpeedData.Dispose();
                        _ActiveCapWeaveData.Dispose();                
                  }
            } 
            catch {
                  // Intentionally left empty
            }
            // Cleared even when releasing threw, so a fresh ConnectRapidData can always follow.
            _RapidDataConnected = false;
        }

        private void stWgSeamName_ValueChanged(object sender, DataValueChangedEventArgs e) {
	            // Invoke blocks the controller thread until the UI thread has run the paired
	            // method.
	            this.Invoke(new EventHandler(this.stWgSeamNameValueChanged), new object[] { sender, e });
        }

        private void stWgSeamNameValueChanged(object sender, EventArgs e) {
	            // Reads the stored field rather than the event arguments, so the label shows the
	            // value at the moment the UI thread runs.
	            m_SeamName.Text = stWgSeamName.Value.ToString();
        }

        private void psWgLatestCorr_ValueChanged(object sender, DataValueChangedEventArgs e) {
	            this.Invoke(new EventHandler(this.psWgLatestCorrValueChanged), new object[] { sender, e });
        }

        /// <summary>
        /// Shows the last incremental correction on a cross of four labels, always as a magnitude,
        /// with the opposite label blanked. A negative Y goes to the right label and a positive one
        /// to the left; a negative Z goes to down and a positive one to up. Colours are reset to
        /// black first, so red marks only the current value. For example, Y = -0.62 with
        /// _MaxIncCorr 0.5 shows 0.62 in red on the right and leaves the left empty, and Y = 0
        /// shows 0 on both.
        /// </summary>
        private void psWgLatestCorrValueChanged(object sender, EventArgs e) {

            m_CorrRight.ForeColor = Color.Black;
            m_CorrLeft.ForeColor = Color.Black;
            m_CorrDown.ForeColor = Color.Black;
            m_CorrUp.ForeColor = Color.Black;
            Pos uCorr = (Pos) psWgLatestCorr.Value;

            // Y Correction
            if (uCorr.Y == 0) {
                m_CorrRight.Text = "0";
                m_CorrLeft.Text = "0";
            }
            else if (uCorr.Y < 0) {
                float fp;
                fp = Math.Abs(uCorr.Y);
                m_CorrRight.Text = fp.ToString("#0.00");
                // The limit is inclusive: a correction of exactly 0.5 already turns red.
                if (fp >= _MaxIncCorr)
                    m_CorrRight.ForeColor = Color.Red;
                m_CorrLeft.Text = "";
            }
            else {
                m_CorrRight.Text = "";
                m_CorrLeft.Text = uCorr.Y.ToString("#0.00");
                if (uCorr.Y >= _MaxIncCorr)
                    m_CorrLeft.ForeColor = Color.Red;
            }

            // Z Correction
            if (uCorr.Z == 0)
            {
                m_CorrDown.Text = "0";
                m_CorrUp.Text = "0";

            }
            else if (uCorr.Z < 0)
            {
                float fp;
                fp = Math.Abs(uCorr.Z);
                m_CorrDown.Text = fp.ToString("#0.00");
                if (fp >= this._MaxIncCorr)
                    m_CorrDown.ForeColor = Color.Red;
                m_CorrUp.Text = "";
            }
            else
            {
                m_CorrDown.Text = "";
                m_CorrUp.Text = uCorr.Z.ToString("#0.00");
                if (uCorr.Z >= this._MaxIncCorr)
                   m_CorrUp.ForeColor = Color.Red;
            }
        }

  private void psWgTotalCorr_ValueChanged(object sender, DataValueChangedEventArgs e) {
            this.Invoke(new EventHandler(this.psWgTotalCorrValueChanged), new object[] {sender, e});
  }
  /// <summary>
  /// Total correction: Y and Z shown to one decimal, with no sign split and no colouring.
  /// </summary>
  private void psWgTotalCorrValueChanged(object sender, EventArgs e) {
            Pos uCorr = (Pos) psWgTotalCorr.Value;
            m_TotalCorrY.Text = uCorr.Y.ToString("#0.0");
            m_TotalCorrZ.Text = uCorr.Z.ToString("#0.0");
  }
        private void nWgVoltage_ValueChanged(object sender, DataValueChangedEventArgs e) {
	            this.Invoke(new EventHandler(this.nWgVoltageValueChanged), new object[] { sender, e });
        }

        /// <summary>
        /// The label always shows the measured value, but the needle is clamped to the meter range.
        /// For example, with range 0..40 a reading of 45.3 shows 45.3 with the needle at 40. Any
        /// parse or UI error is shown in a message box.
        /// </summary>
        private void nWgVoltageValueChanged(object sender, EventArgs e) {
                 try {
                       double tmpDouble = Convert.ToDouble(nWgVoltage.Value.ToString(), CultureInfo.InvariantCulture);
                       m_Voltage.Text = tmpDouble.ToString("#0.0");

                        // Arc Meter Voltage	
                            if (tmpDouble < _voltageAnalogMeter.MinLevel )
                                  _voltageAnalogMeter.Value = _voltageAnalogMeter.MinLevel;
                            else if (tmpDouble > _voltageAnalogMeter.MaxLevel)
                                  _voltageAnalogMeter.Value = _voltageAnalogMeter.MaxLevel;
                            else
                                  _voltageAnalogMeter.Value = tmpDouble;

                  }    
                 catch(Exception exc) {
                       GTPUMessageBox.Show(this, null, "nWgVoltageValueChanged error" + exc.Message);
                 }
       }

        private void nWgCurrent_ValueChanged(object sender, DataValueChangedEventArgs e) {
	            this.Invoke(new EventHandler(this.nWgCurrentValueChanged), new object[] { sender, e });
        }

        private void nWgCurrentValueChanged(object sender, EventArgs e) {
            try {
                  double tmpDouble = Convert.ToDouble(nWgCurrent.Value.ToString(), CultureInfo.InvariantCulture);
                  // Shown rounded to a whole number, e.g. 212.6 becomes 213.
                  m_Current.Text = tmpDouble.ToString("#0");
                  if (tmpDouble < _currentAnalogMeter.MinLevel )
                        _currentAnalogMeter.Value = _currentAnalogMeter.MinLevel;
                  else if (tmpDouble > _currentAnalogMeter.MaxLevel)
                        _currentAnalogMeter.Value = _currentAnalogMeter.MaxLevel;
                  else
                        _currentAnalogMeter.Value = tmpDouble;
            }
            catch(Exception exc) {
                  GTPUMessageBox.Show(this, null, "nWgCurrentValueChanged error" + exc.Message);
            }
	}
  private void soAwRunning_Changed(object sender, ABB.Robotics.Controllers.IOSystemDomain.SignalChangedEventArgs e ) {
	            this.Invoke(new EventHandler(this.soAwRunningChanged), new object[] { sender, e });
  }
        private void soAwRunningChanged(object sender, EventArgs e) {
			
                  // While the signal is 1, the selector is locked and _MaxIncCorr is reread from
                  // nWgMaxIncCorr, so the red limit of the correction labels follows the
                  // controller for the running process.
                  if (soAwRunning.Value == 1)   {
                        m_ProcessOn.Value = 1;  
                        m_SelTask.Enabled = false;
                        // The temporary RapidData is disposed as soon as the value has been read.
                        using(RapidData rData = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip", "nWgMaxIncCorr")) {
                              if (rData != null)                           
                                    _MaxIncCorr = Convert.ToDouble(rData.Value.ToString(), CultureInfo.InvariantCulture);
                        }
                  }                             
                  else {
                        m_ProcessOn.Value = 0;
                        // On 0, the selector is re-enabled only when there is another task to
                        // choose, and both needles drop to their minimum.
                        if (m_SelTask.Items.Count > 1 ) 
                              m_SelTask.Enabled = true;
                        else 
                              m_SelTask.Enabled = false;
                        _currentAnalogMeter.Value = _currentAnalogMeter.MinLevel;
                        _voltageAnalogMeter.Value = _voltageAnalogMeter.MinLevel;
                  }
        }
        private void nWgInputs_ValueChanged(object sender, DataValueChangedEventArgs e) {
	            this.Invoke(new EventHandler(this.nWgInputsValueChanged), new object[] { sender, e });
        }

        /// <summary>
        /// Decodes the bit word into the status LEDs: bit 1 is Ready, 2 is Active, 4 is Fault and 8
        /// is Arc On. Sensor OK is lit by bit 2, or by bit 16 when bit 2 is clear. For example, 11
        /// (1+2+8) lights Ready, Active, Sensor OK and Arc On, while 17 (1+16) lights only Ready
        /// and Sensor OK.
        /// </summary>
        private void nWgInputsValueChanged(object sender, EventArgs e) {
                  // The value is cast through Num to double, and Convert.ToInt32 rounds that
                  // double to the nearest integer.
                  int tmpInt = Convert.ToInt32((double) (Num) nWgInputs.Value);
                  if ((tmpInt & 1) >0) {
                        m_WgReady.Value = 1; 
                        // The title is rebuilt from the device id only on the rising edge of
                        // Ready; while Ready is clear the title shows the not-connected text.
                        if (_SensorConnected == false) {
                              _SensorConnected = true;
                              this.UpdateDeviceIdAndVersion();
                        }
                  }
                  else {
                        m_WgReady.Value = 0;
                        this.Text = "WeldGuide/AWC NOT Connected or NOT Configured";
                        _SensorConnected = false;
                  } 
                  if ((tmpInt & 2) >0) {
                        m_WgActive.Value = 1; 
                        m_WgCurrentSensorOk.Value = 1;
                  }
                  else {
                        m_WgActive.Value = 0;
                        if ((tmpInt & 16) >0) {
                              m_WgCurrentSensorOk.Value = 1;
                        }
                        else {
                             m_WgCurrentSensorOk.Value = 0;
                        }
                  } 
                  if ((tmpInt & 4) >0) {m_WgFault.Value = 1;}
                  else {m_WgFault.Value = 0;}
                  if ((tmpInt & 8) >0) {m_WgArcOn.Value = 1;}
                  else {m_WgArcOn.Value = 0;}
        }

        /// <summary>
        /// Reads nWgDeviceId and nWgVersion of the selected equipment task and writes the form
        /// title. Ids 30 and 31 are labelled III, 40 and 41 IV, the even id BASIC and the odd
        /// ADVANCED; any other id falls back to III BASIC. A positive id gives the device title,
        /// and zero or less gives the AWC title. Returns true only when both variables were read;
        /// any exception is swallowed and yields false, which is how InitTaskList leaves a task
        /// out.
        /// </summary>
        private bool UpdateDeviceIdAndVersion() {

            bool returnValue = false;
            string tmpDevice = "III";
            string tmpFinOrBa = "BASIC";

            try {
                  using(RapidData nIdRapidData = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgDeviceId")) {
                        using(RapidData nVerRapidData = _Controller.Rapid.GetRapidData(_SelEquipTaskName, "sAwcEquip","nWgVersion")) {
                              if (nIdRapidData != null && nVerRapidData != null) {
                                    double deviceId = (double) (Num) nIdRapidData.Value;
                                    // The version is printed with one decimal, e.g. 3 as 3.0.
                                    double dVersion = Convert.ToDouble(nVerRapidData.Value.ToString(), CultureInfo.InvariantCulture);
                                    if (deviceId == 30.0 || deviceId == 31.0) {

                                          tmpDevice = "III";
                                          if (deviceId == 30.0 ) {
                                                tmpFinOrBa = "BASIC";
                                          } 
                                          else {
                                                tmpFinOrBa = "ADVANCED";
                                          }
                                    }
                                    else if (deviceId == 40.0 || deviceId == 41.0) {
                                          tmpDevice = "IV";
                                          if (deviceId == 40.0 ) {
                                                tmpFinOrBa = "BASIC";
                                          } 
                                          else {
                                                tmpFinOrBa = "ADVANCED";
                                          }
                                    }
                                    else {
                                          tmpDevice = "III";
                                          tmpFinOrBa = "BASIC";
                                    }

                                    if (deviceId > 0.0) {
                                          this.Text = "Connected to WeldGuide " + tmpDevice+ ", Device Id: " + nIdRapidData.Value.ToString() + " Version: " + dVersion.ToString("#0.0") + " " + tmpFinOrBa;
                                    } 
                                    else {
                                          this.Text = "Connected to AWC";
                                    }
                                    returnValue = true;
                              }
                        }
                  }
            }
            catch {
                  // Intentionally left empty
            }
            return returnValue;
        }

        private void nWgTrackMode_ValueChanged(object sender, DataValueChangedEventArgs e) {
            this.Invoke(new EventHandler(this.nWgTrackModeValueChanged), new object[] { sender, e });
        }

        /// <summary>
        /// Maps the mode code to label text; an unlisted code such as 7 shows "7 Unknown". The
        /// stored mode also decides whether UpdateSpeedAndWeaveData highlights limits.
        /// </summary>
        private void nWgTrackModeValueChanged(object sender, EventArgs e) {
            this._CurrentTrackMode = Convert.ToInt32(nWgTrackMode.Value.ToString());
            switch (this._CurrentTrackMode) {
            case 0: this.m_TrackType.Text = "Centerline";break;
            case 1: this.m_TrackType.Text = "Adaptive"; break;
            case 2: this.m_TrackType.Text = "RightSide"; break;
            case 3: this.m_TrackType.Text = "LeftSide"; break;
            case 4: this.m_TrackType.Text = "AVC"; break;
            case 5: this.m_TrackType.Text = "ACC"; break;
            case 256: this.m_TrackType.Text = "Inverted"; break;
            default : this.m_TrackType.Text = this._CurrentTrackMode.ToString() + " Unknown"; break;
            }
        }

        private void WgCurrentTrackData_ValueChanged(object sender, DataValueChangedEventArgs e) {
            // Unlike the other forwarders, this one swallows a failing Invoke.
            try {
                  this.Invoke(new EventHandler(this.WgCurrentTrackDataValueChanged), new object[] { sender, e });
            }
            catch {
                  // Intentionally left empty
            }
        }

        /// <summary>
        /// Returns early once the data has been released, since the template would be gone.
        /// Otherwise it parses the track data into the template. Components 1 and 2 are shown as
        /// whole-number gains, and components 5 to 8 become the weave width and weld speed limits
        /// used for highlighting. Parse errors are ignored and leave the previous limits in place.
        /// </summary>
        private void WgCurrentTrackDataValueChanged(object sender, EventArgs e) {
            if (!_RapidDataConnected) {
                  return;
            }
            try {
                  this._TrackData.FillFromString(WgCurrentTrackData.Value.ToString());

                  this.m_Gain_Y.Text = Convert.ToDouble(this._TrackData.Components[1].ToString(), CultureInfo.InvariantCulture).ToString("#0");
                  this.m_Gain_Z.Text = Convert.ToDouble(this._TrackData.Components[2].ToString(), CultureInfo.InvariantCulture).ToString("#0");

                  this._MinWeaveWidth = Convert.ToDouble(this._TrackData.Components[5].ToString(), CultureInfo.InvariantCulture);
                  this._MaxWeaveWidth = Convert.ToDouble(this._TrackData.Components[6].ToString(), CultureInfo.InvariantCulture);
                  this._MinWeldSpeed = Convert.ToDouble(this._TrackData.Components[7].ToString(), CultureInfo.InvariantCulture);
                  this._MaxWeldSpeed = Convert.ToDouble(this._TrackData.Components[8].ToString(), CultureInfo.InvariantCulture);
            }
            catch {
                  // Intentionally left empty
            }
        }

        private void nWgMainCurrent_ValueChanged(object sender, DataValueChangedEventArgs e) {
            this.Invoke(new EventHandler(this.nWgMainCurrentValueChanged), new object[] { sender, e });
        }

        private void nWgMainCurrentValueChanged(object sender, EventArgs e) {
            // Shown as the controller formats it, without rounding.
            this.m_TargetCurrent.Text = nWgMainCurrent.Value.ToString();
        }

        private void IntCdata_ValueChanged(object sender, DataValueChangedEventArgs e) {
            this.Invoke(new EventHandler(this.IntCdataValueChanged), new object[] { sender, e });
        }

        private void IntCdataValueChanged(object sender, EventArgs e) {
            // A change to either array starts the same combined refresh.
            this.UpdateSpeedAndWeaveData();
        }

        private void IntWeave_ValueChanged(object sender, DataValueChangedEventArgs e) {
            this.Invoke(new EventHandler(this.IntWeaveValueChanged), new object[] { sender, e });
        }

        private void IntWeaveValueChanged(object sender, EventArgs e) {
            this.UpdateSpeedAndWeaveData();
        }

        /// <summary>
        /// Reads element _SelTaskArrayIndex of both arrays. Component 5 of the capdata is parsed
        /// again as capspeeddata, whose component 4 is the speed; the weave data gives the width
        /// (component 1) and component 4. The frequency is the speed divided by that component,
        /// e.g. speed 10 and 2.5 give 1/(2.5/10) = 4.0; it stays 0 unless both are positive.
        /// </summary>
        private void UpdateSpeedAndWeaveData() {
            if (!_RapidDataConnected) {
                  return;
            }
            double tmpSpeed;
            double tmpWidth;
            double tmpInPeriodTime;
            double tmpFrq;
            try {
                  // ReadItem uses the index set by UpdateTaskNameVariables, e.g. 2 for T_ROB2.
                  this._ActiveIntCdata.FillFromString(IntCdata.ReadItem(this._SelTaskArrayIndex).ToString());
                  this._ActiveCapSpeedData.FillFromString(_ActiveIntCdata.Components[5].ToString());
                  tmpSpeed = Convert.ToDouble(_ActiveCapSpeedData.Components[4].ToString(), CultureInfo.InvariantCulture);
                  this._ActiveCapWeaveData.FillFromString(IntWeave.ReadItem(this._SelTaskArrayIndex).ToString());
                  tmpWidth = Convert.ToDouble(_ActiveCapWeaveData.Components[1].ToString(), CultureInfo.InvariantCulture);
                  tmpInPeriodTime = Convert.ToDouble(_ActiveCapWeaveData.Components[4].ToString(), CultureInfo.InvariantCulture);
                  tmpFrq = 0;
                  if (tmpInPeriodTime > 0 && tmpSpeed > 0) {
                        tmpFrq = (1.0 / (tmpInPeriodTime / tmpSpeed));
                  }

                  m_WeldSpeed.Text = tmpSpeed.ToString("#0.0");
                  // Red only in track mode 1, and only at or beyond either limit. The bounds are
                  // inclusive, so a speed equal to _MaxWeldSpeed is red; any other mode resets the
                  // colour to black.
                  if (tmpSpeed <= this._MinWeldSpeed && _CurrentTrackMode == 1) {
                        m_WeldSpeed.ForeColor = Color.Red;
                  }
                  else if (tmpSpeed >= this._MaxWeldSpeed && _CurrentTrackMode == 1) {
                        m_WeldSpeed.ForeColor = Color.Red;
                  }
                  else {
                        m_WeldSpeed.ForeColor = Color.Black;
                  }

                  m_WeaveWidth.Text = tmpWidth.ToString("#0.0");
                  // Same rule for the weave width against the track data width limits.
                  if (tmpWidth <= this._MinWeaveWidth && _CurrentTrackMode == 1) {
                        m_WeaveWidth.ForeColor = Color.Red;
                  }
                  else if (tmpWidth >= this._MaxWeaveWidth && this._CurrentTrackMode == 1) {
                        m_WeaveWidth.ForeColor = Color.Red;
                  }
                  else {
                        m_WeaveWidth.ForeColor = Color.Black;
                  }
                  m_WeaveFreq.Text = tmpFrq.ToString("#0.0");
            }
            catch {
                  // Intentionally left empty
            }
        }

        private void nWgWeldLength_ValueChanged(object sender, DataValueChangedEventArgs e) {
            this.Invoke(new EventHandler(this.nWgWeldLengthValueChanged), new object[] { sender, e });
        }

        private void nWgWeldLengthValueChanged(object sender, EventArgs e) {
            // Weld length, parsed with the invariant culture and rounded to a whole number.
            this.m_WeldLength.Text = Convert.ToDouble(nWgWeldLength.Value.ToString(), CultureInfo.InvariantCulture).ToString("#0");
  }
        #endregion
 }
}
