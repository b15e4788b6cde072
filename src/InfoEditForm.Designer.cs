using System;
using System.Windows.Forms;

namespace FENSALIO
{
    partial class InfoEditForm
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblTitle;
        private Label lblDetailedText;
        private Label lblListText;
        private Label lblCatergory;
        private Label lblServiceName;
        private TextBox txtTitle;
        private ComboBox cboCategory;
        private TextBox txtListText;
        private TextBox txtDetailedText;
        private DateTimePicker dtpStart;
        private Label lblStart;
        private Label lblPlayPosition;
        private DateTimePicker dtpPlayPosition;
        private Button btnResetPlayPosition;
        private Label lblEnd;
        private DateTimePicker dtpEnd;
        private Button btnCancel;
        private Button btnOk;
        private ComboBox cboServicename;
        private CheckBox chkChildrenLock;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoEditForm));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDetailedText = new System.Windows.Forms.Label();
            this.lblListText = new System.Windows.Forms.Label();
            this.lblCatergory = new System.Windows.Forms.Label();
            this.lblServiceName = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.cboCategory = new System.Windows.Forms.ComboBox();
            this.txtListText = new System.Windows.Forms.TextBox();
            this.txtDetailedText = new System.Windows.Forms.TextBox();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblPlayPosition = new System.Windows.Forms.Label();
            this.dtpPlayPosition = new System.Windows.Forms.DateTimePicker();
            this.btnResetPlayPosition = new System.Windows.Forms.Button();
            this.lblEnd = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.cboServicename = new System.Windows.Forms.ComboBox();
            this.chkChildrenLock = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(4, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(30, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Titel:";
            // 
            // lblDetailedText
            // 
            this.lblDetailedText.AutoSize = true;
            this.lblDetailedText.Location = new System.Drawing.Point(4, 65);
            this.lblDetailedText.Name = "lblDetailedText";
            this.lblDetailedText.Size = new System.Drawing.Size(37, 13);
            this.lblDetailedText.TabIndex = 4;
            this.lblDetailedText.Text = "Detail:";
            // 
            // lblListText
            // 
            this.lblListText.AutoSize = true;
            this.lblListText.Location = new System.Drawing.Point(4, 39);
            this.lblListText.Name = "lblListText";
            this.lblListText.Size = new System.Drawing.Size(43, 13);
            this.lblListText.TabIndex = 2;
            this.lblListText.Text = "Listtext:";
            // 
            // lblCatergory
            // 
            this.lblCatergory.AutoSize = true;
            this.lblCatergory.Location = new System.Drawing.Point(4, 155);
            this.lblCatergory.Name = "lblCatergory";
            this.lblCatergory.Size = new System.Drawing.Size(55, 13);
            this.lblCatergory.TabIndex = 6;
            this.lblCatergory.Text = "Kategorie:";
            // 
            // lblServiceName
            // 
            this.lblServiceName.AutoSize = true;
            this.lblServiceName.Location = new System.Drawing.Point(4, 182);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.Size = new System.Drawing.Size(57, 13);
            this.lblServiceName.TabIndex = 8;
            this.lblServiceName.Text = "Programm:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(62, 10);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(366, 20);
            this.txtTitle.TabIndex = 1;
            // 
            // cboCategory
            // 
            this.cboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategory.FormattingEnabled = true;
            this.cboCategory.Location = new System.Drawing.Point(62, 152);
            this.cboCategory.MaxDropDownItems = 12;
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new System.Drawing.Size(138, 21);
            this.cboCategory.TabIndex = 7;
            // 
            // txtListText
            // 
            this.txtListText.Location = new System.Drawing.Point(62, 36);
            this.txtListText.Name = "txtListText";
            this.txtListText.Size = new System.Drawing.Size(366, 20);
            this.txtListText.TabIndex = 3;
            // 
            // txtDetailedText
            // 
            this.txtDetailedText.Location = new System.Drawing.Point(62, 62);
            this.txtDetailedText.Multiline = true;
            this.txtDetailedText.Name = "txtDetailedText";
            this.txtDetailedText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDetailedText.Size = new System.Drawing.Size(366, 84);
            this.txtDetailedText.TabIndex = 5;
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(62, 205);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(138, 20);
            this.dtpStart.TabIndex = 12;
            this.dtpStart.ValueChanged += new System.EventHandler(this.dtpStart_ValueChanged);
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(4, 209);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(32, 13);
            this.lblStart.TabIndex = 11;
            this.lblStart.Text = "Start:";
            // 
            // lblPlayPosition
            // 
            this.lblPlayPosition.AutoSize = true;
            this.lblPlayPosition.Location = new System.Drawing.Point(4, 235);
            this.lblPlayPosition.Name = "lblPlayPosition";
            this.lblPlayPosition.Size = new System.Drawing.Size(47, 13);
            this.lblPlayPosition.TabIndex = 15;
            this.lblPlayPosition.Text = "Position:";
            // 
            // dtpPlayPosition
            // 
            this.dtpPlayPosition.CustomFormat = "HH:mm:ss";
            this.dtpPlayPosition.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpPlayPosition.Location = new System.Drawing.Point(62, 231);
            this.dtpPlayPosition.Name = "dtpPlayPosition";
            this.dtpPlayPosition.ShowUpDown = true;
            this.dtpPlayPosition.Size = new System.Drawing.Size(70, 20);
            this.dtpPlayPosition.TabIndex = 16;
            // 
            // btnResetPlayPosition
            // 
            this.btnResetPlayPosition.Location = new System.Drawing.Point(62, 254);
            this.btnResetPlayPosition.Name = "btnResetPlayPosition";
            this.btnResetPlayPosition.Size = new System.Drawing.Size(128, 23);
            this.btnResetPlayPosition.TabIndex = 17;
            this.btnResetPlayPosition.Text = "Pos. auf Anfang stellen";
            this.btnResetPlayPosition.UseVisualStyleBackColor = true;
            this.btnResetPlayPosition.Click += new System.EventHandler(this.btnResetPlayPosition_Click);
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(249, 209);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(35, 13);
            this.lblEnd.TabIndex = 13;
            this.lblEnd.Text = "Ende:";
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dtpEnd.Enabled = false;
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(290, 205);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(138, 20);
            this.dtpEnd.TabIndex = 14;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(272, 295);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(353, 295);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 19;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cboServicename
            // 
            this.cboServicename.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboServicename.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboServicename.FormattingEnabled = true;
            this.cboServicename.Location = new System.Drawing.Point(62, 179);
            this.cboServicename.Name = "cboServicename";
            this.cboServicename.Size = new System.Drawing.Size(138, 21);
            this.cboServicename.TabIndex = 9;
            // 
            // chkChildrenLock
            // 
            this.chkChildrenLock.AutoSize = true;
            this.chkChildrenLock.Location = new System.Drawing.Point(290, 181);
            this.chkChildrenLock.Name = "chkChildrenLock";
            this.chkChildrenLock.Size = new System.Drawing.Size(102, 17);
            this.chkChildrenLock.TabIndex = 10;
            this.chkChildrenLock.Text = "Kindersicherung";
            this.chkChildrenLock.UseVisualStyleBackColor = true;
            // 
            // InfoEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(438, 328);
            this.Controls.Add(this.chkChildrenLock);
            this.Controls.Add(this.cboServicename);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnResetPlayPosition);
            this.Controls.Add(this.dtpPlayPosition);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblDetailedText);
            this.Controls.Add(this.lblListText);
            this.Controls.Add(this.lblPlayPosition);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.lblCatergory);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.lblServiceName);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.cboCategory);
            this.Controls.Add(this.txtListText);
            this.Controls.Add(this.txtDetailedText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Infos bearbeiten";
            this.Load += new System.EventHandler(this.InfoEditForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
