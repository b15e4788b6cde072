/*
 * Shows a muted DirectShow preview of a source file in a small tool window sized to a percentage
 * of the target resolution. SetVideo stores the file info, sizes the window and opens a filter
 * graph whose video window is a child of pnlVideo and whose events are posted back to this form.
 * While the refresh timer runs, each tick seeks the graph to the last second passed to SetNewPos
 * and shows the relative position in the title. Closing by the user only hides the form, and the
 * end-of-stream event stops, rewinds and hides it; CleanUp releases the graph before a new file
 * opens and on dispose.
 */
using System.Windows.Forms;
using QuartzTypeLib;

namespace FENSALIO
{
	public class PreviewForm : Form
	{
		#region Variablen und Konstanten

		private System.ComponentModel.IContainer components = null;

		#region Controls
		private Panel pnlVideo;
		private Panel pnlScreen;
		private ToolStrip toolStrip1;
		private ToolStripComboBox tscSize;
		private ToolStripSeparator tssSep1;
		private ToolStripButton tsbActive;
		private Timer tmrRefresh;
		#endregion

		//Preview
		private QuartzTypeLib.FilgraphManager _objFilterGraph = null;
		/// <summary>
		/// These interfaces are casts of the one graph object and are only meaningful while
		/// _objFilterGraph is set; CleanUp clears them all together.
		/// </summary>
		private QuartzTypeLib.IBasicAudio _objBasicAudio = null;
		private QuartzTypeLib.IVideoWindow _objVideoWindow= null;
		private QuartzTypeLib.IMediaEvent _objMediaEvent= null;
		private QuartzTypeLib.IMediaEventEx _objMediaEventEx = null;
		private QuartzTypeLib.IMediaPosition _objMediaPosition = null;
		private QuartzTypeLib.IMediaControl _objMediaControl = null;

		private MediaFileInfo _mfi;
		/// <summary>
		/// Position in seconds that the next timer tick seeks to; SetNewPos updates it.
		/// </summary>
		private int _currentPos = 0;
		/// <summary>
		/// Percentages matching the six tscSize entries in the same order, so a combo index doubles
		/// as an index into this array.
		/// </summary>
		private int[] _scale = {25, 33, 50, 66, 75, 100};
		/// <summary>
		/// Size of everything around pnlScreen (borders, title bar, tool strip), measured once in
		/// the constructor and added to the video area whenever the window is resized.
		/// </summary>
		private int _diffX = 0;
		private int _diffY = 0;

		const int W_APP = 0x8000;
		const int W_GRAPHNOTIFY = (W_APP + 1);
		const int EC_COMPLETE = 0x01;
		const int WS_CHILD = 0x40000000;
		const int WS_CLIPCHILDREN = 0x02000000;
		private enum MediaStatus
		{
			None,
			Stopped,
			Paused,
			Running
		}
		#endregion

		#region Initialisierung
		public PreviewForm()
		{
			InitializeComponent();

			#region Layout
			BackColor = Common.BackgroundColor;
			#endregion

			_diffX = Width - pnlScreen.Width;
			_diffY = Height - pnlScreen.Height;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// The graph is stopped and detached, so it posts nothing to the destroyed window.
			if( disposing ) CleanUp();
			base.Dispose( disposing );
		}

		private void PreviewForm_Load(object sender, System.EventArgs e)
		{
			// By default the form sits in the bottom-right corner of the primary working area with
			// a 5-pixel margin; a saved position from the settings takes precedence and must parse
			// as an integer.
			string nextTop = (Screen.PrimaryScreen.WorkingArea.Height -
				Height - 5).ToString();
			string nextLeft = (Screen.PrimaryScreen.WorkingArea.Width -
				Width - 5).ToString();
			Top = int.Parse(Settings.GetSetting(@"WindowPos", "EncodePreviewTop", nextTop));
			Left = int.Parse(Settings.GetSetting(@"WindowPos", "EncodePreviewLeft", nextLeft));
		}

		private void PreviewForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing by the user only hides the form, so the filter graph and position stay alive
			// for the next preview; shutdown, application exit and the owner's close go through.
			if (e.CloseReason != CloseReason.UserClosing) return;
			e.Cancel = true;
			Hide();
		}

		protected override void WndProc(ref Message m)
		{
			// Only one event is fetched per message, with a zero timeout; errors, such as a call
			// after CleanUp has nulled the interfaces, are swallowed so the message still reaches
			// base.WndProc.
			if (m.Msg == W_GRAPHNOTIFY)
			{
				try
				{
					int lEventCode, lParam1, lParam2;
					_objMediaEventEx.GetEvent(out lEventCode, out lParam1, out lParam2, 0);
					_objMediaEventEx.FreeEventParams(lEventCode, lParam1, lParam2);
					if (lEventCode == EC_COMPLETE) // last frame ?
					{
						_objMediaControl.Stop();
						_objMediaPosition.CurrentPosition = 0;
						Hide();
					}
				}
				catch (System.Exception)
				{
				}
			}
			base.WndProc(ref m);
		}
		#endregion

