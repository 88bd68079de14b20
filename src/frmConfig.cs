/*
 * Settings dialog that reads a Config object from an XML file, shows its values in the controls,
 * and writes them back when OK is pressed. The constructor first builds the controls, then calls
 * LoadConfig, which either deserializes the file or keeps a default Config, and then copies each
 * property into its control. Browse buttons share one OpenFileDialog to pick programs and store
 * the chosen paths on labels. btnOK_Click copies every control back into the same config instance,
 * SaveConfig serializes it over the file, and the form closes; Cancel closes without writing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace RapidSharePlus
{
    internal class frmConfig : Form
    {
        private IContainer components = null;
        /// <summary>
        /// A relative path, so both loading and saving resolve it against the process's current
        /// working directory.
        /// </summary>
        string ConfigFile = "RSPlus.conf";
        /// <summary>
        /// Starts as a default Config; LoadConfig replaces it when the file exists, and btnOK_Click
        /// overwrites its properties in place.
        /// </summary>
        Config config = new Config();

        private GroupBox grbShed;
        private CheckBox ckbInterupt;
        private CheckBox ckbStop;
        private CheckBox ckbStart;
        private GroupBox grbAE;
        private NumericUpDown nudAEMb;
        private CheckBox ckbAEMb;
        private CheckBox ckbAEQue;
        private CheckBox ckbAEFiles;
        private NumericUpDown nudAEFiles;
        private Button btnAEFiles;
        private GroupBox grbBall;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox ckbBallQueue;
        private CheckBox ckbBallFile;
        private CheckBox ckbBallErr;
        private DateTimePicker dtpStop;
        private DateTimePicker dtpStart;
        private OpenFileDialog openFileDialog;
        private GroupBox grbOther;
        private CheckBox ckbStartDQue;
        private CheckBox ckbStartTray;
        private NumericUpDown nudRetry;
        private Label lblsec2retry;
        private Button btnAEMb;
        private Button btnAERetry;
        private Button btnAEQue;
        private NumericUpDown nudAERetry;
        private CheckBox ckbAERetry;
        private Label lblAEMb;
        private Label lblAERetry;
        private Label lblAEQue;
        private Label lblAEFiles;
        private CheckBox ckbMinitoTray;
        private TextBox txtExDownArg;
        private Button btnExDown;
        private Label lblExDown;
        private CheckBox ckbExDown;
        private CheckBox ckbLog;

        public frmConfig()
        {
            // Controls must exist before loaded values are copied into them, so this call comes
            // first.
            InitializeComponent();

            LoadConfig();

            // Loaded numbers must lie within the ranges set in InitializeComponent (1 to 99 for
            // files and retries, 1 to 999999 for Mb, 0 to 900 for nudRetry), because
            // NumericUpDown.Value throws ArgumentOutOfRangeException otherwise.
            ckbAEFiles.Checked = config.AEFiles;
            nudAEFiles.Value = config.AENFiles;
            // Tag keeps the full program path that btnOK_Click saves, while Text shows only what
            // follows the last backslash. For example, "C:\Tools\run.exe" has its last '\' at
            // index 8, so Substring(9) gives "run.exe"; a path with no backslash gives -1 + 1 = 0
            // and shows the whole string.
            lblAEFiles.Tag = config.AEFilesEXE;
            lblAEFiles.Text = lblAEFiles.Tag.ToString().Substring(lblAEFiles.Tag.ToString().LastIndexOf('\\') + 1);
            ckbAEMb.Checked = config.AEMB;
            nudAEMb.Value = config.AENMB;
            lblAEMb.Tag = config.AEMBEXE;
            lblAEMb.Text = lblAEMb.Tag.ToString().Substring(lblAEMb.Tag.ToString().LastIndexOf('\\') + 1);
            ckbAERetry.Checked = config.AERetry;
            nudAERetry.Value = config.AENRetry;
            lblAERetry.Tag = config.AERetryEXE;
            lblAERetry.Text = lblAERetry.Tag.ToString().Substring(lblAERetry.Tag.ToString().LastIndexOf('\\') + 1);
            ckbAEQue.Checked = config.AEQueue;
            lblAEQue.Tag = config.AEQueueEXE;
            lblAEQue.Text = lblAEQue.Tag.ToString().Substring(lblAEQue.Tag.ToString().LastIndexOf('\\') + 1);
            ckbBallErr.Checked = config.BALERR;
            ckbBallFile.Checked = config.BALLFileEnd;
            ckbBallQueue.Checked = config.BALLQueueEnd;
            ckbInterupt.Checked = config.DownloadInterupt;
            dtpStart.Value = config.DownloadStart;
            dtpStop.Value = config.DownloadStop;
            ckbStart.Checked = config.SchedulerStart;
            ckbStop.Checked = config.SchedulerStop;
            ckbStartDQue.Checked = config.StartDown;
            ckbStartTray.Checked = config.StartMinimized;
            nudRetry.Value = config.TryAgain;
            ckbMinitoTray.Checked = config.MiniToTray;
            ckbLog.Checked = config.Log;
            ckbExDown.Checked = config.ExDown;
            // Unlike the four auto-execute labels, lblExDown holds the full path in Text, and
            // btnOK_Click saves Text as is.
            lblExDown.Text = config.ExDownEXE;
            txtExDownArg.Text = config.ExDownArg;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfig));
            this.grbShed = new System.Windows.Forms.GroupBox();
            this.dtpStop = new System.Windows.Forms.DateTimePicker();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.ckbInterupt = new System.Windows.Forms.CheckBox();
            this.ckbStop = new System.Windows.Forms.CheckBox();
            this.ckbStart = new System.Windows.Forms.CheckBox();
            this.grbAE = new System.Windows.Forms.GroupBox();
            this.lblAEMb = new System.Windows.Forms.Label();
            this.lblAERetry = new System.Windows.Forms.Label();
            this.lblAEQue = new System.Windows.Forms.Label();
            this.lblAEFiles = new System.Windows.Forms.Label();
            this.btnAEMb = new System.Windows.Forms.Button();
            this.btnAERetry = new System.Windows.Forms.Button();
            this.btnAEQue = new System.Windows.Forms.Button();
            this.nudAERetry = new System.Windows.Forms.NumericUpDown();
            this.ckbAERetry = new System.Windows.Forms.CheckBox();
            this.nudAEMb = new System.Windows.Forms.NumericUpDown();
            this.ckbAEMb = new System.Windows.Forms.CheckBox();
            this.ckbAEQue = new System.Windows.Forms.CheckBox();
            this.ckbAEFiles = new System.Windows.Forms.CheckBox();
            this.nudAEFiles = new System.Windows.Forms.NumericUpDown();
            this.btnAEFiles = new System.Windows.Forms.Button();
            this.grbBall = new System.Windows.Forms.GroupBox();
            this.ckbBallQueue = new System.Windows.Forms.CheckBox();
            this.ckbBallFile = new System.Windows.Forms.CheckBox();
            this.ckbBallErr = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.grbOther = new System.Windows.Forms.GroupBox();
            this.lblExDown = new System.Windows.Forms.Label();
            this.ckbExDown = new System.Windows.Forms.CheckBox();
            this.txtExDownArg = new System.Windows.Forms.TextBox();
            this.btnExDown = new System.Windows.Forms.Button();
            this.ckbMinitoTray = new System.Windows.Forms.CheckBox();
            this.lblsec2retry = new System.Windows.Forms.Label();
            this.nudRetry = new System.Windows.Forms.NumericUpDown();
            this.ckbStartDQue = new System.Windows.Forms.CheckBox();
            this.ckbStartTray = new System.Windows.Forms.CheckBox();
            this.ckbLog = new System.Windows.Forms.CheckBox();
            this.grbShed.SuspendLayout();
            this.grbAE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAERetry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAEMb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAEFiles)).BeginInit();
            this.grbBall.SuspendLayout();
            this.grbOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetry)).BeginInit();
            this.SuspendLayout();
            // 
            // grbShed
            // 
            this.grbShed.Controls.Add(this.dtpStop);
            this.grbShed.Controls.Add(this.dtpStart);
            this.grbShed.Controls.Add(this.ckbInterupt);
            this.grbShed.Controls.Add(this.ckbStop);
            this.grbShed.Controls.Add(this.ckbStart);
            this.grbShed.Location = new System.Drawing.Point(12, 152);
            this.grbShed.Name = "grbShed";
            this.grbShed.Size = new System.Drawing.Size(200, 105);
            this.grbShed.TabIndex = 34;
            this.grbShed.TabStop = false;
            this.grbShed.Text = "Scheduler";
            // 
            // dtpStop
            // 
            this.dtpStop.CustomFormat = "HH:mm";
            this.dtpStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStop.Location = new System.Drawing.Point(85, 42);
            this.dtpStop.Name = "dtpStop";
            this.dtpStop.ShowUpDown = true;
            this.dtpStop.Size = new System.Drawing.Size(64, 20);
            this.dtpStop.TabIndex = 38;
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "HH:mm";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(85, 16);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.ShowUpDown = true;
            this.dtpStart.Size = new System.Drawing.Size(64, 20);
            this.dtpStart.TabIndex = 37;
            // 
            // ckbInterupt
            // 
            this.ckbInterupt.AutoSize = true;
            this.ckbInterupt.Location = new System.Drawing.Point(36, 68);
            this.ckbInterupt.Name = "ckbInterupt";
            this.ckbInterupt.Size = new System.Drawing.Size(113, 17);
            this.ckbInterupt.TabIndex = 36;
            this.ckbInterupt.Text = "Interupt Download";
            this.ckbInterupt.UseVisualStyleBackColor = true;
            // 
            // ckbStop
            // 
            this.ckbStop.AutoSize = true;
            this.ckbStop.Location = new System.Drawing.Point(6, 43);
            this.ckbStop.Name = "ckbStop";
            this.ckbStop.Size = new System.Drawing.Size(62, 17);
            this.ckbStop.TabIndex = 35;
            this.ckbStop.Text = "Stop @";
            this.ckbStop.UseVisualStyleBackColor = true;
            // 
            // ckbStart
            // 
            this.ckbStart.AutoSize = true;
            this.ckbStart.Location = new System.Drawing.Point(6, 19);
            this.ckbStart.Name = "ckbStart";
            this.ckbStart.Size = new System.Drawing.Size(62, 17);
            this.ckbStart.TabIndex = 34;
            this.ckbStart.Text = "Start @";
            this.ckbStart.UseVisualStyleBackColor = true;
            // 
            // grbAE
            // 
            this.grbAE.Controls.Add(this.lblAEMb);
            this.grbAE.Controls.Add(this.lblAERetry);
            this.grbAE.Controls.Add(this.lblAEQue);
            this.grbAE.Controls.Add(this.lblAEFiles);
            this.grbAE.Controls.Add(this.btnAEMb);
            this.grbAE.Controls.Add(this.btnAERetry);
            this.grbAE.Controls.Add(this.btnAEQue);
            this.grbAE.Controls.Add(this.nudAERetry);
            this.grbAE.Controls.Add(this.ckbAERetry);
            this.grbAE.Controls.Add(this.nudAEMb);
            this.grbAE.Controls.Add(this.ckbAEMb);
            this.grbAE.Controls.Add(this.ckbAEQue);
            this.grbAE.Controls.Add(this.ckbAEFiles);
            this.grbAE.Controls.Add(this.nudAEFiles);
            this.grbAE.Controls.Add(this.btnAEFiles);
            this.grbAE.Location = new System.Drawing.Point(12, 12);
            this.grbAE.Name = "grbAE";
            this.grbAE.Size = new System.Drawing.Size(411, 134);
            this.grbAE.TabIndex = 35;
            this.grbAE.TabStop = false;
            this.grbAE.Text = "Auto-execute";
            // 
            // lblAEMb
            // 
            this.lblAEMb.AutoSize = true;
            this.lblAEMb.Location = new System.Drawing.Point(260, 49);
            this.lblAEMb.Name = "lblAEMb";
            this.lblAEMb.Size = new System.Drawing.Size(47, 13);
            this.lblAEMb.TabIndex = 32;
            this.lblAEMb.Text = "calc.exe";
            // 
            // lblAERetry
            // 
            this.lblAERetry.AutoSize = true;
            this.lblAERetry.Location = new System.Drawing.Point(260, 78);
            this.lblAERetry.Name = "lblAERetry";
            this.lblAERetry.Size = new System.Drawing.Size(47, 13);
            this.lblAERetry.TabIndex = 31;
            this.lblAERetry.Text = "calc.exe";
            // 
            // lblAEQue
            // 
            this.lblAEQue.AutoSize = true;
            this.lblAEQue.Location = new System.Drawing.Point(260, 107);
            this.lblAEQue.Name = "lblAEQue";
            this.lblAEQue.Size = new System.Drawing.Size(47, 13);
            this.lblAEQue.TabIndex = 30;
            this.lblAEQue.Text = "calc.exe";
            // 
            // lblAEFiles
            // 
            this.lblAEFiles.AutoSize = true;
            this.lblAEFiles.Location = new System.Drawing.Point(260, 20);
            this.lblAEFiles.Name = "lblAEFiles";
            this.lblAEFiles.Size = new System.Drawing.Size(47, 13);
            this.lblAEFiles.TabIndex = 29;
            this.lblAEFiles.Text = "calc.exe";
            // 
            // btnAEMb
            // 
            this.btnAEMb.Location = new System.Drawing.Point(195, 44);
            this.btnAEMb.Name = "btnAEMb";
            this.btnAEMb.Size = new System.Drawing.Size(59, 23);
            this.btnAEMb.TabIndex = 28;
            this.btnAEMb.Text = "Browse";
            this.btnAEMb.UseVisualStyleBackColor = true;
            this.btnAEMb.Click += new System.EventHandler(this.btnAEMb_Click);
            // 
            // btnAERetry
            // 
            this.btnAERetry.Location = new System.Drawing.Point(195, 73);
            this.btnAERetry.Name = "btnAERetry";
            this.btnAERetry.Size = new System.Drawing.Size(59, 23);
            this.btnAERetry.TabIndex = 27;
            this.btnAERetry.Text = "Browse";
            this.btnAERetry.UseVisualStyleBackColor = true;
            this.btnAERetry.Click += new System.EventHandler(this.btnAERetry_Click);
            // 
            // btnAEQue
            // 
            this.btnAEQue.Location = new System.Drawing.Point(195, 102);
            this.btnAEQue.Name = "btnAEQue";
            this.btnAEQue.Size = new System.Drawing.Size(59, 23);
            this.btnAEQue.TabIndex = 26;
            this.btnAEQue.Text = "Browse";
            this.btnAEQue.UseVisualStyleBackColor = true;
            this.btnAEQue.Click += new System.EventHandler(this.btnAEQue_Click);
            // 
            // nudAERetry
            // 
            this.nudAERetry.Location = new System.Drawing.Point(124, 76);
            this.nudAERetry.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nudAERetry.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAERetry.Name = "nudAERetry";
            this.nudAERetry.Size = new System.Drawing.Size(56, 20);
            this.nudAERetry.TabIndex = 24;
            this.nudAERetry.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckbAERetry
            // 
            this.ckbAERetry.AutoSize = true;
            this.ckbAERetry.Location = new System.Drawing.Point(6, 77);
            this.ckbAERetry.Name = "ckbAERetry";
            this.ckbAERetry.Size = new System.Drawing.Size(97, 17);
            this.ckbAERetry.TabIndex = 23;
            this.ckbAERetry.Text = "After xx Retries";
            this.ckbAERetry.UseVisualStyleBackColor = true;
            // 
            // nudAEMb
            // 
            this.nudAEMb.Location = new System.Drawing.Point(124, 47);
            this.nudAEMb.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.nudAEMb.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAEMb.Name = "nudAEMb";
            this.nudAEMb.Size = new System.Drawing.Size(56, 20);
            this.nudAEMb.TabIndex = 22;
            this.nudAEMb.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ckbAEMb
            // 
            this.ckbAEMb.AutoSize = true;
            this.ckbAEMb.Location = new System.Drawing.Point(6, 48);
            this.ckbAEMb.Name = "ckbAEMb";
            this.ckbAEMb.Size = new System.Drawing.Size(79, 17);
            this.ckbAEMb.TabIndex = 21;
            this.ckbAEMb.Text = "After xx Mb";
            this.ckbAEMb.UseVisualStyleBackColor = true;
            // 
            // ckbAEQue
            // 
            this.ckbAEQue.AutoSize = true;
            this.ckbAEQue.Location = new System.Drawing.Point(6, 106);
            this.ckbAEQue.Name = "ckbAEQue";
            this.ckbAEQue.Size = new System.Drawing.Size(112, 17);
            this.ckbAEQue.TabIndex = 20;
            this.ckbAEQue.Text = "After entire Queue";
            this.ckbAEQue.UseVisualStyleBackColor = true;
            // 
            // ckbAEFiles
            // 
            this.ckbAEFiles.AutoSize = true;
            this.ckbAEFiles.Location = new System.Drawing.Point(6, 19);
            this.ckbAEFiles.Name = "ckbAEFiles";
            this.ckbAEFiles.Size = new System.Drawing.Size(85, 17);
            this.ckbAEFiles.TabIndex = 19;
            this.ckbAEFiles.Text = "After xx Files";
            this.ckbAEFiles.UseVisualStyleBackColor = true;
            // 
            // nudAEFiles
            // 
            this.nudAEFiles.Location = new System.Drawing.Point(124, 18);
            this.nudAEFiles.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.nudAEFiles.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudAEFiles.Name = "nudAEFiles";
            this.nudAEFiles.Size = new System.Drawing.Size(56, 20);
            this.nudAEFiles.TabIndex = 18;
            this.nudAEFiles.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btnAEFiles
            // 
            this.btnAEFiles.Location = new System.Drawing.Point(195, 15);
            this.btnAEFiles.Name = "btnAEFiles";
            this.btnAEFiles.Size = new System.Drawing.Size(59, 23);
            this.btnAEFiles.TabIndex = 17;
            this.btnAEFiles.Text = "Browse";
            this.btnAEFiles.UseVisualStyleBackColor = true;
            this.btnAEFiles.Click += new System.EventHandler(this.btnAEFiles_Click);
            // 
            // grbBall
            // 
            this.grbBall.Controls.Add(this.ckbBallQueue);
            this.grbBall.Controls.Add(this.ckbBallFile);
            this.grbBall.Controls.Add(this.ckbBallErr);
            this.grbBall.Location = new System.Drawing.Point(223, 152);
            this.grbBall.Name = "grbBall";
            this.grbBall.Size = new System.Drawing.Size(200, 105);
            this.grbBall.TabIndex = 41;
            this.grbBall.TabStop = false;
            this.grbBall.Text = "Balloon Notification";
            // 
            // ckbBallQueue
            // 
            this.ckbBallQueue.AutoSize = true;
            this.ckbBallQueue.Location = new System.Drawing.Point(6, 65);
            this.ckbBallQueue.Name = "ckbBallQueue";
            this.ckbBallQueue.Size = new System.Drawing.Size(161, 17);
            this.ckbBallQueue.TabIndex = 2;
            this.ckbBallQueue.Text = "Display when Queue is done";
            this.ckbBallQueue.UseVisualStyleBackColor = true;
            // 
            // ckbBallFile
            // 
            this.ckbBallFile.AutoSize = true;
            this.ckbBallFile.Location = new System.Drawing.Point(6, 42);
            this.ckbBallFile.Name = "ckbBallFile";
            this.ckbBallFile.Size = new System.Drawing.Size(142, 17);
            this.ckbBallFile.TabIndex = 1;
            this.ckbBallFile.Text = "Display when file is done";
            this.ckbBallFile.UseVisualStyleBackColor = true;
            // 
            // ckbBallErr
            // 
            this.ckbBallErr.AutoSize = true;
            this.ckbBallErr.Location = new System.Drawing.Point(6, 19);
            this.ckbBallErr.Name = "ckbBallErr";
            this.ckbBallErr.Size = new System.Drawing.Size(90, 17);
            this.ckbBallErr.TabIndex = 0;
            this.ckbBallErr.Text = "Display Errors";
            this.ckbBallErr.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(224, 413);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(97, 23);
            this.btnOK.TabIndex = 42;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(327, 413);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 23);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grbOther
            // 
            this.grbOther.Controls.Add(this.ckbLog);
            this.grbOther.Controls.Add(this.lblExDown);
            this.grbOther.Controls.Add(this.ckbExDown);
            this.grbOther.Controls.Add(this.txtExDownArg);
            this.grbOther.Controls.Add(this.btnExDown);
            this.grbOther.Controls.Add(this.ckbMinitoTray);
            this.grbOther.Controls.Add(this.lblsec2retry);
            this.grbOther.Controls.Add(this.nudRetry);
            this.grbOther.Controls.Add(this.ckbStartDQue);
            this.grbOther.Controls.Add(this.ckbStartTray);
            this.grbOther.Location = new System.Drawing.Point(12, 263);
            this.grbOther.Name = "grbOther";
            this.grbOther.Size = new System.Drawing.Size(411, 143);
            this.grbOther.TabIndex = 46;
            this.grbOther.TabStop = false;
            this.grbOther.Text = "Other Options";
            // 
            // lblExDown
            // 
            this.lblExDown.AutoSize = true;
            this.lblExDown.Location = new System.Drawing.Point(117, 116);
            this.lblExDown.Name = "lblExDown";
            this.lblExDown.Size = new System.Drawing.Size(47, 13);
            this.lblExDown.TabIndex = 54;
            this.lblExDown.Text = "calc.exe";
            // 
            // ckbExDown
            // 
            this.ckbExDown.AutoSize = true;
            this.ckbExDown.Location = new System.Drawing.Point(6, 88);
            this.ckbExDown.Name = "ckbExDown";
            this.ckbExDown.Size = new System.Drawing.Size(194, 17);
            this.ckbExDown.TabIndex = 53;
            this.ckbExDown.Text = "Download with an External Program";
            this.ckbExDown.UseVisualStyleBackColor = true;
            // 
            // txtExDownArg
            // 
            this.txtExDownArg.Location = new System.Drawing.Point(217, 86);
            this.txtExDownArg.Name = "txtExDownArg";
            this.txtExDownArg.Size = new System.Drawing.Size(191, 20);
            this.txtExDownArg.TabIndex = 52;
            this.txtExDownArg.Tag = "Fill in the arguments for the application";
            this.txtExDownArg.Text = "%url%";
            // 
            // btnExDown
            // 
            this.btnExDown.Location = new System.Drawing.Point(36, 111);
            this.btnExDown.Name = "btnExDown";
            this.btnExDown.Size = new System.Drawing.Size(75, 23);
            this.btnExDown.TabIndex = 51;
            this.btnExDown.Text = "Browse";
            this.btnExDown.UseVisualStyleBackColor = true;
            this.btnExDown.Click += new System.EventHandler(this.btnExDown_Click);
            // 
            // ckbMinitoTray
            // 
            this.ckbMinitoTray.AutoSize = true;
            this.ckbMinitoTray.Location = new System.Drawing.Point(217, 43);
            this.ckbMinitoTray.Name = "ckbMinitoTray";
            this.ckbMinitoTray.Size = new System.Drawing.Size(166, 17);
            this.ckbMinitoTray.TabIndex = 50;
            this.ckbMinitoTray.Text = "When Minimized send to Tray";
            this.ckbMinitoTray.UseVisualStyleBackColor = true;
            // 
            // lblsec2retry
            // 
            this.lblsec2retry.AutoSize = true;
            this.lblsec2retry.Location = new System.Drawing.Point(214, 21);
            this.lblsec2retry.Name = "lblsec2retry";
            this.lblsec2retry.Size = new System.Drawing.Size(94, 13);
            this.lblsec2retry.TabIndex = 49;
            this.lblsec2retry.Text = "Seconds until retry";
            // 
            // nudRetry
            // 
            this.nudRetry.Location = new System.Drawing.Point(314, 19);
            this.nudRetry.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.nudRetry.Name = "nudRetry";
            this.nudRetry.Size = new System.Drawing.Size(53, 20);
            this.nudRetry.TabIndex = 48;
            this.nudRetry.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // ckbStartDQue
            // 
            this.ckbStartDQue.AutoSize = true;
            this.ckbStartDQue.Location = new System.Drawing.Point(6, 19);
            this.ckbStartDQue.Name = "ckbStartDQue";
            this.ckbStartDQue.Size = new System.Drawing.Size(159, 17);
            this.ckbStartDQue.TabIndex = 47;
            this.ckbStartDQue.Text = "Download Queue on startup";
            this.ckbStartDQue.UseVisualStyleBackColor = true;
            // 
            // ckbStartTray
            // 
            this.ckbStartTray.AutoSize = true;
            this.ckbStartTray.Location = new System.Drawing.Point(6, 42);
            this.ckbStartTray.Name = "ckbStartTray";
            this.ckbStartTray.Size = new System.Drawing.Size(83, 17);
            this.ckbStartTray.TabIndex = 46;
            this.ckbStartTray.Text = "Start in Tray";
            this.ckbStartTray.UseVisualStyleBackColor = true;
            // 
            // ckbLog
            // 
            this.ckbLog.AutoSize = true;
            this.ckbLog.Location = new System.Drawing.Point(6, 65);
            this.ckbLog.Name = "ckbLog";
            this.ckbLog.Size = new System.Drawing.Size(107, 17);
            this.ckbLog.TabIndex = 55;
            this.ckbLog.Text = "Generate Log file";
            this.ckbLog.UseVisualStyleBackColor = true;
            // 
            // frmConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 448);
            this.Controls.Add(this.grbOther);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbBall);
            this.Controls.Add(this.grbAE);
            this.Controls.Add(this.grbShed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Config";
            this.grbShed.ResumeLayout(false);
            this.grbShed.PerformLayout();
            this.grbAE.ResumeLayout(false);
            this.grbAE.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAERetry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAEMb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAEFiles)).EndInit();
            this.grbBall.ResumeLayout(false);
            this.grbBall.PerformLayout();
            this.grbOther.ResumeLayout(false);
            this.grbOther.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetry)).EndInit();
            this.ResumeLayout(false);

        }

        public void LoadConfig()
        {
            // When the file is missing, config keeps its defaults, and no file is written until OK
            // is pressed.
            if (File.Exists(ConfigFile))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Config));
                // Both are closed even when the file is malformed and Deserialize throws, the
                // XmlReader before the underlying stream it reads from.
                using (FileStream stream = new FileStream(ConfigFile, FileMode.Open))
                {
                    // With DTD processing prohibited, a file containing a DOCTYPE fails with an
                    // XmlException, and a null resolver loads no external resources. Nothing here
                    // catches exceptions, so they reach the constructor.
                    XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (XmlReader xmlReader = XmlReader.Create(stream, settings))
                        config = (Config)serializer.Deserialize(xmlReader);
                }
            }
        }

        public void SaveConfig()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Config));
            // Passing false truncates the file, so each save replaces its whole content with the
            // current config.
            TextWriter writer = new StreamWriter(ConfigFile, false);
            serializer.Serialize(writer, config);
            writer.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves config and the file untouched, so any edits made in the dialog are dropped.
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Writes into the same instance that LoadConfig produced, so any Config properties
            // this form does not show keep their loaded values when serialized.
            config.AEFiles = ckbAEFiles.Checked;
            config.AENFiles = nudAEFiles.Value;
            config.AEFilesEXE = lblAEFiles.Tag.ToString();
            config.AEMB = ckbAEMb.Checked;
            config.AENMB = nudAEMb.Value;
            config.AEMBEXE = lblAEMb.Tag.ToString();
            config.AERetry = ckbAERetry.Checked;
            config.AENRetry = nudAERetry.Value;
            config.AERetryEXE = lblAERetry.Tag.ToString();
            config.AEQueue = ckbAEQue.Checked;
            config.AEQueueEXE = lblAEQue.Tag.ToString();
            config.BALERR = ckbBallErr.Checked;
            config.BALLFileEnd = ckbBallFile.Checked;
            config.BALLQueueEnd = ckbBallQueue.Checked;
            config.DownloadInterupt = ckbInterupt.Checked;
            config.DownloadStart = dtpStart.Value;
            config.DownloadStop = dtpStop.Value;
            config.SchedulerStart = ckbStart.Checked;
            config.SchedulerStop = ckbStop.Checked;
            config.StartDown = ckbStartDQue.Checked;
            config.StartMinimized = ckbStartTray.Checked;
            config.TryAgain = nudRetry.Value;
            config.MiniToTray = ckbMinitoTray.Checked;
            config.Log = ckbLog.Checked;
            config.ExDown = ckbExDown.Checked;
            config.ExDownEXE = lblExDown.Text;
            config.ExDownArg = txtExDownArg.Text;

            // If SaveConfig throws, Close is never reached and the dialog stays open.
            SaveConfig();

            Close();
        }

        private void btnAEFiles_Click(object sender, EventArgs e)
        {
            // All five Browse buttons share this dialog. Clearing FileName first means a cancelled
            // dialog leaves it empty, so the check below keeps the label's current choice instead
            // of reusing a file picked earlier through another button.
            openFileDialog.FileName = "";
            openFileDialog.ShowDialog();

            if (openFileDialog.FileName != "")
            {
                lblAEFiles.Tag = openFileDialog.FileName;
                lblAEFiles.Text = openFileDialog.FileName.Substring(openFileDialog.FileName.LastIndexOf('\\') + 1);
            }
        }

        private void btnAEMb_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = "";

            openFileDialog.ShowDialog();

            if (openFileDialog.FileName != "")
            {
                lblAEMb.Tag = openFileDialog.FileName;
                lblAEMb.Text = openFileDialog.FileName.Substring(openFileDialog.FileName.LastIndexOf('\\') + 1);
            }
        }

        private void btnAERetry_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = "";
            openFileDialog.ShowDialog();

            if (openFileDialog.FileName != "")
            {
                lblAERetry.Tag = openFileDialog.FileName;
                lblAERetry.Text = openFileDialog.FileName.Substring(openFileDialog.FileName.LastIndexOf('\\') + 1);
            }
        }

        private void btnAEQue_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = "";
            openFileDialog.ShowDialog();

            if (openFileDialog.FileName != "")
            {
                lblAEQue.Tag = openFileDialog.FileName;
                lblAEQue.Text = openFileDialog.FileName.Substring(openFileDialog.FileName.LastIndexOf('\\') + 1);
            }
        }

        private void btnExDown_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = "";
            openFileDialog.ShowDialog();

            if (openFileDialog.FileName != "")
            {
                // Stores the full path rather than just the file name, which is how the
                // constructor and btnOK_Click handle lblExDown.
                lblExDown.Text = openFileDialog.FileName;
            }
        }
    }
}
