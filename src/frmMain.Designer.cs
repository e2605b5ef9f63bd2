namespace VISSIMConvertor
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.grpFileInput = new System.Windows.Forms.GroupBox();
            this.txtOutPutFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.btnOutputFolder = new System.Windows.Forms.Button();
            this.btnOpenSrc = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pboxLoader = new System.Windows.Forms.PictureBox();
            this.lblCurrentFile = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnStopAs = new System.Windows.Forms.Button();
            this.btnOpenOutputFolder = new System.Windows.Forms.Button();
            this.prgMain = new System.Windows.Forms.ProgressBar();
            this.btnGenerateBTDetection = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.LinkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grpFileInput.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxLoader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpFileInput
            // 
            this.grpFileInput.Controls.Add(this.txtOutPutFolder);
            this.grpFileInput.Controls.Add(this.label1);
            this.grpFileInput.Controls.Add(this.label2);
            this.grpFileInput.Controls.Add(this.txtInput);
            this.grpFileInput.Controls.Add(this.btnOutputFolder);
            this.grpFileInput.Controls.Add(this.btnOpenSrc);
            this.grpFileInput.Location = new System.Drawing.Point(25, 84);
            this.grpFileInput.Name = "grpFileInput";
            this.grpFileInput.Size = new System.Drawing.Size(542, 131);
            this.grpFileInput.TabIndex = 3;
            this.grpFileInput.TabStop = false;
            this.grpFileInput.Text = "Simulation Result Files";
            // 
            // txtOutPutFolder
            // 
            this.txtOutPutFolder.Location = new System.Drawing.Point(105, 87);
            this.txtOutPutFolder.Name = "txtOutPutFolder";
            this.txtOutPutFolder.Size = new System.Drawing.Size(337, 20);
            this.txtOutPutFolder.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Output Folder";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Input File(s):";
            // 
            // txtInput
            // 
            this.txtInput.Location = new System.Drawing.Point(105, 43);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(337, 20);
            this.txtInput.TabIndex = 0;
            // 
            // btnOutputFolder
            // 
            this.btnOutputFolder.Location = new System.Drawing.Point(448, 85);
            this.btnOutputFolder.Name = "btnOutputFolder";
            this.btnOutputFolder.Size = new System.Drawing.Size(75, 23);
            this.btnOutputFolder.TabIndex = 3;
            this.btnOutputFolder.Text = "Browse";
            this.btnOutputFolder.UseVisualStyleBackColor = true;
            this.btnOutputFolder.Click += new System.EventHandler(this.btnOutputFolder_Click);
            // 
            // btnOpenSrc
            // 
            this.btnOpenSrc.Location = new System.Drawing.Point(448, 41);
            this.btnOpenSrc.Name = "btnOpenSrc";
            this.btnOpenSrc.Size = new System.Drawing.Size(75, 23);
            this.btnOpenSrc.TabIndex = 1;
            this.btnOpenSrc.Text = "Browse";
            this.btnOpenSrc.UseVisualStyleBackColor = true;
            this.btnOpenSrc.Click += new System.EventHandler(this.btnOpenSrc_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pboxLoader);
            this.groupBox1.Controls.Add(this.lblCurrentFile);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnStopAs);
            this.groupBox1.Controls.Add(this.btnOpenOutputFolder);
            this.groupBox1.Controls.Add(this.prgMain);
            this.groupBox1.Controls.Add(this.btnGenerateBTDetection);
            this.groupBox1.Location = new System.Drawing.Point(25, 230);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(542, 144);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Convert:";
            // 
            // pboxLoader
            // 
            this.pboxLoader.Image = global::VISSIMConvertor.Properties.Resources.ajax_loader;
            this.pboxLoader.Location = new System.Drawing.Point(105, 20);
            this.pboxLoader.Name = "pboxLoader";
            this.pboxLoader.Size = new System.Drawing.Size(16, 16);
            this.pboxLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pboxLoader.TabIndex = 24;
            this.pboxLoader.TabStop = false;
            this.pboxLoader.Visible = false;
            // 
            // lblCurrentFile
            // 
            this.lblCurrentFile.AutoSize = true;
            this.lblCurrentFile.Location = new System.Drawing.Point(127, 23);
            this.lblCurrentFile.Name = "lblCurrentFile";
            this.lblCurrentFile.Size = new System.Drawing.Size(0, 13);
            this.lblCurrentFile.TabIndex = 23;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "Overall Progress:";
            // 
            // btnStopAs
            // 
            this.btnStopAs.Enabled = false;
            this.btnStopAs.Location = new System.Drawing.Point(270, 92);
            this.btnStopAs.Name = "btnStopAs";
            this.btnStopAs.Size = new System.Drawing.Size(115, 30);
            this.btnStopAs.TabIndex = 5;
            this.btnStopAs.Text = "Stop";
            this.btnStopAs.UseVisualStyleBackColor = true;
            this.btnStopAs.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnOpenOutputFolder
            // 
            this.btnOpenOutputFolder.Enabled = false;
            this.btnOpenOutputFolder.Location = new System.Drawing.Point(408, 92);
            this.btnOpenOutputFolder.Name = "btnOpenOutputFolder";
            this.btnOpenOutputFolder.Size = new System.Drawing.Size(115, 30);
            this.btnOpenOutputFolder.TabIndex = 6;
            this.btnOpenOutputFolder.Text = "Open Output Folder";
            this.btnOpenOutputFolder.UseVisualStyleBackColor = true;
            this.btnOpenOutputFolder.Click += new System.EventHandler(this.btnOpenOutputFolder_Click);
            // 
            // prgMain
            // 
            this.prgMain.Location = new System.Drawing.Point(105, 48);
            this.prgMain.Name = "prgMain";
            this.prgMain.Size = new System.Drawing.Size(418, 23);
            this.prgMain.TabIndex = 12;
            // 
            // btnGenerateBTDetection
            // 
            this.btnGenerateBTDetection.Location = new System.Drawing.Point(105, 92);
            this.btnGenerateBTDetection.Name = "btnGenerateBTDetection";
            this.btnGenerateBTDetection.Size = new System.Drawing.Size(142, 30);
            this.btnGenerateBTDetection.TabIndex = 4;
            this.btnGenerateBTDetection.Text = "Convert";
            this.btnGenerateBTDetection.UseVisualStyleBackColor = true;
            this.btnGenerateBTDetection.Click += new System.EventHandler(this.btnGenerateBTDetection_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(22, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(239, 17);
            this.label3.TabIndex = 13;
            this.label3.Text = "Simulation Result Convertor for VISSIM";
            // 
            // LinkLabel1
            // 
            this.LinkLabel1.AutoSize = true;
            this.LinkLabel1.Location = new System.Drawing.Point(455, 391);
            this.LinkLabel1.Name = "LinkLabel1";
            this.LinkLabel1.Size = new System.Drawing.Size(93, 13);
            this.LinkLabel1.TabIndex = 23;
            this.LinkLabel1.TabStop = true;
            this.LinkLabel1.Text = "www.developer-site.example";
            this.LinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(22, 391);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(163, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = "Developed by Sam Taylor";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(482, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(85, 68);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 425);
            this.Controls.Add(this.LinkLabel1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpFileInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SimCon 1.0";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.grpFileInput.ResumeLayout(false);
            this.grpFileInput.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxLoader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpFileInput;
        private System.Windows.Forms.TextBox txtOutPutFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtInput;
        private System.Windows.Forms.Button btnOutputFolder;
        private System.Windows.Forms.Button btnOpenSrc;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOpenOutputFolder;
        private System.Windows.Forms.ProgressBar prgMain;
        private System.Windows.Forms.Button btnGenerateBTDetection;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnStopAs;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.LinkLabel LinkLabel1;
        internal System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblCurrentFile;
        private System.Windows.Forms.PictureBox pboxLoader;
    }
}