		#region Auflösung setzen
		private void SetSize()
		{
			// Picks the default scale from the target width: 720 gives index 2 (50 %), 1280 gives
			// index 1 (33 %), any other width index 0 (25 %). Setting SelectedIndex also raises
			// SelectedIndexChanged when the index changes, so SetWindowSizes can run twice.
			int scale = 0;

			if (_mfi.TargetVideoResX == 720)
			{
				scale = 2;
			}
			else if (_mfi.TargetVideoResX == 1280)
			{
				scale = 1;
			}
			tscSize.SelectedIndex = scale;
			SetWindowSizes(scale);
		}

		/// <summary>
		/// Setzt Fenstergröße und Videobereich passend zur gewählten Skalierung.
		/// </summary>
		/// <param name="scale">Index für Prozentwert der Größe</param>
		private void SetWindowSizes(int scale)
		{
			//prozentuale Bestimmung der ganzen Anzeigengröße (inkl. Bilder-Toolstrip)
			int windowX = ((_mfi.TargetVideoResX / 100) * (_scale[scale]));
			int windowY = ((_mfi.TargetVideoResY / 100) * (_scale[scale]));
			Width = windowX + _diffX; //Anzeigen-X - Differenz zwischen beiden X
			Height = windowY + _diffY; //Anzeigen-Y - Differenz zwischen beiden Y

			tsbActive.DisplayStyle = (Width < 200 ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText);
			#region Video berechnen
			decimal RateX = (decimal)_mfi.TargetVideoResX / _mfi.Video.ResolutionX;
			decimal RateSource = (decimal)_mfi.Video.ResolutionX / _mfi.Video.ResolutionY;
			// The video height is the source height scaled by the target-to-source width ratio,
			// which keeps the source aspect ratio; a 1920x1080 source with a 1280 target gives
			// RateX 0.667 and calcY 720, and at 50 % integer division yields videoY 7 * 50 = 350.
			int calcY = (int)(_mfi.Video.ResolutionX / RateSource * RateX);
			int videoY = ((calcY / 100) * (_scale[scale]));
			pnlVideo.Width = windowX;
			pnlVideo.Height = videoY;
			pnlVideo.Top = (pnlScreen.Height - videoY) / 2;
			#endregion

			if (_objVideoWindow != null)
			{
				_objVideoWindow.SetWindowPosition(pnlVideo.ClientRectangle.Left, pnlVideo.ClientRectangle.Top, 
					pnlVideo.ClientRectangle.Width, pnlVideo.ClientRectangle.Height);
			}
		}
		#endregion

		public bool SetVideo(MediaFileInfo mfi)
		{
			_mfi = mfi;
			// Sizing comes first so pnlVideo already has its final size when OpenFile places the
			// video window in it.
			SetSize();
			return OpenFile(_mfi.SourceFile);
		}

		/// <summary>
		/// Open/Render a file
		/// </summary>
		/// <returns>A value indicating whether the file could be opened.</returns>
		private bool OpenFile(string filename)
		{
			// Any previous graph is released first, so reopening never leaves two graphs alive.
			CleanUp();

			try
			{
				_objFilterGraph = new FilgraphManager();
				_objFilterGraph.RenderFile(filename);
			}
			catch
			{
				return false;
			}

			_objBasicAudio = _objFilterGraph as IBasicAudio;

			// If the video window calls fail, the field is nulled and later resizes skip
			// positioning it.
			try
			{
				_objVideoWindow = _objFilterGraph as IVideoWindow;
				_objVideoWindow.Owner = (int)pnlVideo.Handle;
				_objVideoWindow.WindowStyle = (WS_CHILD | WS_CLIPCHILDREN);
				_objVideoWindow.SetWindowPosition(pnlVideo.ClientRectangle.Left, pnlVideo.ClientRectangle.Top, 
					pnlVideo.ClientRectangle.Width, pnlVideo.ClientRectangle.Height);
			}
			catch (System.Exception)
			{
				_objVideoWindow = null;
			}
			_objMediaEvent = _objFilterGraph as IMediaEvent;
			_objMediaEventEx = _objFilterGraph as IMediaEventEx;
			_objMediaEventEx.SetNotifyWindow((int)Handle, W_GRAPHNOTIFY, 0);
			_objMediaPosition = _objFilterGraph as IMediaPosition;
			_objMediaControl = _objFilterGraph as IMediaControl;

			// Pausing cues the graph so a frame is shown without playback running.
			_objMediaControl.Pause();
			try
			{
				// On the DirectShow volume scale of hundredths of a decibel, -10000 is silence; a
				// failure here is ignored.
				_objBasicAudio.Volume = -10000;
			}
			catch { }
			return true;
		}

