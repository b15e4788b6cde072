/*
 * Edits the application's shared Settings in a modal dialog with three connection tabs, a video
 * processing tab and a playback tab. SettingsForm_Load copies every value from Settings into the
 * controls. btnOk_Click copies them back, saves with Settings.Save and closes with
 * DialogResult.OK, while Cancel closes without touching Settings. The browse buttons on the three
 * connection tabs share one handler per kind and pick their target text box by comparing sender
 * against the button fields. CheckFtpDir opens an FTP connection with the clicked tab's
 * credentials and searches the receiver's USB mount folders for a video directory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

namespace FENSALIO
{
    /// <summary>
    /// Einstellunsdialog
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each rbConnFs/rbConnFtp pair, and the 2 and 3 copies, sits in its own tab page, so
        /// WinForms unchecks the other button of a pair when one is clicked; Load still sets both
        /// sides from UseFs.
        /// </summary>
        private System.Windows.Forms.RadioButton rbConnFs;
        private System.Windows.Forms.RadioButton rbConnFtp;
        private System.Windows.Forms.TextBox txtFsPath;
        private System.Windows.Forms.Label lblFsPath;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnFsBrowse;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblIpAddress;
        private System.Windows.Forms.TextBox txtIpAdress;
        private System.Windows.Forms.TextBox txtFtpUser;
        private System.Windows.Forms.Label lblFtpUser;
        private System.Windows.Forms.TextBox txtFtpPassword;
        private System.Windows.Forms.Label lblFtpPassword;
        private System.Windows.Forms.TextBox txtFtpPath;
        private System.Windows.Forms.Label lblFtpPath;
        private System.Windows.Forms.Button btnFtpBrowse;
        private System.Windows.Forms.Button btnVlcBrowse;
        private System.Windows.Forms.TextBox txtVlcPath;
        private System.Windows.Forms.Label lblVlcPath;
        private System.Windows.Forms.Button btnTmpBrowse;
        private System.Windows.Forms.TextBox txtTmpPath;
        private System.Windows.Forms.Label lblTmpPath;
        private System.Windows.Forms.CheckBox chkClearTemp;
        private System.Windows.Forms.CheckBox chkUseTelnet;
        private System.Windows.Forms.NumericUpDown numPreviewLen;
        private System.Windows.Forms.Label lblPreviewLen;
        private System.Windows.Forms.Label lblPreviewSeconds;
        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tabConnection;
        private System.Windows.Forms.TabPage tabProcession;
        private System.Windows.Forms.TabPage tabPlay;
        private System.Windows.Forms.TextBox txtPlayerOptions1;
        private System.Windows.Forms.TextBox txtPlayerPath1;
        private System.Windows.Forms.TextBox txtPlayerDesc1;
        private System.Windows.Forms.Label lblPlayersInfo;
        private System.Windows.Forms.Button btnPlayerBrowse3;
        private System.Windows.Forms.Button btnPlayerBrowse2;
        private System.Windows.Forms.Button btnPlayerBrowse1;
        private System.Windows.Forms.Label lblPlayerOptions;
        private System.Windows.Forms.Label lblPlayerPath;
        private System.Windows.Forms.Label lblPlayerName;
        private System.Windows.Forms.TextBox txtPlayerOptions3;
        private System.Windows.Forms.TextBox txtPlayerOptions2;
        private System.Windows.Forms.TextBox txtPlayerPath3;
        private System.Windows.Forms.TextBox txtPlayerPath2;
        private System.Windows.Forms.TextBox txtPlayerDesc3;
        private System.Windows.Forms.TextBox txtPlayerDesc2;
        private System.Windows.Forms.Label lblFsInfo;
        private System.Windows.Forms.Label lblM3uInfo;
        private System.Windows.Forms.TabPage tabConnection2;
        private System.Windows.Forms.CheckBox chkUseTelnet2;
        private System.Windows.Forms.RadioButton rbConnFs2;
        private System.Windows.Forms.Label lblFtpPath2;
        private System.Windows.Forms.Button btnFtpBrowse2;
        private System.Windows.Forms.Label lblFsPath2;
        private System.Windows.Forms.RadioButton rbConnFtp2;
        private System.Windows.Forms.Label lblIpAddress2;
        private System.Windows.Forms.Button btnFsBrowse2;
        private System.Windows.Forms.TextBox txtFtpPassword2;
        private System.Windows.Forms.TextBox txtFsPath2;
        private System.Windows.Forms.Label lblFtpUser2;
        private System.Windows.Forms.TextBox txtFtpPath2;
        private System.Windows.Forms.TextBox txtFtpUser2;
        private System.Windows.Forms.TextBox txtIpAdress2;
        private System.Windows.Forms.Label lblFtpPassword2;
        private System.Windows.Forms.TabPage tabConnection3;
        private System.Windows.Forms.CheckBox chkUseTelnet3;
        private System.Windows.Forms.RadioButton rbConnFs3;
        private System.Windows.Forms.Label lblFtpPath3;
        private System.Windows.Forms.Button btnFtpBrowse3;
        private System.Windows.Forms.Label lblFsPath3;
        private System.Windows.Forms.RadioButton rbConnFtp3;
        private System.Windows.Forms.Label lblIpAddress3;
        private System.Windows.Forms.Button btnFsBrowse3;
        private System.Windows.Forms.TextBox txtFtpPassword3;
        private System.Windows.Forms.TextBox txtFsPath3;
        private System.Windows.Forms.Label lblFtpUser3;
        private System.Windows.Forms.TextBox txtFtpPath3;
        private System.Windows.Forms.TextBox txtFtpUser3;
        private System.Windows.Forms.TextBox txtIpAdress3;
        private System.Windows.Forms.Label lblFtpPassword3;
        /// <summary>
        /// Only connections 2 and 3 have an active checkbox; Load and OK never read or write
        /// IsActive for Connections[0].
        /// </summary>
        private System.Windows.Forms.CheckBox chkIsActive2;
        private System.Windows.Forms.CheckBox chkIsActive3;
        private System.Windows.Forms.CheckBox chkEncodeMultithreaded;
        private System.Windows.Forms.CheckBox chkEncodeHQ;
        private System.Windows.Forms.CheckBox chkEncodeSDinAVC;
        /// <summary>
        /// Bitrate spinners: the N rows hold Settings.BitratesNormal and the H rows hold
        /// BitratesHigh, and the column labels mark M as MPEG-2 and A as AVC. The array index order
        /// is 0 = PAL 16:9 MPEG-2, 1 = PAL 4:3 MPEG-2, 2 = PAL 16:9 AVC, 3 = PAL 4:3 AVC, 4 = 720p,
        /// 5 = 1080i, and each spinner allows 0 to 20000 in steps of 100.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numBitrateNA1080;
        private System.Windows.Forms.NumericUpDown numBitrateNA720;
        private System.Windows.Forms.NumericUpDown numBitrateNA43;
        private System.Windows.Forms.NumericUpDown numBitrateNA169;
        private System.Windows.Forms.NumericUpDown numBitrateNM43;
        private System.Windows.Forms.NumericUpDown numBitrateNM169;
        private System.Windows.Forms.Label lblBitrateA1080;
        private System.Windows.Forms.Label lblBitrateA720;
        private System.Windows.Forms.Label lblBitrateA43;
        private System.Windows.Forms.Label lblBitrateA169;
        private System.Windows.Forms.Label lblBitrateM43;
        private System.Windows.Forms.Label lblBitrateM169;
        private System.Windows.Forms.NumericUpDown numBitrateHA1080;
        private System.Windows.Forms.NumericUpDown numBitrateHA720;
        private System.Windows.Forms.NumericUpDown numBitrateHA43;
        private System.Windows.Forms.NumericUpDown numBitrateHA169;
        private System.Windows.Forms.NumericUpDown numBitrateHM43;
        private System.Windows.Forms.NumericUpDown numBitrateHM169;
        private System.Windows.Forms.Label lblBitratesHigh;
        private System.Windows.Forms.Label lblBitrates;
        private System.Windows.Forms.Label lblBitratesNormal;
        private System.Windows.Forms.CheckBox chkEncodingPreview;
        /// <summary>
        /// Filled at run time from Common.VideoScaler, so the stored index only has meaning against
        /// that array's order.
        /// </summary>
        private System.Windows.Forms.ComboBox cboScaler;
        private System.Windows.Forms.Label lblScaler;
        /// <summary>
        /// Five fixed entries from Niedrig to Hoch; Settings.EncoderPriority stores the index 0 to
        /// 4, not the text.
        /// </summary>
        private System.Windows.Forms.ComboBox cboEncoderPriority;
        private System.Windows.Forms.Label lblEncoderPriority;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SettingsForm()
        {
            // InitializeComponent must run first because it creates cboScaler and sets the
            // designer BackColor that the next line overrides.
            InitializeComponent();

            this.BackColor = Common.BackgroundColor;
            // The items must exist before Load runs, because Load assigns cboScaler.SelectedIndex
            // from Settings.Scaler and an index beyond the item count throws
            // ArgumentOutOfRangeException.
            cboScaler.Items.AddRange(Common.VideoScaler);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: creates every control, places them on the five tab pages and
        /// wires the click handlers. The browse buttons of tabs 2 and 3 are hooked to the same
        /// btnFsBrowse_Click and btnFtpBrowse_Click as tab 1, and all three player buttons go to
        /// btnPlayerBrowse_Click, so those handlers switch on sender. BeginInit/EndInit and
        /// Suspend/ResumeLayout bracket the property setup, so NumericUpDown values and layout are
        /// applied once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.rbConnFs = new System.Windows.Forms.RadioButton();
            this.rbConnFtp = new System.Windows.Forms.RadioButton();
            this.txtFsPath = new System.Windows.Forms.TextBox();
            this.lblFsPath = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnFsBrowse = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.txtIpAdress = new System.Windows.Forms.TextBox();
            this.txtFtpUser = new System.Windows.Forms.TextBox();
            this.lblFtpUser = new System.Windows.Forms.Label();
            this.txtFtpPassword = new System.Windows.Forms.TextBox();
            this.lblFtpPassword = new System.Windows.Forms.Label();
            this.txtFtpPath = new System.Windows.Forms.TextBox();
            this.lblFtpPath = new System.Windows.Forms.Label();
            this.btnFtpBrowse = new System.Windows.Forms.Button();
            this.chkUseTelnet = new System.Windows.Forms.CheckBox();
            this.numPreviewLen = new System.Windows.Forms.NumericUpDown();
            this.chkClearTemp = new System.Windows.Forms.CheckBox();
            this.btnTmpBrowse = new System.Windows.Forms.Button();
            this.btnVlcBrowse = new System.Windows.Forms.Button();
            this.txtTmpPath = new System.Windows.Forms.TextBox();
            this.lblTmpPath = new System.Windows.Forms.Label();
            this.txtVlcPath = new System.Windows.Forms.TextBox();
            this.lblPreviewSeconds = new System.Windows.Forms.Label();
            this.lblPreviewLen = new System.Windows.Forms.Label();
            this.lblVlcPath = new System.Windows.Forms.Label();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tabConnection = new System.Windows.Forms.TabPage();
            this.tabConnection2 = new System.Windows.Forms.TabPage();
            this.chkIsActive2 = new System.Windows.Forms.CheckBox();
            this.chkUseTelnet2 = new System.Windows.Forms.CheckBox();
            this.rbConnFs2 = new System.Windows.Forms.RadioButton();
            this.lblFtpPath2 = new System.Windows.Forms.Label();
            this.btnFtpBrowse2 = new System.Windows.Forms.Button();
            this.lblFsPath2 = new System.Windows.Forms.Label();
            this.rbConnFtp2 = new System.Windows.Forms.RadioButton();
            this.lblIpAddress2 = new System.Windows.Forms.Label();
            this.btnFsBrowse2 = new System.Windows.Forms.Button();
            this.txtFtpPassword2 = new System.Windows.Forms.TextBox();
            this.txtFsPath2 = new System.Windows.Forms.TextBox();
            this.lblFtpUser2 = new System.Windows.Forms.Label();
            this.txtFtpPath2 = new System.Windows.Forms.TextBox();
            this.txtFtpUser2 = new System.Windows.Forms.TextBox();
            this.txtIpAdress2 = new System.Windows.Forms.TextBox();
            this.lblFtpPassword2 = new System.Windows.Forms.Label();
            this.tabConnection3 = new System.Windows.Forms.TabPage();
            this.chkIsActive3 = new System.Windows.Forms.CheckBox();
            this.chkUseTelnet3 = new System.Windows.Forms.CheckBox();
            this.rbConnFs3 = new System.Windows.Forms.RadioButton();
            this.lblFtpPath3 = new System.Windows.Forms.Label();
            this.btnFtpBrowse3 = new System.Windows.Forms.Button();
            this.lblFsPath3 = new System.Windows.Forms.Label();
            this.rbConnFtp3 = new System.Windows.Forms.RadioButton();
            this.lblIpAddress3 = new System.Windows.Forms.Label();
            this.btnFsBrowse3 = new System.Windows.Forms.Button();
            this.txtFtpPassword3 = new System.Windows.Forms.TextBox();
            this.txtFsPath3 = new System.Windows.Forms.TextBox();
            this.lblFtpUser3 = new System.Windows.Forms.Label();
            this.txtFtpPath3 = new System.Windows.Forms.TextBox();
            this.txtFtpUser3 = new System.Windows.Forms.TextBox();
            this.txtIpAdress3 = new System.Windows.Forms.TextBox();
            this.lblFtpPassword3 = new System.Windows.Forms.Label();
            this.tabProcession = new System.Windows.Forms.TabPage();
            this.cboEncoderPriority = new System.Windows.Forms.ComboBox();
            this.cboScaler = new System.Windows.Forms.ComboBox();
            this.lblBitrateA1080 = new System.Windows.Forms.Label();
            this.lblBitrateA720 = new System.Windows.Forms.Label();
            this.lblBitrateA43 = new System.Windows.Forms.Label();
            this.lblBitrateA169 = new System.Windows.Forms.Label();
            this.lblBitrateM43 = new System.Windows.Forms.Label();
            this.lblBitrateM169 = new System.Windows.Forms.Label();
            this.numBitrateHA1080 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateNA1080 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateHA720 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateNA720 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateHA43 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateNA43 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateHA169 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateNA169 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateHM43 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateNM43 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateHM169 = new System.Windows.Forms.NumericUpDown();
            this.numBitrateNM169 = new System.Windows.Forms.NumericUpDown();
            this.chkEncodingPreview = new System.Windows.Forms.CheckBox();
            this.chkEncodeHQ = new System.Windows.Forms.CheckBox();
            this.chkEncodeSDinAVC = new System.Windows.Forms.CheckBox();
            this.chkEncodeMultithreaded = new System.Windows.Forms.CheckBox();
            this.lblBitratesHigh = new System.Windows.Forms.Label();
            this.lblBitrates = new System.Windows.Forms.Label();
            this.lblBitratesNormal = new System.Windows.Forms.Label();
            this.lblEncoderPriority = new System.Windows.Forms.Label();
            this.lblScaler = new System.Windows.Forms.Label();
            this.tabPlay = new System.Windows.Forms.TabPage();
            this.btnPlayerBrowse3 = new System.Windows.Forms.Button();
            this.btnPlayerBrowse2 = new System.Windows.Forms.Button();
            this.btnPlayerBrowse1 = new System.Windows.Forms.Button();
            this.lblPlayerOptions = new System.Windows.Forms.Label();
            this.lblPlayerPath = new System.Windows.Forms.Label();
            this.lblPlayerName = new System.Windows.Forms.Label();
            this.txtPlayerOptions3 = new System.Windows.Forms.TextBox();
            this.txtPlayerOptions2 = new System.Windows.Forms.TextBox();
            this.txtPlayerOptions1 = new System.Windows.Forms.TextBox();
            this.txtPlayerPath3 = new System.Windows.Forms.TextBox();
            this.txtPlayerPath2 = new System.Windows.Forms.TextBox();
            this.txtPlayerPath1 = new System.Windows.Forms.TextBox();
            this.txtPlayerDesc3 = new System.Windows.Forms.TextBox();
            this.txtPlayerDesc2 = new System.Windows.Forms.TextBox();
            this.txtPlayerDesc1 = new System.Windows.Forms.TextBox();
            this.lblM3uInfo = new System.Windows.Forms.Label();
            this.lblFsInfo = new System.Windows.Forms.Label();
            this.lblPlayersInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numPreviewLen)).BeginInit();
            this.tcSettings.SuspendLayout();
            this.tabConnection.SuspendLayout();
            this.tabConnection2.SuspendLayout();
            this.tabConnection3.SuspendLayout();
            this.tabProcession.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA1080)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA1080)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA720)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA720)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA169)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA169)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHM43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNM43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHM169)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNM169)).BeginInit();
            this.tabPlay.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbConnFs
            // 
            this.rbConnFs.AutoSize = true;
            this.rbConnFs.Checked = true;
            this.rbConnFs.Location = new System.Drawing.Point(6, 9);
            this.rbConnFs.Name = "rbConnFs";
            this.rbConnFs.Size = new System.Drawing.Size(389, 17);
            this.rbConnFs.TabIndex = 0;
            this.rbConnFs.TabStop = true;
            this.rbConnFs.Text = "Dateisystem verwenden (Festplatte ist direkt an den Rechner angeschlossen)";
            this.rbConnFs.UseVisualStyleBackColor = true;
            // 
            // rbConnFtp
            // 
            this.rbConnFtp.AutoSize = true;
            this.rbConnFtp.Location = new System.Drawing.Point(6, 62);
            this.rbConnFtp.Name = "rbConnFtp";
            this.rbConnFtp.Size = new System.Drawing.Size(313, 17);
            this.rbConnFtp.TabIndex = 4;
            this.rbConnFtp.Text = "FTP Verbindung verwenden (Verbindung über das Netzwerk)";
            this.rbConnFtp.UseVisualStyleBackColor = true;
            // 
            // txtFsPath
            // 
            this.txtFsPath.Location = new System.Drawing.Point(105, 31);
            this.txtFsPath.Name = "txtFsPath";
            this.txtFsPath.Size = new System.Drawing.Size(300, 20);
            this.txtFsPath.TabIndex = 2;
            // 
            // lblFsPath
            // 
            this.lblFsPath.AutoSize = true;
            this.lblFsPath.Location = new System.Drawing.Point(23, 34);
            this.lblFsPath.Name = "lblFsPath";
            this.lblFsPath.Size = new System.Drawing.Size(32, 13);
            this.lblFsPath.TabIndex = 1;
            this.lblFsPath.Text = "Pfad:";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(386, 315);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnFsBrowse
            // 
            this.btnFsBrowse.Location = new System.Drawing.Point(411, 29);
            this.btnFsBrowse.Name = "btnFsBrowse";
            this.btnFsBrowse.Size = new System.Drawing.Size(25, 23);
            this.btnFsBrowse.TabIndex = 3;
            this.btnFsBrowse.Text = "...";
            this.btnFsBrowse.UseVisualStyleBackColor = true;
            this.btnFsBrowse.Click += new System.EventHandler(this.btnFsBrowse_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(305, 315);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Location = new System.Drawing.Point(23, 87);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(61, 13);
            this.lblIpAddress.TabIndex = 5;
            this.lblIpAddress.Text = "IP-Adresse:";
            // 
            // txtIpAdress
            // 
            this.txtIpAdress.Location = new System.Drawing.Point(105, 84);
            this.txtIpAdress.Name = "txtIpAdress";
            this.txtIpAdress.Size = new System.Drawing.Size(101, 20);
            this.txtIpAdress.TabIndex = 6;
            // 
            // txtFtpUser
            // 
            this.txtFtpUser.Location = new System.Drawing.Point(105, 108);
            this.txtFtpUser.Name = "txtFtpUser";
            this.txtFtpUser.Size = new System.Drawing.Size(101, 20);
            this.txtFtpUser.TabIndex = 8;
            // 
            // lblFtpUser
            // 
            this.lblFtpUser.AutoSize = true;
            this.lblFtpUser.Location = new System.Drawing.Point(23, 111);
            this.lblFtpUser.Name = "lblFtpUser";
            this.lblFtpUser.Size = new System.Drawing.Size(78, 13);
            this.lblFtpUser.TabIndex = 7;
            this.lblFtpUser.Text = "Benutzername:";
            // 
            // txtFtpPassword
            // 
            this.txtFtpPassword.Location = new System.Drawing.Point(105, 132);
            this.txtFtpPassword.Name = "txtFtpPassword";
            this.txtFtpPassword.Size = new System.Drawing.Size(101, 20);
            this.txtFtpPassword.TabIndex = 10;
            // 
            // lblFtpPassword
            // 
            this.lblFtpPassword.AutoSize = true;
            this.lblFtpPassword.Location = new System.Drawing.Point(23, 135);
            this.lblFtpPassword.Name = "lblFtpPassword";
            this.lblFtpPassword.Size = new System.Drawing.Size(53, 13);
            this.lblFtpPassword.TabIndex = 9;
            this.lblFtpPassword.Text = "Passwort:";
            // 
            // txtFtpPath
            // 
            this.txtFtpPath.Location = new System.Drawing.Point(105, 156);
            this.txtFtpPath.Name = "txtFtpPath";
            this.txtFtpPath.Size = new System.Drawing.Size(257, 20);
            this.txtFtpPath.TabIndex = 12;
            // 
            // lblFtpPath
            // 
            this.lblFtpPath.AutoSize = true;
            this.lblFtpPath.Location = new System.Drawing.Point(23, 159);
            this.lblFtpPath.Name = "lblFtpPath";
            this.lblFtpPath.Size = new System.Drawing.Size(32, 13);
            this.lblFtpPath.TabIndex = 11;
            this.lblFtpPath.Text = "Pfad:";
            // 
            // btnFtpBrowse
            // 
            this.btnFtpBrowse.Location = new System.Drawing.Point(368, 154);
            this.btnFtpBrowse.Name = "btnFtpBrowse";
            this.btnFtpBrowse.Size = new System.Drawing.Size(68, 23);
            this.btnFtpBrowse.TabIndex = 13;
            this.btnFtpBrowse.Text = "Ermitteln";
            this.btnFtpBrowse.UseVisualStyleBackColor = true;
            this.btnFtpBrowse.Click += new System.EventHandler(this.btnFtpBrowse_Click);
            // 
            // chkUseTelnet
            // 
            this.chkUseTelnet.AutoSize = true;
            this.chkUseTelnet.Location = new System.Drawing.Point(26, 181);
            this.chkUseTelnet.Name = "chkUseTelnet";
            this.chkUseTelnet.Size = new System.Drawing.Size(286, 17);
            this.chkUseTelnet.TabIndex = 14;
            this.chkUseTelnet.Text = "Telnet zum einlesen der Verzeichnisstruktur verwenden";
            this.chkUseTelnet.UseVisualStyleBackColor = true;
            // 
            // numPreviewLen
            // 
            this.numPreviewLen.Location = new System.Drawing.Point(110, 79);
            this.numPreviewLen.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numPreviewLen.Name = "numPreviewLen";
            this.numPreviewLen.Size = new System.Drawing.Size(46, 20);
            this.numPreviewLen.TabIndex = 8;
            // 
            // chkClearTemp
            // 
            this.chkClearTemp.AutoSize = true;
            this.chkClearTemp.Location = new System.Drawing.Point(110, 56);
            this.chkClearTemp.Name = "chkClearTemp";
            this.chkClearTemp.Size = new System.Drawing.Size(238, 17);
            this.chkClearTemp.TabIndex = 6;
            this.chkClearTemp.Text = "Temporärdateien nach Fertigstellung löschen";
            this.chkClearTemp.UseVisualStyleBackColor = true;
            // 
            // btnTmpBrowse
            // 
            this.btnTmpBrowse.Location = new System.Drawing.Point(411, 31);
            this.btnTmpBrowse.Name = "btnTmpBrowse";
            this.btnTmpBrowse.Size = new System.Drawing.Size(25, 23);
            this.btnTmpBrowse.TabIndex = 5;
            this.btnTmpBrowse.Text = "...";
            this.btnTmpBrowse.UseVisualStyleBackColor = true;
            this.btnTmpBrowse.Click += new System.EventHandler(this.btnTmpBrowse_Click);
            // 
            // btnVlcBrowse
            // 
            this.btnVlcBrowse.Location = new System.Drawing.Point(411, 8);
            this.btnVlcBrowse.Name = "btnVlcBrowse";
            this.btnVlcBrowse.Size = new System.Drawing.Size(25, 23);
            this.btnVlcBrowse.TabIndex = 2;
            this.btnVlcBrowse.Text = "...";
            this.btnVlcBrowse.UseVisualStyleBackColor = true;
            this.btnVlcBrowse.Click += new System.EventHandler(this.btnVlcBrowse_Click);
            // 
            // txtTmpPath
            // 
            this.txtTmpPath.Location = new System.Drawing.Point(110, 33);
            this.txtTmpPath.Name = "txtTmpPath";
            this.txtTmpPath.Size = new System.Drawing.Size(295, 20);
            this.txtTmpPath.TabIndex = 4;
            // 
            // lblTmpPath
            // 
            this.lblTmpPath.AutoSize = true;
            this.lblTmpPath.Location = new System.Drawing.Point(3, 36);
            this.lblTmpPath.Name = "lblTmpPath";
            this.lblTmpPath.Size = new System.Drawing.Size(90, 13);
            this.lblTmpPath.TabIndex = 3;
            this.lblTmpPath.Text = "Temporärdateien:";
            // 
            // txtVlcPath
            // 
            this.txtVlcPath.Location = new System.Drawing.Point(110, 10);
            this.txtVlcPath.Name = "txtVlcPath";
            this.txtVlcPath.Size = new System.Drawing.Size(295, 20);
            this.txtVlcPath.TabIndex = 1;
            // 
            // lblPreviewSeconds
            // 
            this.lblPreviewSeconds.AutoSize = true;
            this.lblPreviewSeconds.Location = new System.Drawing.Point(162, 81);
            this.lblPreviewSeconds.Name = "lblPreviewSeconds";
            this.lblPreviewSeconds.Size = new System.Drawing.Size(56, 13);
            this.lblPreviewSeconds.TabIndex = 9;
            this.lblPreviewSeconds.Text = "Sekunden";
            // 
            // lblPreviewLen
            // 
            this.lblPreviewLen.AutoSize = true;
            this.lblPreviewLen.Location = new System.Drawing.Point(3, 81);
            this.lblPreviewLen.Name = "lblPreviewLen";
            this.lblPreviewLen.Size = new System.Drawing.Size(81, 13);
            this.lblPreviewLen.TabIndex = 7;
            this.lblPreviewLen.Text = "Vorschaulänge:";
            // 
            // lblVlcPath
            // 
            this.lblVlcPath.AutoSize = true;
            this.lblVlcPath.Location = new System.Drawing.Point(3, 13);
            this.lblVlcPath.Name = "lblVlcPath";
            this.lblVlcPath.Size = new System.Drawing.Size(76, 13);
            this.lblVlcPath.TabIndex = 0;
            this.lblVlcPath.Text = "Pfad von VLC:";
            // 
            // tcSettings
            // 
            this.tcSettings.Controls.Add(this.tabConnection);
            this.tcSettings.Controls.Add(this.tabConnection2);
            this.tcSettings.Controls.Add(this.tabConnection3);
            this.tcSettings.Controls.Add(this.tabProcession);
            this.tcSettings.Controls.Add(this.tabPlay);
            this.tcSettings.Location = new System.Drawing.Point(9, 9);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(452, 300);
            this.tcSettings.TabIndex = 0;
            // 
            // tabConnection
            // 
            this.tabConnection.Controls.Add(this.chkUseTelnet);
            this.tabConnection.Controls.Add(this.rbConnFs);
            this.tabConnection.Controls.Add(this.lblFtpPath);
            this.tabConnection.Controls.Add(this.btnFtpBrowse);
            this.tabConnection.Controls.Add(this.lblFsPath);
            this.tabConnection.Controls.Add(this.rbConnFtp);
            this.tabConnection.Controls.Add(this.lblIpAddress);
            this.tabConnection.Controls.Add(this.btnFsBrowse);
            this.tabConnection.Controls.Add(this.txtFtpPassword);
            this.tabConnection.Controls.Add(this.txtFsPath);
            this.tabConnection.Controls.Add(this.lblFtpUser);
            this.tabConnection.Controls.Add(this.txtFtpPath);
            this.tabConnection.Controls.Add(this.txtFtpUser);
            this.tabConnection.Controls.Add(this.txtIpAdress);
            this.tabConnection.Controls.Add(this.lblFtpPassword);
            this.tabConnection.Location = new System.Drawing.Point(4, 22);
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.Padding = new System.Windows.Forms.Padding(3);
            this.tabConnection.Size = new System.Drawing.Size(444, 274);
            this.tabConnection.TabIndex = 0;
            this.tabConnection.Text = "Verbindung";
            this.tabConnection.UseVisualStyleBackColor = true;
            // 
            // tabConnection2
            // 
            this.tabConnection2.Controls.Add(this.chkIsActive2);
            this.tabConnection2.Controls.Add(this.chkUseTelnet2);
            this.tabConnection2.Controls.Add(this.rbConnFs2);
            this.tabConnection2.Controls.Add(this.lblFtpPath2);
            this.tabConnection2.Controls.Add(this.btnFtpBrowse2);
            this.tabConnection2.Controls.Add(this.lblFsPath2);
            this.tabConnection2.Controls.Add(this.rbConnFtp2);
            this.tabConnection2.Controls.Add(this.lblIpAddress2);
            this.tabConnection2.Controls.Add(this.btnFsBrowse2);
            this.tabConnection2.Controls.Add(this.txtFtpPassword2);
            this.tabConnection2.Controls.Add(this.txtFsPath2);
            this.tabConnection2.Controls.Add(this.lblFtpUser2);
            this.tabConnection2.Controls.Add(this.txtFtpPath2);
            this.tabConnection2.Controls.Add(this.txtFtpUser2);
            this.tabConnection2.Controls.Add(this.txtIpAdress2);
            this.tabConnection2.Controls.Add(this.lblFtpPassword2);
            this.tabConnection2.Location = new System.Drawing.Point(4, 22);
            this.tabConnection2.Name = "tabConnection2";
            this.tabConnection2.Padding = new System.Windows.Forms.Padding(3);
            this.tabConnection2.Size = new System.Drawing.Size(444, 274);
            this.tabConnection2.TabIndex = 1;
            this.tabConnection2.Text = "Verbindung 2";
            this.tabConnection2.UseVisualStyleBackColor = true;
            // 
            // chkIsActive2
            // 
            this.chkIsActive2.AutoSize = true;
            this.chkIsActive2.Location = new System.Drawing.Point(6, 220);
            this.chkIsActive2.Name = "chkIsActive2";
            this.chkIsActive2.Size = new System.Drawing.Size(112, 17);
            this.chkIsActive2.TabIndex = 15;
            this.chkIsActive2.Text = "Verbindung aktiv?";
            this.chkIsActive2.UseVisualStyleBackColor = true;
            // 
            // chkUseTelnet2
            // 
            this.chkUseTelnet2.AutoSize = true;
            this.chkUseTelnet2.Location = new System.Drawing.Point(26, 181);
            this.chkUseTelnet2.Name = "chkUseTelnet2";
            this.chkUseTelnet2.Size = new System.Drawing.Size(286, 17);
            this.chkUseTelnet2.TabIndex = 14;
            this.chkUseTelnet2.Text = "Telnet zum einlesen der Verzeichnisstruktur verwenden";
            this.chkUseTelnet2.UseVisualStyleBackColor = true;
            // 
            // rbConnFs2
            // 
            this.rbConnFs2.AutoSize = true;
            this.rbConnFs2.Checked = true;
            this.rbConnFs2.Location = new System.Drawing.Point(6, 9);
            this.rbConnFs2.Name = "rbConnFs2";
            this.rbConnFs2.Size = new System.Drawing.Size(389, 17);
            this.rbConnFs2.TabIndex = 0;
            this.rbConnFs2.TabStop = true;
            this.rbConnFs2.Text = "Dateisystem verwenden (Festplatte ist direkt an den Rechner angeschlossen)";
            this.rbConnFs2.UseVisualStyleBackColor = true;
            // 
            // lblFtpPath2
            // 
            this.lblFtpPath2.AutoSize = true;
            this.lblFtpPath2.Location = new System.Drawing.Point(23, 159);
            this.lblFtpPath2.Name = "lblFtpPath2";
            this.lblFtpPath2.Size = new System.Drawing.Size(32, 13);
            this.lblFtpPath2.TabIndex = 11;
            this.lblFtpPath2.Text = "Pfad:";
            // 
            // btnFtpBrowse2
            // 
            this.btnFtpBrowse2.Location = new System.Drawing.Point(368, 154);
            this.btnFtpBrowse2.Name = "btnFtpBrowse2";
            this.btnFtpBrowse2.Size = new System.Drawing.Size(68, 23);
            this.btnFtpBrowse2.TabIndex = 13;
            this.btnFtpBrowse2.Text = "Ermitteln";
            this.btnFtpBrowse2.UseVisualStyleBackColor = true;
            this.btnFtpBrowse2.Click += new System.EventHandler(this.btnFtpBrowse_Click);
            // 
            // lblFsPath2
            // 
            this.lblFsPath2.AutoSize = true;
            this.lblFsPath2.Location = new System.Drawing.Point(23, 34);
            this.lblFsPath2.Name = "lblFsPath2";
            this.lblFsPath2.Size = new System.Drawing.Size(32, 13);
            this.lblFsPath2.TabIndex = 1;
            this.lblFsPath2.Text = "Pfad:";
            // 
            // rbConnFtp2
            // 
            this.rbConnFtp2.AutoSize = true;
            this.rbConnFtp2.Location = new System.Drawing.Point(6, 62);
            this.rbConnFtp2.Name = "rbConnFtp2";
            this.rbConnFtp2.Size = new System.Drawing.Size(313, 17);
            this.rbConnFtp2.TabIndex = 4;
            this.rbConnFtp2.Text = "FTP Verbindung verwenden (Verbindung über das Netzwerk)";
            this.rbConnFtp2.UseVisualStyleBackColor = true;
            // 
            // lblIpAddress2
            // 
            this.lblIpAddress2.AutoSize = true;
            this.lblIpAddress2.Location = new System.Drawing.Point(23, 87);
            this.lblIpAddress2.Name = "lblIpAddress2";
            this.lblIpAddress2.Size = new System.Drawing.Size(61, 13);
            this.lblIpAddress2.TabIndex = 5;
            this.lblIpAddress2.Text = "IP-Adresse:";
            // 
            // btnFsBrowse2
            // 
            this.btnFsBrowse2.Location = new System.Drawing.Point(411, 29);
            this.btnFsBrowse2.Name = "btnFsBrowse2";
            this.btnFsBrowse2.Size = new System.Drawing.Size(25, 23);
            this.btnFsBrowse2.TabIndex = 3;
            this.btnFsBrowse2.Text = "...";
            this.btnFsBrowse2.UseVisualStyleBackColor = true;
            this.btnFsBrowse2.Click += new System.EventHandler(this.btnFsBrowse_Click);
            // 
            // txtFtpPassword2
            // 
            this.txtFtpPassword2.Location = new System.Drawing.Point(105, 132);
            this.txtFtpPassword2.Name = "txtFtpPassword2";
            this.txtFtpPassword2.Size = new System.Drawing.Size(101, 20);
            this.txtFtpPassword2.TabIndex = 10;
            // 
            // txtFsPath2
            // 
            this.txtFsPath2.Location = new System.Drawing.Point(105, 31);
            this.txtFsPath2.Name = "txtFsPath2";
            this.txtFsPath2.Size = new System.Drawing.Size(300, 20);
            this.txtFsPath2.TabIndex = 2;
            // 
            // lblFtpUser2
            // 
            this.lblFtpUser2.AutoSize = true;
            this.lblFtpUser2.Location = new System.Drawing.Point(23, 111);
            this.lblFtpUser2.Name = "lblFtpUser2";
            this.lblFtpUser2.Size = new System.Drawing.Size(78, 13);
            this.lblFtpUser2.TabIndex = 7;
            this.lblFtpUser2.Text = "Benutzername:";
            // 
            // txtFtpPath2
            // 
            this.txtFtpPath2.Location = new System.Drawing.Point(105, 156);
            this.txtFtpPath2.Name = "txtFtpPath2";
            this.txtFtpPath2.Size = new System.Drawing.Size(257, 20);
            this.txtFtpPath2.TabIndex = 12;
            // 
            // txtFtpUser2
            // 
            this.txtFtpUser2.Location = new System.Drawing.Point(105, 108);
            this.txtFtpUser2.Name = "txtFtpUser2";
            this.txtFtpUser2.Size = new System.Drawing.Size(101, 20);
            this.txtFtpUser2.TabIndex = 8;
            // 
            // txtIpAdress2
            // 
            this.txtIpAdress2.Location = new System.Drawing.Point(105, 84);
            this.txtIpAdress2.Name = "txtIpAdress2";
            this.txtIpAdress2.Size = new System.Drawing.Size(101, 20);
            this.txtIpAdress2.TabIndex = 6;
            // 
            // lblFtpPassword2
            // 
            this.lblFtpPassword2.AutoSize = true;
            this.lblFtpPassword2.Location = new System.Drawing.Point(23, 135);
            this.lblFtpPassword2.Name = "lblFtpPassword2";
            this.lblFtpPassword2.Size = new System.Drawing.Size(53, 13);
            this.lblFtpPassword2.TabIndex = 9;
            this.lblFtpPassword2.Text = "Passwort:";
            // 
            // tabConnection3
            // 
            this.tabConnection3.Controls.Add(this.chkIsActive3);
            this.tabConnection3.Controls.Add(this.chkUseTelnet3);
            this.tabConnection3.Controls.Add(this.rbConnFs3);
            this.tabConnection3.Controls.Add(this.lblFtpPath3);
            this.tabConnection3.Controls.Add(this.btnFtpBrowse3);
            this.tabConnection3.Controls.Add(this.lblFsPath3);
            this.tabConnection3.Controls.Add(this.rbConnFtp3);
            this.tabConnection3.Controls.Add(this.lblIpAddress3);
            this.tabConnection3.Controls.Add(this.btnFsBrowse3);
            this.tabConnection3.Controls.Add(this.txtFtpPassword3);
            this.tabConnection3.Controls.Add(this.txtFsPath3);
            this.tabConnection3.Controls.Add(this.lblFtpUser3);
            this.tabConnection3.Controls.Add(this.txtFtpPath3);
            this.tabConnection3.Controls.Add(this.txtFtpUser3);
            this.tabConnection3.Controls.Add(this.txtIpAdress3);
            this.tabConnection3.Controls.Add(this.lblFtpPassword3);
            this.tabConnection3.Location = new System.Drawing.Point(4, 22);
            this.tabConnection3.Name = "tabConnection3";
            this.tabConnection3.Padding = new System.Windows.Forms.Padding(3);
            this.tabConnection3.Size = new System.Drawing.Size(444, 274);
            this.tabConnection3.TabIndex = 2;
            this.tabConnection3.Text = "Verbindung 3";
            this.tabConnection3.UseVisualStyleBackColor = true;
            // 
            // chkIsActive3
            // 
            this.chkIsActive3.AutoSize = true;
            this.chkIsActive3.Location = new System.Drawing.Point(6, 220);
            this.chkIsActive3.Name = "chkIsActive3";
            this.chkIsActive3.Size = new System.Drawing.Size(112, 17);
            this.chkIsActive3.TabIndex = 15;
            this.chkIsActive3.Text = "Verbindung aktiv?";
            this.chkIsActive3.UseVisualStyleBackColor = true;
            // 
            // chkUseTelnet3
            // 
            this.chkUseTelnet3.AutoSize = true;
            this.chkUseTelnet3.Location = new System.Drawing.Point(26, 181);
            this.chkUseTelnet3.Name = "chkUseTelnet3";
            this.chkUseTelnet3.Size = new System.Drawing.Size(286, 17);
            this.chkUseTelnet3.TabIndex = 14;
            this.chkUseTelnet3.Text = "Telnet zum einlesen der Verzeichnisstruktur verwenden";
            this.chkUseTelnet3.UseVisualStyleBackColor = true;
            // 
            // rbConnFs3
            // 
            this.rbConnFs3.AutoSize = true;
            this.rbConnFs3.Checked = true;
            this.rbConnFs3.Location = new System.Drawing.Point(6, 9);
            this.rbConnFs3.Name = "rbConnFs3";
            this.rbConnFs3.Size = new System.Drawing.Size(389, 17);
            this.rbConnFs3.TabIndex = 0;
            this.rbConnFs3.TabStop = true;
            this.rbConnFs3.Text = "Dateisystem verwenden (Festplatte ist direkt an den Rechner angeschlossen)";
            this.rbConnFs3.UseVisualStyleBackColor = true;
            // 
            // lblFtpPath3
            // 
            this.lblFtpPath3.AutoSize = true;
            this.lblFtpPath3.Location = new System.Drawing.Point(23, 159);
            this.lblFtpPath3.Name = "lblFtpPath3";
            this.lblFtpPath3.Size = new System.Drawing.Size(32, 13);
            this.lblFtpPath3.TabIndex = 11;
            this.lblFtpPath3.Text = "Pfad:";
            // 
            // btnFtpBrowse3
            // 
            this.btnFtpBrowse3.Location = new System.Drawing.Point(368, 154);
            this.btnFtpBrowse3.Name = "btnFtpBrowse3";
            this.btnFtpBrowse3.Size = new System.Drawing.Size(68, 23);
            this.btnFtpBrowse3.TabIndex = 13;
            this.btnFtpBrowse3.Text = "Ermitteln";
            this.btnFtpBrowse3.UseVisualStyleBackColor = true;
            this.btnFtpBrowse3.Click += new System.EventHandler(this.btnFtpBrowse_Click);
            // 
            // lblFsPath3
            // 
            this.lblFsPath3.AutoSize = true;
            this.lblFsPath3.Location = new System.Drawing.Point(23, 34);
            this.lblFsPath3.Name = "lblFsPath3";
            this.lblFsPath3.Size = new System.Drawing.Size(32, 13);
            this.lblFsPath3.TabIndex = 1;
            this.lblFsPath3.Text = "Pfad:";
            // 
            // rbConnFtp3
            // 
            this.rbConnFtp3.AutoSize = true;
            this.rbConnFtp3.Location = new System.Drawing.Point(6, 62);
            this.rbConnFtp3.Name = "rbConnFtp3";
            this.rbConnFtp3.Size = new System.Drawing.Size(313, 17);
            this.rbConnFtp3.TabIndex = 4;
            this.rbConnFtp3.Text = "FTP Verbindung verwenden (Verbindung über das Netzwerk)";
            this.rbConnFtp3.UseVisualStyleBackColor = true;
            // 
            // lblIpAddress3
            // 
            this.lblIpAddress3.AutoSize = true;
            this.lblIpAddress3.Location = new System.Drawing.Point(23, 87);
            this.lblIpAddress3.Name = "lblIpAddress3";
            this.lblIpAddress3.Size = new System.Drawing.Size(61, 13);
            this.lblIpAddress3.TabIndex = 5;
            this.lblIpAddress3.Text = "IP-Adresse:";
            // 
            // btnFsBrowse3
            // 
            this.btnFsBrowse3.Location = new System.Drawing.Point(411, 29);
            this.btnFsBrowse3.Name = "btnFsBrowse3";
            this.btnFsBrowse3.Size = new System.Drawing.Size(25, 23);
            this.btnFsBrowse3.TabIndex = 3;
            this.btnFsBrowse3.Text = "...";
            this.btnFsBrowse3.UseVisualStyleBackColor = true;
            this.btnFsBrowse3.Click += new System.EventHandler(this.btnFsBrowse_Click);
            // 
            // txtFtpPassword3
            // 
            this.txtFtpPassword3.Location = new System.Drawing.Point(105, 132);
            this.txtFtpPassword3.Name = "txtFtpPassword3";
            this.txtFtpPassword3.Size = new System.Drawing.Size(101, 20);
            this.txtFtpPassword3.TabIndex = 10;
            // 
            // txtFsPath3
            // 
            this.txtFsPath3.Location = new System.Drawing.Point(105, 31);
            this.txtFsPath3.Name = "txtFsPath3";
            this.txtFsPath3.Size = new System.Drawing.Size(300, 20);
            this.txtFsPath3.TabIndex = 2;
            // 
            // lblFtpUser3
            // 
            this.lblFtpUser3.AutoSize = true;
            this.lblFtpUser3.Location = new System.Drawing.Point(23, 111);
            this.lblFtpUser3.Name = "lblFtpUser3";
            this.lblFtpUser3.Size = new System.Drawing.Size(78, 13);
            this.lblFtpUser3.TabIndex = 7;
            this.lblFtpUser3.Text = "Benutzername:";
            // 
            // txtFtpPath3
            // 
            this.txtFtpPath3.Location = new System.Drawing.Point(105, 156);
            this.txtFtpPath3.Name = "txtFtpPath3";
            this.txtFtpPath3.Size = new System.Drawing.Size(257, 20);
            this.txtFtpPath3.TabIndex = 12;
            // 
            // txtFtpUser3
            // 
            this.txtFtpUser3.Location = new System.Drawing.Point(105, 108);
            this.txtFtpUser3.Name = "txtFtpUser3";
            this.txtFtpUser3.Size = new System.Drawing.Size(101, 20);
            this.txtFtpUser3.TabIndex = 8;
            // 
            // txtIpAdress3
            // 
            this.txtIpAdress3.Location = new System.Drawing.Point(105, 84);
            this.txtIpAdress3.Name = "txtIpAdress3";
            this.txtIpAdress3.Size = new System.Drawing.Size(101, 20);
            this.txtIpAdress3.TabIndex = 6;
            // 
            // lblFtpPassword3
            // 
            this.lblFtpPassword3.AutoSize = true;
            this.lblFtpPassword3.Location = new System.Drawing.Point(23, 135);
            this.lblFtpPassword3.Name = "lblFtpPassword3";
            this.lblFtpPassword3.Size = new System.Drawing.Size(53, 13);
            this.lblFtpPassword3.TabIndex = 9;
            this.lblFtpPassword3.Text = "Passwort:";
            // 
            // tabProcession
            // 
            this.tabProcession.Controls.Add(this.cboEncoderPriority);
            this.tabProcession.Controls.Add(this.cboScaler);
            this.tabProcession.Controls.Add(this.lblBitrateA1080);
            this.tabProcession.Controls.Add(this.lblBitrateA720);
            this.tabProcession.Controls.Add(this.lblBitrateA43);
            this.tabProcession.Controls.Add(this.lblBitrateA169);
            this.tabProcession.Controls.Add(this.lblBitrateM43);
            this.tabProcession.Controls.Add(this.lblBitrateM169);
            this.tabProcession.Controls.Add(this.numBitrateHA1080);
            this.tabProcession.Controls.Add(this.numBitrateNA1080);
            this.tabProcession.Controls.Add(this.numBitrateHA720);
            this.tabProcession.Controls.Add(this.numBitrateNA720);
            this.tabProcession.Controls.Add(this.numBitrateHA43);
            this.tabProcession.Controls.Add(this.numBitrateNA43);
            this.tabProcession.Controls.Add(this.numBitrateHA169);
            this.tabProcession.Controls.Add(this.numBitrateNA169);
            this.tabProcession.Controls.Add(this.numBitrateHM43);
            this.tabProcession.Controls.Add(this.numBitrateNM43);
            this.tabProcession.Controls.Add(this.numBitrateHM169);
            this.tabProcession.Controls.Add(this.numBitrateNM169);
            this.tabProcession.Controls.Add(this.numPreviewLen);
            this.tabProcession.Controls.Add(this.lblVlcPath);
            this.tabProcession.Controls.Add(this.chkEncodingPreview);
            this.tabProcession.Controls.Add(this.chkEncodeHQ);
            this.tabProcession.Controls.Add(this.chkEncodeSDinAVC);
            this.tabProcession.Controls.Add(this.chkEncodeMultithreaded);
            this.tabProcession.Controls.Add(this.chkClearTemp);
            this.tabProcession.Controls.Add(this.lblBitratesHigh);
            this.tabProcession.Controls.Add(this.lblBitrates);
            this.tabProcession.Controls.Add(this.lblBitratesNormal);
            this.tabProcession.Controls.Add(this.lblEncoderPriority);
            this.tabProcession.Controls.Add(this.lblScaler);
            this.tabProcession.Controls.Add(this.lblPreviewLen);
            this.tabProcession.Controls.Add(this.btnTmpBrowse);
            this.tabProcession.Controls.Add(this.lblPreviewSeconds);
            this.tabProcession.Controls.Add(this.btnVlcBrowse);
            this.tabProcession.Controls.Add(this.txtVlcPath);
            this.tabProcession.Controls.Add(this.txtTmpPath);
            this.tabProcession.Controls.Add(this.lblTmpPath);
            this.tabProcession.Location = new System.Drawing.Point(4, 22);
            this.tabProcession.Name = "tabProcession";
            this.tabProcession.Padding = new System.Windows.Forms.Padding(3);
            this.tabProcession.Size = new System.Drawing.Size(444, 274);
            this.tabProcession.TabIndex = 3;
            this.tabProcession.Text = "Videobearbeitung";
            this.tabProcession.UseVisualStyleBackColor = true;
            // 
            // cboEncoderPriority
            // 
            this.cboEncoderPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoderPriority.FormattingEnabled = true;
            this.cboEncoderPriority.Items.AddRange(new object[] {
            "Niedrig",
            "Unter Normal",
            "Normal",
            "Über Normal",
            "Hoch"});
            this.cboEncoderPriority.Location = new System.Drawing.Point(110, 128);
            this.cboEncoderPriority.Name = "cboEncoderPriority";
            this.cboEncoderPriority.Size = new System.Drawing.Size(126, 21);
            this.cboEncoderPriority.TabIndex = 13;
            // 
            // cboScaler
            // 
            this.cboScaler.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboScaler.FormattingEnabled = true;
            this.cboScaler.Location = new System.Drawing.Point(110, 104);
            this.cboScaler.MaxDropDownItems = 11;
            this.cboScaler.Name = "cboScaler";
            this.cboScaler.Size = new System.Drawing.Size(295, 21);
            this.cboScaler.TabIndex = 11;
            // 
            // lblBitrateA1080
            // 
            this.lblBitrateA1080.Location = new System.Drawing.Point(381, 194);
            this.lblBitrateA1080.Name = "lblBitrateA1080";
            this.lblBitrateA1080.Size = new System.Drawing.Size(52, 29);
            this.lblBitrateA1080.TabIndex = 24;
            this.lblBitrateA1080.Text = "1080i AVC";
            this.lblBitrateA1080.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBitrateA720
            // 
            this.lblBitrateA720.Location = new System.Drawing.Point(323, 194);
            this.lblBitrateA720.Name = "lblBitrateA720";
            this.lblBitrateA720.Size = new System.Drawing.Size(52, 29);
            this.lblBitrateA720.TabIndex = 23;
            this.lblBitrateA720.Text = "720p AVC";
            this.lblBitrateA720.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBitrateA43
            // 
            this.lblBitrateA43.Location = new System.Drawing.Point(265, 194);
            this.lblBitrateA43.Name = "lblBitrateA43";
            this.lblBitrateA43.Size = new System.Drawing.Size(52, 29);
            this.lblBitrateA43.TabIndex = 22;
            this.lblBitrateA43.Text = "PAL 4:3 AVC";
            this.lblBitrateA43.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBitrateA169
            // 
            this.lblBitrateA169.Location = new System.Drawing.Point(207, 194);
            this.lblBitrateA169.Name = "lblBitrateA169";
            this.lblBitrateA169.Size = new System.Drawing.Size(52, 29);
            this.lblBitrateA169.TabIndex = 21;
            this.lblBitrateA169.Text = "PAL 16:9 AVC";
            this.lblBitrateA169.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBitrateM43
            // 
            this.lblBitrateM43.Location = new System.Drawing.Point(152, 194);
            this.lblBitrateM43.Name = "lblBitrateM43";
            this.lblBitrateM43.Size = new System.Drawing.Size(52, 29);
            this.lblBitrateM43.TabIndex = 20;
            this.lblBitrateM43.Text = "PAL 4:3 MPEG-2";
            this.lblBitrateM43.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBitrateM169
            // 
            this.lblBitrateM169.Location = new System.Drawing.Point(94, 194);
            this.lblBitrateM169.Name = "lblBitrateM169";
            this.lblBitrateM169.Size = new System.Drawing.Size(52, 29);
            this.lblBitrateM169.TabIndex = 19;
            this.lblBitrateM169.Text = "PAL 16:9 MPEG-2";
            this.lblBitrateM169.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numBitrateHA1080
            // 
            this.numBitrateHA1080.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateHA1080.Location = new System.Drawing.Point(384, 247);
            this.numBitrateHA1080.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateHA1080.Name = "numBitrateHA1080";
            this.numBitrateHA1080.Size = new System.Drawing.Size(52, 20);
            this.numBitrateHA1080.TabIndex = 38;
            // 
            // numBitrateNA1080
            // 
            this.numBitrateNA1080.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateNA1080.Location = new System.Drawing.Point(384, 224);
            this.numBitrateNA1080.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateNA1080.Name = "numBitrateNA1080";
            this.numBitrateNA1080.Size = new System.Drawing.Size(52, 20);
            this.numBitrateNA1080.TabIndex = 31;
            // 
            // numBitrateHA720
            // 
            this.numBitrateHA720.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateHA720.Location = new System.Drawing.Point(326, 247);
            this.numBitrateHA720.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateHA720.Name = "numBitrateHA720";
            this.numBitrateHA720.Size = new System.Drawing.Size(52, 20);
            this.numBitrateHA720.TabIndex = 37;
            // 
            // numBitrateNA720
            // 
            this.numBitrateNA720.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateNA720.Location = new System.Drawing.Point(326, 224);
            this.numBitrateNA720.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateNA720.Name = "numBitrateNA720";
            this.numBitrateNA720.Size = new System.Drawing.Size(52, 20);
            this.numBitrateNA720.TabIndex = 30;
            // 
            // numBitrateHA43
            // 
            this.numBitrateHA43.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateHA43.Location = new System.Drawing.Point(268, 247);
            this.numBitrateHA43.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateHA43.Name = "numBitrateHA43";
            this.numBitrateHA43.Size = new System.Drawing.Size(52, 20);
            this.numBitrateHA43.TabIndex = 36;
            // 
            // numBitrateNA43
            // 
            this.numBitrateNA43.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateNA43.Location = new System.Drawing.Point(268, 224);
            this.numBitrateNA43.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateNA43.Name = "numBitrateNA43";
            this.numBitrateNA43.Size = new System.Drawing.Size(52, 20);
            this.numBitrateNA43.TabIndex = 29;
            // 
            // numBitrateHA169
            // 
            this.numBitrateHA169.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateHA169.Location = new System.Drawing.Point(210, 247);
            this.numBitrateHA169.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateHA169.Name = "numBitrateHA169";
            this.numBitrateHA169.Size = new System.Drawing.Size(52, 20);
            this.numBitrateHA169.TabIndex = 35;
            // 
            // numBitrateNA169
            // 
            this.numBitrateNA169.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateNA169.Location = new System.Drawing.Point(210, 224);
            this.numBitrateNA169.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateNA169.Name = "numBitrateNA169";
            this.numBitrateNA169.Size = new System.Drawing.Size(52, 20);
            this.numBitrateNA169.TabIndex = 28;
            // 
            // numBitrateHM43
            // 
            this.numBitrateHM43.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateHM43.Location = new System.Drawing.Point(152, 247);
            this.numBitrateHM43.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateHM43.Name = "numBitrateHM43";
            this.numBitrateHM43.Size = new System.Drawing.Size(52, 20);
            this.numBitrateHM43.TabIndex = 34;
            // 
            // numBitrateNM43
            // 
            this.numBitrateNM43.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateNM43.Location = new System.Drawing.Point(152, 224);
            this.numBitrateNM43.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateNM43.Name = "numBitrateNM43";
            this.numBitrateNM43.Size = new System.Drawing.Size(52, 20);
            this.numBitrateNM43.TabIndex = 27;
            // 
            // numBitrateHM169
            // 
            this.numBitrateHM169.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateHM169.Location = new System.Drawing.Point(94, 247);
            this.numBitrateHM169.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateHM169.Name = "numBitrateHM169";
            this.numBitrateHM169.Size = new System.Drawing.Size(52, 20);
            this.numBitrateHM169.TabIndex = 33;
            // 
            // numBitrateNM169
            // 
            this.numBitrateNM169.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numBitrateNM169.Location = new System.Drawing.Point(94, 224);
            this.numBitrateNM169.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numBitrateNM169.Name = "numBitrateNM169";
            this.numBitrateNM169.Size = new System.Drawing.Size(52, 20);
            this.numBitrateNM169.TabIndex = 26;
            // 
            // chkEncodingPreview
            // 
            this.chkEncodingPreview.AutoSize = true;
            this.chkEncodingPreview.Location = new System.Drawing.Point(245, 172);
            this.chkEncodingPreview.Name = "chkEncodingPreview";
            this.chkEncodingPreview.Size = new System.Drawing.Size(183, 17);
            this.chkEncodingPreview.TabIndex = 17;
            this.chkEncodingPreview.Text = "Vorschaufenster bei Enkodierung";
            this.chkEncodingPreview.UseVisualStyleBackColor = true;
            // 
            // chkEncodeHQ
            // 
            this.chkEncodeHQ.AutoSize = true;
            this.chkEncodeHQ.Location = new System.Drawing.Point(245, 155);
            this.chkEncodeHQ.Name = "chkEncodeHQ";
            this.chkEncodeHQ.Size = new System.Drawing.Size(160, 17);
            this.chkEncodeHQ.TabIndex = 15;
            this.chkEncodeHQ.Text = "In hoher Qualität enkodieren";
            this.chkEncodeHQ.UseVisualStyleBackColor = true;
            // 
            // chkEncodeSDinAVC
            // 
            this.chkEncodeSDinAVC.AutoSize = true;
            this.chkEncodeSDinAVC.Location = new System.Drawing.Point(6, 172);
            this.chkEncodeSDinAVC.Name = "chkEncodeSDinAVC";
            this.chkEncodeSDinAVC.Size = new System.Drawing.Size(193, 17);
            this.chkEncodeSDinAVC.TabIndex = 16;
            this.chkEncodeSDinAVC.Text = "SD Filme in AVC/H.264 enkodieren";
            this.chkEncodeSDinAVC.UseVisualStyleBackColor = true;
            // 
            // chkEncodeMultithreaded
            // 
            this.chkEncodeMultithreaded.AutoSize = true;
            this.chkEncodeMultithreaded.Location = new System.Drawing.Point(6, 155);
            this.chkEncodeMultithreaded.Name = "chkEncodeMultithreaded";
            this.chkEncodeMultithreaded.Size = new System.Drawing.Size(213, 17);
            this.chkEncodeMultithreaded.TabIndex = 14;
            this.chkEncodeMultithreaded.Text = "AVC/H.264 Enkodierung Multithreading";
            this.chkEncodeMultithreaded.UseVisualStyleBackColor = true;
            // 
            // lblBitratesHigh
            // 
            this.lblBitratesHigh.AutoSize = true;
            this.lblBitratesHigh.Location = new System.Drawing.Point(3, 249);
            this.lblBitratesHigh.Name = "lblBitratesHigh";
            this.lblBitratesHigh.Size = new System.Drawing.Size(75, 13);
            this.lblBitratesHigh.TabIndex = 32;
            this.lblBitratesHigh.Text = "Hohe Qualität:";
            // 
            // lblBitrates
            // 
            this.lblBitrates.AutoSize = true;
            this.lblBitrates.Location = new System.Drawing.Point(3, 201);
            this.lblBitrates.Name = "lblBitrates";
            this.lblBitrates.Size = new System.Drawing.Size(43, 13);
            this.lblBitrates.TabIndex = 18;
            this.lblBitrates.Text = "Bitraten";
            // 
            // lblBitratesNormal
            // 
            this.lblBitratesNormal.AutoSize = true;
            this.lblBitratesNormal.Location = new System.Drawing.Point(3, 226);
            this.lblBitratesNormal.Name = "lblBitratesNormal";
            this.lblBitratesNormal.Size = new System.Drawing.Size(43, 13);
            this.lblBitratesNormal.TabIndex = 25;
            this.lblBitratesNormal.Text = "Normal:";
            // 
            // lblEncoderPriority
            // 
            this.lblEncoderPriority.AutoSize = true;
            this.lblEncoderPriority.Location = new System.Drawing.Point(3, 131);
            this.lblEncoderPriority.Name = "lblEncoderPriority";
            this.lblEncoderPriority.Size = new System.Drawing.Size(84, 13);
            this.lblEncoderPriority.TabIndex = 12;
            this.lblEncoderPriority.Text = "Enkoderpriorität:";
            // 
            // lblScaler
            // 
            this.lblScaler.AutoSize = true;
            this.lblScaler.Location = new System.Drawing.Point(3, 107);
            this.lblScaler.Name = "lblScaler";
            this.lblScaler.Size = new System.Drawing.Size(106, 13);
            this.lblScaler.TabIndex = 10;
            this.lblScaler.Text = "Skalierungsmethode:";
            // 
            // tabPlay
            // 
            this.tabPlay.Controls.Add(this.btnPlayerBrowse3);
            this.tabPlay.Controls.Add(this.btnPlayerBrowse2);
            this.tabPlay.Controls.Add(this.btnPlayerBrowse1);
            this.tabPlay.Controls.Add(this.lblPlayerOptions);
            this.tabPlay.Controls.Add(this.lblPlayerPath);
            this.tabPlay.Controls.Add(this.lblPlayerName);
            this.tabPlay.Controls.Add(this.txtPlayerOptions3);
            this.tabPlay.Controls.Add(this.txtPlayerOptions2);
            this.tabPlay.Controls.Add(this.txtPlayerOptions1);
            this.tabPlay.Controls.Add(this.txtPlayerPath3);
            this.tabPlay.Controls.Add(this.txtPlayerPath2);
            this.tabPlay.Controls.Add(this.txtPlayerPath1);
            this.tabPlay.Controls.Add(this.txtPlayerDesc3);
            this.tabPlay.Controls.Add(this.txtPlayerDesc2);
            this.tabPlay.Controls.Add(this.txtPlayerDesc1);
            this.tabPlay.Controls.Add(this.lblM3uInfo);
            this.tabPlay.Controls.Add(this.lblFsInfo);
            this.tabPlay.Controls.Add(this.lblPlayersInfo);
            this.tabPlay.Location = new System.Drawing.Point(4, 22);
            this.tabPlay.Name = "tabPlay";
            this.tabPlay.Padding = new System.Windows.Forms.Padding(3);
            this.tabPlay.Size = new System.Drawing.Size(444, 274);
            this.tabPlay.TabIndex = 4;
            this.tabPlay.Text = "Wiedergabe";
            this.tabPlay.UseVisualStyleBackColor = true;
            // 
            // btnPlayerBrowse3
            // 
            this.btnPlayerBrowse3.Location = new System.Drawing.Point(304, 113);
            this.btnPlayerBrowse3.Name = "btnPlayerBrowse3";
            this.btnPlayerBrowse3.Size = new System.Drawing.Size(25, 23);
            this.btnPlayerBrowse3.TabIndex = 14;
            this.btnPlayerBrowse3.Text = "...";
            this.btnPlayerBrowse3.UseVisualStyleBackColor = true;
            this.btnPlayerBrowse3.Click += new System.EventHandler(this.btnPlayerBrowse_Click);
            // 
            // btnPlayerBrowse2
            // 
            this.btnPlayerBrowse2.Location = new System.Drawing.Point(304, 87);
            this.btnPlayerBrowse2.Name = "btnPlayerBrowse2";
            this.btnPlayerBrowse2.Size = new System.Drawing.Size(25, 23);
            this.btnPlayerBrowse2.TabIndex = 10;
            this.btnPlayerBrowse2.Text = "...";
            this.btnPlayerBrowse2.UseVisualStyleBackColor = true;
            this.btnPlayerBrowse2.Click += new System.EventHandler(this.btnPlayerBrowse_Click);
            // 
            // btnPlayerBrowse1
            // 
            this.btnPlayerBrowse1.Location = new System.Drawing.Point(304, 61);
            this.btnPlayerBrowse1.Name = "btnPlayerBrowse1";
            this.btnPlayerBrowse1.Size = new System.Drawing.Size(25, 23);
            this.btnPlayerBrowse1.TabIndex = 6;
            this.btnPlayerBrowse1.Text = "...";
            this.btnPlayerBrowse1.UseVisualStyleBackColor = true;
            this.btnPlayerBrowse1.Click += new System.EventHandler(this.btnPlayerBrowse_Click);
            // 
            // lblPlayerOptions
            // 
            this.lblPlayerOptions.AutoSize = true;
            this.lblPlayerOptions.Location = new System.Drawing.Point(333, 46);
            this.lblPlayerOptions.Name = "lblPlayerOptions";
            this.lblPlayerOptions.Size = new System.Drawing.Size(50, 13);
            this.lblPlayerOptions.TabIndex = 3;
            this.lblPlayerOptions.Text = "Optionen";
            // 
            // lblPlayerPath
            // 
            this.lblPlayerPath.AutoSize = true;
            this.lblPlayerPath.Location = new System.Drawing.Point(113, 46);
            this.lblPlayerPath.Name = "lblPlayerPath";
            this.lblPlayerPath.Size = new System.Drawing.Size(29, 13);
            this.lblPlayerPath.TabIndex = 2;
            this.lblPlayerPath.Text = "Pfad";
            // 
            // lblPlayerName
            // 
            this.lblPlayerName.AutoSize = true;
            this.lblPlayerName.Location = new System.Drawing.Point(7, 46);
            this.lblPlayerName.Name = "lblPlayerName";
            this.lblPlayerName.Size = new System.Drawing.Size(92, 13);
            this.lblPlayerName.TabIndex = 1;
            this.lblPlayerName.Text = "Name des Players";
            // 
            // txtPlayerOptions3
            // 
            this.txtPlayerOptions3.Location = new System.Drawing.Point(336, 115);
            this.txtPlayerOptions3.Name = "txtPlayerOptions3";
            this.txtPlayerOptions3.Size = new System.Drawing.Size(100, 20);
            this.txtPlayerOptions3.TabIndex = 15;
            // 
            // txtPlayerOptions2
            // 
            this.txtPlayerOptions2.Location = new System.Drawing.Point(336, 89);
            this.txtPlayerOptions2.Name = "txtPlayerOptions2";
            this.txtPlayerOptions2.Size = new System.Drawing.Size(100, 20);
            this.txtPlayerOptions2.TabIndex = 11;
            // 
            // txtPlayerOptions1
            // 
            this.txtPlayerOptions1.Location = new System.Drawing.Point(336, 63);
            this.txtPlayerOptions1.Name = "txtPlayerOptions1";
            this.txtPlayerOptions1.Size = new System.Drawing.Size(100, 20);
            this.txtPlayerOptions1.TabIndex = 7;
            // 
            // txtPlayerPath3
            // 
            this.txtPlayerPath3.Location = new System.Drawing.Point(116, 115);
            this.txtPlayerPath3.Name = "txtPlayerPath3";
            this.txtPlayerPath3.Size = new System.Drawing.Size(185, 20);
            this.txtPlayerPath3.TabIndex = 13;
            // 
            // txtPlayerPath2
            // 
            this.txtPlayerPath2.Location = new System.Drawing.Point(116, 89);
            this.txtPlayerPath2.Name = "txtPlayerPath2";
            this.txtPlayerPath2.Size = new System.Drawing.Size(185, 20);
            this.txtPlayerPath2.TabIndex = 9;
            // 
            // txtPlayerPath1
            // 
            this.txtPlayerPath1.Location = new System.Drawing.Point(116, 63);
            this.txtPlayerPath1.Name = "txtPlayerPath1";
            this.txtPlayerPath1.Size = new System.Drawing.Size(185, 20);
            this.txtPlayerPath1.TabIndex = 5;
            // 
            // txtPlayerDesc3
            // 
            this.txtPlayerDesc3.Location = new System.Drawing.Point(10, 115);
            this.txtPlayerDesc3.Name = "txtPlayerDesc3";
            this.txtPlayerDesc3.Size = new System.Drawing.Size(100, 20);
            this.txtPlayerDesc3.TabIndex = 12;
            // 
            // txtPlayerDesc2
            // 
            this.txtPlayerDesc2.Location = new System.Drawing.Point(10, 89);
            this.txtPlayerDesc2.Name = "txtPlayerDesc2";
            this.txtPlayerDesc2.Size = new System.Drawing.Size(100, 20);
            this.txtPlayerDesc2.TabIndex = 8;
            // 
            // txtPlayerDesc1
            // 
            this.txtPlayerDesc1.Location = new System.Drawing.Point(10, 63);
            this.txtPlayerDesc1.Name = "txtPlayerDesc1";
            this.txtPlayerDesc1.Size = new System.Drawing.Size(100, 20);
            this.txtPlayerDesc1.TabIndex = 4;
            // 
            // lblM3uInfo
            // 
            this.lblM3uInfo.Location = new System.Drawing.Point(7, 148);
            this.lblM3uInfo.Name = "lblM3uInfo";
            this.lblM3uInfo.Size = new System.Drawing.Size(431, 19);
            this.lblM3uInfo.TabIndex = 16;
            this.lblM3uInfo.Text = "Die Player müssen .m3u Playlists abspielen können.";
            // 
            // lblFsInfo
            // 
            this.lblFsInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFsInfo.Image = ((System.Drawing.Image)(resources.GetObject("lblFsInfo.Image")));
            this.lblFsInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFsInfo.Location = new System.Drawing.Point(7, 250);
            this.lblFsInfo.Name = "lblFsInfo";
            this.lblFsInfo.Size = new System.Drawing.Size(431, 19);
            this.lblFsInfo.TabIndex = 17;
            this.lblFsInfo.Text = "     Die Wiedergabe ist nur bei Verbindung über das Dateisystem möglich!";
            this.lblFsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPlayersInfo
            // 
            this.lblPlayersInfo.Location = new System.Drawing.Point(7, 7);
            this.lblPlayersInfo.Name = "lblPlayersInfo";
            this.lblPlayersInfo.Size = new System.Drawing.Size(431, 31);
            this.lblPlayersInfo.TabIndex = 0;
            this.lblPlayersInfo.Text = "Zur Wiedergabe der Aufnahmen können neben dem VLC media player und der mit .trp Dateien verknüpften Anwendung noch zusätzliche Programme definiert werden:";
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(470, 346);
            this.Controls.Add(this.tcSettings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPreviewLen)).EndInit();
            this.tcSettings.ResumeLayout(false);
            this.tabConnection.ResumeLayout(false);
            this.tabConnection.PerformLayout();
            this.tabConnection2.ResumeLayout(false);
            this.tabConnection2.PerformLayout();
            this.tabConnection3.ResumeLayout(false);
            this.tabConnection3.PerformLayout();
            this.tabProcession.ResumeLayout(false);
            this.tabProcession.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA1080)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA1080)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA720)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA720)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHA169)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNA169)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHM43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNM43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateHM169)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBitrateNM169)).EndInit();
            this.tabPlay.ResumeLayout(false);
            this.tabPlay.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Copies Settings into the controls each time the form loads. Settings.Connections is
        /// indexed 0 to 2, so it must hold at least three entries or this throws.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            rbConnFs.Checked = Settings.Connections[0].UseFs;
            // Both radio buttons are set explicitly so the tab shows the stored choice, even
            // though the designer checks rbConnFs by default.
            rbConnFtp.Checked = !Settings.Connections[0].UseFs;
            txtFsPath.Text = Settings.Connections[0].FsPath;
            txtIpAdress.Text = Settings.Connections[0].IpAddress;
            txtFtpUser.Text = Settings.Connections[0].FtpUser;
            txtFtpPassword.Text = Settings.Connections[0].FtpPassword;
            txtFtpPath.Text = Settings.Connections[0].FtpPath;
            chkUseTelnet.Checked = Settings.Connections[0].UseTelnet;

            rbConnFs2.Checked = Settings.Connections[1].UseFs;
            rbConnFtp2.Checked = !Settings.Connections[1].UseFs;
            txtFsPath2.Text = Settings.Connections[1].FsPath;
            txtIpAdress2.Text = Settings.Connections[1].IpAddress;
            txtFtpUser2.Text = Settings.Connections[1].FtpUser;
            txtFtpPassword2.Text = Settings.Connections[1].FtpPassword;
            txtFtpPath2.Text = Settings.Connections[1].FtpPath;
            chkUseTelnet2.Checked = Settings.Connections[1].UseTelnet;
            chkIsActive2.Checked = Settings.Connections[1].IsActive;

            rbConnFs3.Checked = Settings.Connections[2].UseFs;
            rbConnFtp3.Checked = !Settings.Connections[2].UseFs;
            txtFsPath3.Text = Settings.Connections[2].FsPath;
            txtIpAdress3.Text = Settings.Connections[2].IpAddress;
            txtFtpUser3.Text = Settings.Connections[2].FtpUser;
            txtFtpPassword3.Text = Settings.Connections[2].FtpPassword;
            txtFtpPath3.Text = Settings.Connections[2].FtpPath;
            chkUseTelnet3.Checked = Settings.Connections[2].UseTelnet;
            chkIsActive3.Checked = Settings.Connections[2].IsActive;

            txtVlcPath.Text = Settings.VlcPath;
            txtTmpPath.Text = Settings.TmpPath;
            chkClearTemp.Checked = Settings.ClearTemp;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
            // here 0 to 3600 seconds, so a stored PreviewLen of 4000 would stop the load at this
            // line.
            numPreviewLen.Value = Settings.PreviewLen;
            chkEncodingPreview.Checked = Settings.EncodingPreview;
            chkEncodeMultithreaded.Checked = Settings.EncodeMultithreaded;
            chkEncodeSDinAVC.Checked = Settings.EncodeSDinAVC;
            chkEncodeHQ.Checked = Settings.EncodeHQ;
            // SelectedIndex -1 clears the selection; any other value must be a valid item index.
            cboScaler.SelectedIndex = Settings.Scaler;
            cboEncoderPriority.SelectedIndex = Settings.EncoderPriority;
            // Same range rule as for the preview length: each stored bitrate must lie between 0
            // and 20000.
            numBitrateNM169.Value = Settings.BitratesNormal[0];
            numBitrateNM43.Value = Settings.BitratesNormal[1];
            numBitrateNA169.Value = Settings.BitratesNormal[2];
            numBitrateNA43.Value = Settings.BitratesNormal[3];
            numBitrateNA720.Value = Settings.BitratesNormal[4];
            numBitrateNA1080.Value = Settings.BitratesNormal[5];
            numBitrateHM169.Value = Settings.BitratesHigh[0];
            numBitrateHM43.Value = Settings.BitratesHigh[1];
            numBitrateHA169.Value = Settings.BitratesHigh[2];
            numBitrateHA43.Value = Settings.BitratesHigh[3];
            numBitrateHA720.Value = Settings.BitratesHigh[4];
            numBitrateHA1080.Value = Settings.BitratesHigh[5];

            txtPlayerDesc1.Text = Settings.PlayerDesc1;
            txtPlayerPath1.Text = Settings.PlayerPath1;
            txtPlayerOptions1.Text = Settings.PlayerOptions1;
            txtPlayerDesc2.Text = Settings.PlayerDesc2;
            txtPlayerPath2.Text = Settings.PlayerPath2;
            txtPlayerOptions2.Text = Settings.PlayerOptions2;
            txtPlayerDesc3.Text = Settings.PlayerDesc3;
            txtPlayerPath3.Text = Settings.PlayerPath3;
            txtPlayerOptions3.Text = Settings.PlayerOptions3;
        }

        /// <summary>
        /// Validates the input, writes every control back into Settings in the same index order
        /// Load used, saves and closes.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // If VLC is missing and the user cancels the warning, the method returns before
            // anything is written, so the dialog stays open and Settings is unchanged.
            if (!CheckFile(txtVlcPath.Text, "vlc.exe", "VLC")) return;
                    
            // The warning only informs; closing it does not stop the save.
            if (txtTmpPath.Text.Trim().Length > 0 && chkClearTemp.Checked)
                MessageBox.Show("ACHTUNG!\n\nBitte beachten, dass das komplette Temporärverzeichnis\ninkl. aller Unterverzeichnisse gelöscht wird!\n\nAlso NIEMALS ein Verzeichnis angeben in dem sich Dateien\nbefinden, die Ihr noch benötigt!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // These assignments mirror SettingsForm_Load line for line; a control added to one
            // method needs the matching line in the other.
            Settings.Connections[0].UseFs = rbConnFs.Checked;
            Settings.Connections[0].FsPath = txtFsPath.Text;
            Settings.Connections[0].IpAddress = txtIpAdress.Text;
            Settings.Connections[0].FtpUser = txtFtpUser.Text;
            Settings.Connections[0].FtpPassword = txtFtpPassword.Text;
            Settings.Connections[0].FtpPath = txtFtpPath.Text;
            Settings.Connections[0].UseTelnet = chkUseTelnet.Checked;

            Settings.Connections[1].UseFs = rbConnFs2.Checked;
            Settings.Connections[1].FsPath = txtFsPath2.Text;
            Settings.Connections[1].IpAddress = txtIpAdress2.Text;
            Settings.Connections[1].FtpUser = txtFtpUser2.Text;
            Settings.Connections[1].FtpPassword = txtFtpPassword2.Text;
            Settings.Connections[1].FtpPath = txtFtpPath2.Text;
            Settings.Connections[1].UseTelnet = chkUseTelnet2.Checked;
            Settings.Connections[1].IsActive = chkIsActive2.Checked;

            Settings.Connections[2].UseFs = rbConnFs3.Checked;
            Settings.Connections[2].FsPath = txtFsPath3.Text;
            Settings.Connections[2].IpAddress = txtIpAdress3.Text;
            Settings.Connections[2].FtpUser = txtFtpUser3.Text;
            Settings.Connections[2].FtpPassword = txtFtpPassword3.Text;
            Settings.Connections[2].FtpPath = txtFtpPath3.Text;
            Settings.Connections[2].UseTelnet = chkUseTelnet3.Checked;
            Settings.Connections[2].IsActive = chkIsActive3.Checked;

            Settings.VlcPath = txtVlcPath.Text;
            Settings.TmpPath = txtTmpPath.Text;
            Settings.ClearTemp = chkClearTemp.Checked;
            // The decimal spinner value is cast to int; with the default of zero decimal places
            // the value is already whole.
            Settings.PreviewLen = (int)numPreviewLen.Value;
            Settings.EncodingPreview = chkEncodingPreview.Checked;
            Settings.EncodeMultithreaded = chkEncodeMultithreaded.Checked;
            Settings.EncodeSDinAVC = chkEncodeSDinAVC.Checked;
            Settings.EncodeHQ = chkEncodeHQ.Checked;
            // Stores -1 when no scaler is selected, and Load can read that value back without
            // error.
            Settings.Scaler = cboScaler.SelectedIndex;
            Settings.EncoderPriority = cboEncoderPriority.SelectedIndex;
            Settings.BitratesNormal[0] = (int)numBitrateNM169.Value;
            Settings.BitratesNormal[1] = (int)numBitrateNM43.Value;
            Settings.BitratesNormal[2] = (int)numBitrateNA169.Value;
            Settings.BitratesNormal[3] = (int)numBitrateNA43.Value;
            Settings.BitratesNormal[4] = (int)numBitrateNA720.Value;
            Settings.BitratesNormal[5] = (int)numBitrateNA1080.Value;
            Settings.BitratesHigh[0] = (int)numBitrateHM169.Value;
            Settings.BitratesHigh[1] = (int)numBitrateHM43.Value;
            Settings.BitratesHigh[2] = (int)numBitrateHA169.Value;
            Settings.BitratesHigh[3] = (int)numBitrateHA43.Value;
            Settings.BitratesHigh[4] = (int)numBitrateHA720.Value;
            Settings.BitratesHigh[5] = (int)numBitrateHA1080.Value;
            Settings.PlayerDesc1 = txtPlayerDesc1.Text;
            Settings.PlayerPath1 = txtPlayerPath1.Text;
            Settings.PlayerOptions1 = txtPlayerOptions1.Text;
            Settings.PlayerDesc2 = txtPlayerDesc2.Text;
            Settings.PlayerPath2 = txtPlayerPath2.Text;
            Settings.PlayerOptions2 = txtPlayerOptions2.Text;
            Settings.PlayerDesc3 = txtPlayerDesc3.Text;
            Settings.PlayerPath3 = txtPlayerPath3.Text;
            Settings.PlayerOptions3 = txtPlayerOptions3.Text;

            // Settings are saved only here; Cancel, or closing the window, writes nothing back.
            Settings.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Returns true when path\file exists, or when it is missing and the user clicks OK in the
        /// warning; Cancel returns false. The parts are joined with one backslash, so path
        /// C:\Programme\VideoLan\VLC and file vlc.exe test C:\Programme\VideoLan\VLC\vlc.exe, and
        /// an empty path tests \vlc.exe. pgm only appears in the message text.
        /// </summary>
        private bool CheckFile(string path, string file, string pgm)
        {
            bool ret = true;

            try
            {
                // An exception thrown in this block leaves ret true, so the file counts as found.
                if (!File.Exists(path + "\\" + file))
                    ret = false;
            }
            catch { }

            if (!ret)
            {
                if (MessageBox.Show(string.Format("{0} ({1}\\{2})\nwurde nicht gefunden!\n\nDownloadadresse ist unter Extras > Info angegeben!", pgm, path, file), this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Closes without reading any control, so edits made in the dialog are discarded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shared by the folder buttons of all three connection tabs. sender is compared by
        /// reference to choose which path box receives the chosen folder, and cancelling the dialog
        /// leaves the box unchanged.
        /// </summary>
        private void btnFsBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Wählen Sie den Pfad auf dem sich die Videoordner befinden. (zB. X:\\brilavel\\video)";

            if (dlg.ShowDialog() == DialogResult.Cancel)
                return;

            if (sender == btnFsBrowse)
                txtFsPath.Text = dlg.SelectedPath;
            if (sender == btnFsBrowse2)
                txtFsPath2.Text = dlg.SelectedPath;
            if (sender == btnFsBrowse3)
                txtFsPath3.Text = dlg.SelectedPath;
        }

        /// <summary>
        /// Accepts the chosen folder only if it contains vlc.exe, the same file CheckFile tests on
        /// OK; otherwise the text box keeps its old value. The folder is stored, not the path of
        /// the exe.
        /// </summary>
        private void btnVlcBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Wählen Sie den Pfad auf dem sich der VLC media player befindet. (zB. C:\\Programme\\VideoLan\\VLC)";

            if (dlg.ShowDialog() == DialogResult.Cancel)
                return;

            if (File.Exists(dlg.SelectedPath + "\\vlc.exe"))
            {
                txtVlcPath.Text = dlg.SelectedPath;
            }
            else
            {
                MessageBox.Show("vlc.exe befindet sich nicht im gewählten Ordner!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The chosen folder is not checked here; the warning about clearing the temp folder
        /// appears only when OK is pressed.
        /// </summary>
        private void btnTmpBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Pfad in dem temporäre Dateien gespeichert werden.\nA C H T U N G !!!  Der Ordner wird bei entsprechender Einstellung vollständig gelöscht!!!";

            if (dlg.ShowDialog() == DialogResult.Cancel)
                return;

            txtTmpPath.Text = dlg.SelectedPath;
        }

        /// <summary>
        /// Shared by the three player buttons and dispatched by sender. Unlike the VLC setting, the
        /// player boxes receive the full file name from the dialog, for example
        /// C:\Tools\player.exe.
        /// </summary>
        private void btnPlayerBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Programme (*.exe)|*.exe|Alle Dateien (*.*)|*.*";

            if (dlg.ShowDialog() == DialogResult.Cancel) return;

            string s = dlg.FileName;

            if (sender == btnPlayerBrowse1)
                txtPlayerPath1.Text = s;
            if (sender == btnPlayerBrowse2)
                txtPlayerPath2.Text = s;
            if (sender == btnPlayerBrowse3)
                txtPlayerPath3.Text = s;
        }

        /// <summary>
        /// Shows the wait cursor for the blocking FTP probe; Application.DoEvents lets the cursor
        /// change paint before CheckFtpDir ties up the UI thread.
        /// </summary>
        private void btnFtpBrowse_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            CheckFtpDir(sender);

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Probes the receiver over FTP for the video folder. It lists the entries of /tmp/usb and
        /// takes the first subdirectory that contains brilavel/video, writing the resulting path
        /// into the FTP path box of the tab whose button was clicked.
        /// </summary>
        private void CheckFtpDir(object sender)
        {
            // Defaults to the first tab's boxes; the two checks below switch to tab 2 or 3 when
            // their button is the sender.
            TextBox txtIp = txtIpAdress, txtUser = txtFtpUser, txtPassword = txtFtpPassword;
            if (sender == btnFtpBrowse2)
            {
                txtIp = txtIpAdress2; txtUser = txtFtpUser2; txtPassword = txtFtpPassword2;
            }
            if (sender == btnFtpBrowse3)
            {
                txtIp = txtIpAdress3; txtUser = txtFtpUser3; txtPassword = txtFtpPassword3;
            }

            // Only address and user are required; an empty password is passed on as an empty
            // string.
            if (txtIp.Text.Trim().Length == 0 || txtUser.Text.Trim().Length == 0)
            {
                MessageBox.Show("Bitte erst die Verbindungseinstellungen eingeben!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // All three values are trimmed before use, so spaces typed around them are
                // ignored.
                FtpConnection ftp = Common.GetFtpConnection(txtIp.Text.Trim(), txtUser.Text.Trim(), txtPassword.Text.Trim());

                // A null connection ends the probe here without the not-found message, and the
                // caller still restores the cursor.
                if (ftp == null)
                {
                    return;
                }

                // A receiver without /tmp/usb, or a listing that fails, finds no folder.
                List<FtpDirEntry> list = new List<FtpDirEntry>();
                try
                {
                    ftp.SetCurrentDirectory("/tmp/usb");
                    list = ftp.Dir();
                }
                catch { }

                // found stays false unless a directory switch succeeds, and it decides whether the
                // message at the end is shown.
                bool found = false;
                string dir;

                foreach (FtpDirEntry le in list)
                {
                    if (le.IsDirectory)
                    {
                        dir = le.Name;
                        // A folder lacking brilavel/video makes SetCurrentDirectory throw. The
                        // empty catch skips that folder and moves on to the next one. Only the
                        // first match is used, so with several mounted drives the order of the
                        // listing decides which one wins.
                        try
                        {
                            // For a listing entry named sda1 this enters
                            // /tmp/usb/sda1/brilavel/video, and the same string is then written to
                            // the clicked tab's FTP path box.
                            ftp.SetCurrentDirectory("/tmp/usb/" + dir + "/brilavel/video");

                            if (sender == btnFtpBrowse)
                                txtFtpPath.Text = "/tmp/usb/" + dir + "/brilavel/video";

                            if (sender == btnFtpBrowse2)
                                txtFtpPath2.Text = "/tmp/usb/" + dir + "/brilavel/video";

                            if (sender == btnFtpBrowse3)
                                txtFtpPath3.Text = "/tmp/usb/" + dir + "/brilavel/video";

                            found = true;
                            break;
                        }
                        catch { }
                    }
                }

                // The connection is closed once the loop ends, whether or not a folder was found.
                ftp.Close();

                // Shown when the listing was empty, had no directories, or none of them held
                // brilavel/video.
                if (!found)
                    MessageBox.Show("Verzeichnis konnte nicht ermittelt werden!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
