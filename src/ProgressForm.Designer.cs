using System.ComponentModel;
using System.Windows.Forms;

namespace Event_File_Reader_7_2
{
    public class ProgressForm : Form
    {
        private IContainer components;
        public Button btn_Cancel;
        public ProgressBar progressBar1;
        public Label lbl_fileStatus;
        public Label lbl_TimeEstimate;

        private int NumberOfFiles { get; set; }

        public bool IsCancelSelected { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="numberOfFiles"></param>
        public ProgressForm(int numberOfFiles)
        {
            InitializeComponent();
            NumberOfFiles = numberOfFiles;
        }

        /// <summary>
        /// Updates progress bar for file reading progress
        /// </summary>
        /// <param name="fileIndex"></param>
        /// <param name="estimatedTimeRemainingInS"></param>
        public void UpdateProgress(int fileIndex, double estimatedTimeRemainingInS)
        {
            int estTimeInM = (int)estimatedTimeRemainingInS / 60;
            int estTimeInS = (int)estimatedTimeRemainingInS % 60;

            lbl_fileStatus.Text = string.Format("Processing file {0}/{1}", fileIndex, NumberOfFiles);
            lbl_fileStatus.Refresh();
            lbl_TimeEstimate.Text = string.Format("Estimated time remaining: {0}m {1}s", estTimeInM, estTimeInS);
            lbl_TimeEstimate.Refresh();
            progressBar1.Maximum = NumberOfFiles;
            progressBar1.Value = fileIndex;

        }

        /// <summary>
        /// Clean up is resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lbl_fileStatus = new System.Windows.Forms.Label();
            this.lbl_TimeEstimate = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(56, 79);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(455, 21);
            this.progressBar1.TabIndex = 0;
            // 
            // lbl_fileStatus
            // 
            this.lbl_fileStatus.AutoSize = true;
            this.lbl_fileStatus.Location = new System.Drawing.Point(84, 34);
            this.lbl_fileStatus.Name = "lbl_fileStatus";
            this.lbl_fileStatus.Size = new System.Drawing.Size(78, 13);
            this.lbl_fileStatus.TabIndex = 2;
            this.lbl_fileStatus.Text = "Processing file ";
            // 
            // lbl_TimeEstimate
            // 
            this.lbl_TimeEstimate.AutoSize = true;
            this.lbl_TimeEstimate.Location = new System.Drawing.Point(84, 57);
            this.lbl_TimeEstimate.Name = "lbl_TimeEstimate";
            this.lbl_TimeEstimate.Size = new System.Drawing.Size(126, 13);
            this.lbl_TimeEstimate.TabIndex = 3;
            this.lbl_TimeEstimate.Text = "Estimated time remaining:";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(214, 120);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(151, 36);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 174);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lbl_TimeEstimate);
            this.Controls.Add(this.lbl_fileStatus);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProgressForm";
            this.Text = "Processing file updates";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