		private void CleanUp()
		{
			// The graph is stopped, unhooked from this window and its video window hidden and
			// detached from pnlVideo before the references are dropped.
			if (_objMediaControl != null)
				_objMediaControl.Stop();
			if (_objMediaEventEx != null)
				_objMediaEventEx.SetNotifyWindow(0, 0, 0);
			if (_objVideoWindow != null)
			{
				_objVideoWindow.Visible = 0;
				_objVideoWindow.Owner = 0;
			}

			if (_objMediaControl != null) _objMediaControl = null;
			if (_objMediaPosition != null) _objMediaPosition = null;
			if (_objMediaEventEx != null) _objMediaEventEx = null;
			if (_objMediaEvent != null) _objMediaEvent = null;
			if (_objVideoWindow != null) _objVideoWindow = null;
			if (_objBasicAudio != null) _objBasicAudio = null;
			// The COM graph is released at once, so it lets go of its source file.
			if (_objFilterGraph != null && System.Runtime.InteropServices.Marshal.IsComObject(_objFilterGraph))
				System.Runtime.InteropServices.Marshal.ReleaseComObject(_objFilterGraph);
			if (_objFilterGraph != null) _objFilterGraph = null;
		}

		public void StartPreview()
		{
			// Runs the timer whether or not tsbActive is checked.
			tmrRefresh.Enabled = true;
		}

		public void StopPreview()
		{
			tmrRefresh.Enabled = false;
		}

		public void SetFrequency(int milliseconds)
		{
			tmrRefresh.Interval = milliseconds;
		}

		public void SetNewPos(int seconds)
		{
			// Ignores repeats, an inactive preview and a form without an open graph; the seek
			// itself waits for the next tick.
			if (_currentPos == seconds || !tsbActive.Checked || _objMediaPosition == null) return;
			_currentPos = seconds;
		}

		private void tscSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetWindowSizes(tscSize.SelectedIndex);
		}

		private void tsbActive_Click(object sender, System.EventArgs e)
		{
			tsbActive.Checked = !tsbActive.Checked;
			tmrRefresh.Enabled = tsbActive.Checked;
			if (!tsbActive.Checked)
			{
				Text = "Enkodierungsvorschau";
			}
		}

		private void tmrRefresh_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// Seeks to _currentPos seconds and shows the share of the duration in the title,
				// so 30 s of 120 s gives 25.0%; errors, such as no open graph, are swallowed.
				_objMediaPosition.CurrentPosition = _currentPos;
				double q = _objMediaPosition.CurrentPosition / _objMediaPosition.Duration * 100;
				Text = string.Format("{0:N1}% - Enkodierungsvorschau", q);
			}
			catch { }
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm));
			this.pnlVideo = new System.Windows.Forms.Panel();
			this.pnlScreen = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tscSize = new System.Windows.Forms.ToolStripComboBox();
			this.tssSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbActive = new System.Windows.Forms.ToolStripButton();
			this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
			this.pnlScreen.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlVideo
			// 
			this.pnlVideo.BackColor = System.Drawing.Color.Black;
			this.pnlVideo.Location = new System.Drawing.Point(0, 0);
			this.pnlVideo.Name = "pnlVideo";
			this.pnlVideo.Size = new System.Drawing.Size(320, 180);
			this.pnlVideo.TabIndex = 0;
			// 
			// pnlScreen
			// 
			this.pnlScreen.BackColor = System.Drawing.Color.Black;
			this.pnlScreen.Controls.Add(this.pnlVideo);
			this.pnlScreen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlScreen.Location = new System.Drawing.Point(0, 25);
			this.pnlScreen.Name = "pnlScreen";
			this.pnlScreen.Size = new System.Drawing.Size(320, 180);
			this.pnlScreen.TabIndex = 1;
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tscSize,
			this.tssSep1,
			this.tsbActive});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(320, 25);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tscSize
			// 
			this.tscSize.AutoSize = false;
			this.tscSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscSize.Items.AddRange(new object[] {
			"25 %",
			"33 %",
			"50 %",
			"66 %",
			"75 %",
			"100 %"});
			this.tscSize.Margin = new System.Windows.Forms.Padding(1, 2, 1, 0);
			this.tscSize.Name = "tscSize";
			this.tscSize.Size = new System.Drawing.Size(55, 21);
			this.tscSize.SelectedIndexChanged += new System.EventHandler(this.tscSize_SelectedIndexChanged);
			// 
			// tssSep1
			// 
			this.tssSep1.Name = "tssSep1";
			this.tssSep1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsbActive
			// 
			this.tsbActive.Checked = true;
			this.tsbActive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsbActive.Image = ((System.Drawing.Image)(resources.GetObject("tsbActive.Image")));
			this.tsbActive.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbActive.Name = "tsbActive";
			this.tsbActive.Size = new System.Drawing.Size(117, 22);
			this.tsbActive.Text = "Vorschau anzeigen";
			this.tsbActive.Click += new System.EventHandler(this.tsbActive_Click);
			// 
			// tmrRefresh
			// 
			this.tmrRefresh.Interval = 3000;
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
			// 
			// PreviewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(320, 205);
			this.Controls.Add(this.pnlScreen);
			this.Controls.Add(this.toolStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PreviewForm";
			this.Text = "Enkodierungsvorschau";
			this.Load += new System.EventHandler(this.PreviewForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewForm_FormClosing);
			this.pnlScreen.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
