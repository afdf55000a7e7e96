namespace Event_File_Reader_7_2
{
    partial class Form1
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.dgv_Main = new System.Windows.Forms.DataGridView();
            this.EventNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMsTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDetails = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grp_DisplayOptions = new System.Windows.Forms.GroupBox();
            this.tlp_TitleTtlOptions = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_TtlOptionTitle = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbox_Pin4_32 = new System.Windows.Forms.ComboBox();
            this.txt_Pin4_32 = new System.Windows.Forms.TextBox();
            this.txt_Pin3 = new System.Windows.Forms.TextBox();
            this.txt_Pin2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_EventName = new System.Windows.Forms.Label();
            this.lbl_RiseFall = new System.Windows.Forms.Label();
            this.lbl_PinTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbox_Pin1 = new System.Windows.Forms.ComboBox();
            this.cbox_Pin2 = new System.Windows.Forms.ComboBox();
            this.cbox_Pin3 = new System.Windows.Forms.ComboBox();
            this.txt_Pin1 = new System.Windows.Forms.TextBox();
            this.btn_CheckAll = new System.Windows.Forms.Button();
            this.btn_UncheckAll = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_Apply = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.btn_Load = new System.Windows.Forms.Button();
            this.lbl_Header = new System.Windows.Forms.Label();
            this.btn_SaveToCSV = new System.Windows.Forms.Button();
            this.gbox_Delimiter = new System.Windows.Forms.GroupBox();
            this.rad_Comma = new System.Windows.Forms.RadioButton();
            this.rad_Tab = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Main)).BeginInit();
            this.grp_DisplayOptions.SuspendLayout();
            this.tlp_TitleTtlOptions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbox_Delimiter.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_Main
            // 
            this.dgv_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_Main.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_Main.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Main.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EventNumber,
            this.ColTime,
            this.ColMsTime,
            this.TimeSource,
            this.ColType,
            this.ColDetails});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Main.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_Main.Location = new System.Drawing.Point(230, 139);
            this.dgv_Main.Name = "dgv_Main";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_Main.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_Main.Size = new System.Drawing.Size(880, 586);
            this.dgv_Main.TabIndex = 0;
            this.dgv_Main.Resize += new System.EventHandler(this.dgv_Main_Resize);
            // 
            // EventNumber
            // 
            this.EventNumber.HeaderText = "Event number";
            this.EventNumber.Name = "EventNumber";
            this.EventNumber.ReadOnly = true;
            this.EventNumber.Width = 55;
            // 
            // ColTime
            // 
            this.ColTime.HeaderText = "Time Stamp";
            this.ColTime.Name = "ColTime";
            this.ColTime.ReadOnly = true;
            this.ColTime.Width = 85;
            // 
            // ColMsTime
            // 
            this.ColMsTime.HeaderText = "Time (ms from midnight)";
            this.ColMsTime.Name = "ColMsTime";
            this.ColMsTime.ReadOnly = true;
            this.ColMsTime.Width = 120;
            // 
            // TimeSource
            // 
            this.TimeSource.HeaderText = "Time Source";
            this.TimeSource.Name = "TimeSource";
            this.TimeSource.ReadOnly = true;
            this.TimeSource.Width = 70;
            // 
            // ColType
            // 
            this.ColType.HeaderText = "Event Type";
            this.ColType.Name = "ColType";
            this.ColType.ReadOnly = true;
            this.ColType.Width = 125;
            // 
            // ColDetails
            // 
            this.ColDetails.HeaderText = "Details";
            this.ColDetails.Name = "ColDetails";
            this.ColDetails.ReadOnly = true;
            this.ColDetails.Width = 900;
            // 
            // grp_DisplayOptions
            // 
            this.grp_DisplayOptions.Controls.Add(this.tlp_TitleTtlOptions);
            this.grp_DisplayOptions.Controls.Add(this.tableLayoutPanel1);
            this.grp_DisplayOptions.Controls.Add(this.btn_CheckAll);
            this.grp_DisplayOptions.Controls.Add(this.btn_UncheckAll);
            this.grp_DisplayOptions.Controls.Add(this.btn_Save);
            this.grp_DisplayOptions.Controls.Add(this.btn_Apply);
            this.grp_DisplayOptions.Controls.Add(this.checkedListBox1);
            this.grp_DisplayOptions.Location = new System.Drawing.Point(7, 133);
            this.grp_DisplayOptions.Name = "grp_DisplayOptions";
            this.grp_DisplayOptions.Size = new System.Drawing.Size(217, 595);
            this.grp_DisplayOptions.TabIndex = 1;
            this.grp_DisplayOptions.TabStop = false;
            this.grp_DisplayOptions.Text = "Display options";
            // 
            // tlp_TitleTtlOptions
            // 
            this.tlp_TitleTtlOptions.ColumnCount = 1;
            this.tlp_TitleTtlOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_TitleTtlOptions.Controls.Add(this.lbl_TtlOptionTitle, 0, 0);
            this.tlp_TitleTtlOptions.Location = new System.Drawing.Point(9, 403);
            this.tlp_TitleTtlOptions.Name = "tlp_TitleTtlOptions";
            this.tlp_TitleTtlOptions.RowCount = 1;
            this.tlp_TitleTtlOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_TitleTtlOptions.Size = new System.Drawing.Size(200, 21);
            this.tlp_TitleTtlOptions.TabIndex = 7;
            // 
            // lbl_TtlOptionTitle
            // 
            this.lbl_TtlOptionTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_TtlOptionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_TtlOptionTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_TtlOptionTitle.Location = new System.Drawing.Point(3, 0);
            this.lbl_TtlOptionTitle.Name = "lbl_TtlOptionTitle";
            this.lbl_TtlOptionTitle.Size = new System.Drawing.Size(194, 21);
            this.lbl_TtlOptionTitle.TabIndex = 0;
            this.lbl_TtlOptionTitle.Text = "Digital Input Event Display Options";
            this.lbl_TtlOptionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.1005F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.19598F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.70352F));
            this.tableLayoutPanel1.Controls.Add(this.cbox_Pin4_32, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.txt_Pin4_32, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.txt_Pin3, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.txt_Pin2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_EventName, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_RiseFall, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_PinTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.cbox_Pin1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbox_Pin2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbox_Pin3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txt_Pin1, 2, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 427);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 129);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // cbox_Pin4_32
            // 
            this.cbox_Pin4_32.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbox_Pin4_32.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_Pin4_32.FormattingEnabled = true;
            this.cbox_Pin4_32.Location = new System.Drawing.Point(43, 103);
            this.cbox_Pin4_32.Name = "cbox_Pin4_32";
            this.cbox_Pin4_32.Size = new System.Drawing.Size(72, 21);
            this.cbox_Pin4_32.TabIndex = 17;
            // 
            // txt_Pin4_32
            // 
            this.txt_Pin4_32.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Pin4_32.Location = new System.Drawing.Point(121, 103);
            this.txt_Pin4_32.Name = "txt_Pin4_32";
            this.txt_Pin4_32.Size = new System.Drawing.Size(76, 20);
            this.txt_Pin4_32.TabIndex = 21;
            this.txt_Pin4_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txt_Pin3
            // 
            this.txt_Pin3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Pin3.Location = new System.Drawing.Point(121, 78);
            this.txt_Pin3.Name = "txt_Pin3";
            this.txt_Pin3.Size = new System.Drawing.Size(76, 20);
            this.txt_Pin3.TabIndex = 20;
            this.txt_Pin3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txt_Pin2
            // 
            this.txt_Pin2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Pin2.Location = new System.Drawing.Point(121, 53);
            this.txt_Pin2.Name = "txt_Pin2";
            this.txt_Pin2.Size = new System.Drawing.Size(76, 20);
            this.txt_Pin2.TabIndex = 19;
            this.txt_Pin2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(3, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 25);
            this.label1.TabIndex = 10;
            this.label1.Text = "1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_EventName
            // 
            this.lbl_EventName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_EventName.Location = new System.Drawing.Point(121, 0);
            this.lbl_EventName.Name = "lbl_EventName";
            this.lbl_EventName.Size = new System.Drawing.Size(76, 25);
            this.lbl_EventName.TabIndex = 9;
            this.lbl_EventName.Text = "Event name";
            this.lbl_EventName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_RiseFall
            // 
            this.lbl_RiseFall.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_RiseFall.Location = new System.Drawing.Point(43, 0);
            this.lbl_RiseFall.Name = "lbl_RiseFall";
            this.lbl_RiseFall.Size = new System.Drawing.Size(72, 25);
            this.lbl_RiseFall.TabIndex = 8;
            this.lbl_RiseFall.Text = "Rise/Fall";
            this.lbl_RiseFall.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_PinTitle
            // 
            this.lbl_PinTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_PinTitle.Location = new System.Drawing.Point(3, 0);
            this.lbl_PinTitle.Name = "lbl_PinTitle";
            this.lbl_PinTitle.Size = new System.Drawing.Size(34, 25);
            this.lbl_PinTitle.TabIndex = 7;
            this.lbl_PinTitle.Text = "Pin #";
            this.lbl_PinTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(3, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 25);
            this.label2.TabIndex = 11;
            this.label2.Text = "2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(3, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 25);
            this.label3.TabIndex = 12;
            this.label3.Text = "3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(3, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 29);
            this.label4.TabIndex = 13;
            this.label4.Text = "4-32";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbox_Pin1
            // 
            this.cbox_Pin1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbox_Pin1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_Pin1.FormattingEnabled = true;
            this.cbox_Pin1.Location = new System.Drawing.Point(43, 28);
            this.cbox_Pin1.Name = "cbox_Pin1";
            this.cbox_Pin1.Size = new System.Drawing.Size(72, 21);
            this.cbox_Pin1.TabIndex = 14;
            // 
            // cbox_Pin2
            // 
            this.cbox_Pin2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbox_Pin2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_Pin2.FormattingEnabled = true;
            this.cbox_Pin2.Location = new System.Drawing.Point(43, 53);
            this.cbox_Pin2.Name = "cbox_Pin2";
            this.cbox_Pin2.Size = new System.Drawing.Size(72, 21);
            this.cbox_Pin2.TabIndex = 15;
            // 
            // cbox_Pin3
            // 
            this.cbox_Pin3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbox_Pin3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_Pin3.FormattingEnabled = true;
            this.cbox_Pin3.Location = new System.Drawing.Point(43, 78);
            this.cbox_Pin3.Name = "cbox_Pin3";
            this.cbox_Pin3.Size = new System.Drawing.Size(72, 21);
            this.cbox_Pin3.TabIndex = 16;
            // 
            // txt_Pin1
            // 
            this.txt_Pin1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Pin1.Location = new System.Drawing.Point(121, 28);
            this.txt_Pin1.Name = "txt_Pin1";
            this.txt_Pin1.Size = new System.Drawing.Size(76, 20);
            this.txt_Pin1.TabIndex = 18;
            this.txt_Pin1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btn_CheckAll
            // 
            this.btn_CheckAll.Location = new System.Drawing.Point(6, 16);
            this.btn_CheckAll.Name = "btn_CheckAll";
            this.btn_CheckAll.Size = new System.Drawing.Size(74, 29);
            this.btn_CheckAll.TabIndex = 5;
            this.btn_CheckAll.Text = "Check all";
            this.btn_CheckAll.UseVisualStyleBackColor = true;
            this.btn_CheckAll.Click += new System.EventHandler(this.btn_CheckAll_Click);
            // 
            // btn_UncheckAll
            // 
            this.btn_UncheckAll.Location = new System.Drawing.Point(87, 17);
            this.btn_UncheckAll.Name = "btn_UncheckAll";
            this.btn_UncheckAll.Size = new System.Drawing.Size(74, 29);
            this.btn_UncheckAll.TabIndex = 4;
            this.btn_UncheckAll.Text = "Uncheck all";
            this.btn_UncheckAll.UseVisualStyleBackColor = true;
            this.btn_UncheckAll.Click += new System.EventHandler(this.btn_UncheckAll_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(14, 562);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(68, 29);
            this.btn_Save.TabIndex = 2;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_Apply
            // 
            this.btn_Apply.Location = new System.Drawing.Point(137, 562);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Size = new System.Drawing.Size(68, 29);
            this.btn_Apply.TabIndex = 1;
            this.btn_Apply.Text = "Apply";
            this.btn_Apply.UseVisualStyleBackColor = true;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.BackColor = System.Drawing.Color.White;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(6, 47);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(199, 349);
            this.checkedListBox1.TabIndex = 0;
            // 
            // btn_Load
            // 
            this.btn_Load.Location = new System.Drawing.Point(57, 23);
            this.btn_Load.Name = "btn_Load";
            this.btn_Load.Size = new System.Drawing.Size(223, 39);
            this.btn_Load.TabIndex = 2;
            this.btn_Load.Text = "Load files";
            this.btn_Load.UseVisualStyleBackColor = true;
            this.btn_Load.Click += new System.EventHandler(this.btn_Load_Click);
            // 
            // lbl_Header
            // 
            this.lbl_Header.AutoSize = true;
            this.lbl_Header.Location = new System.Drawing.Point(233, 102);
            this.lbl_Header.Name = "lbl_Header";
            this.lbl_Header.Size = new System.Drawing.Size(0, 13);
            this.lbl_Header.TabIndex = 3;
            // 
            // btn_SaveToCSV
            // 
            this.btn_SaveToCSV.Location = new System.Drawing.Point(300, 24);
            this.btn_SaveToCSV.Name = "btn_SaveToCSV";
            this.btn_SaveToCSV.Size = new System.Drawing.Size(218, 37);
            this.btn_SaveToCSV.TabIndex = 4;
            this.btn_SaveToCSV.Text = "Save to CSV";
            this.btn_SaveToCSV.UseVisualStyleBackColor = true;
            this.btn_SaveToCSV.Click += new System.EventHandler(this.btn_SaveToCSV_Click);
            // 
            // gbox_Delimiter
            // 
            this.gbox_Delimiter.Controls.Add(this.rad_Comma);
            this.gbox_Delimiter.Controls.Add(this.rad_Tab);
            this.gbox_Delimiter.Location = new System.Drawing.Point(539, 14);
            this.gbox_Delimiter.Name = "gbox_Delimiter";
            this.gbox_Delimiter.Size = new System.Drawing.Size(99, 69);
            this.gbox_Delimiter.TabIndex = 5;
            this.gbox_Delimiter.TabStop = false;
            this.gbox_Delimiter.Text = "Delimiter";
            // 
            // rad_Comma
            // 
            this.rad_Comma.AutoSize = true;
            this.rad_Comma.Checked = true;
            this.rad_Comma.Location = new System.Drawing.Point(15, 19);
            this.rad_Comma.Name = "rad_Comma";
            this.rad_Comma.Size = new System.Drawing.Size(60, 17);
            this.rad_Comma.TabIndex = 1;
            this.rad_Comma.TabStop = true;
            this.rad_Comma.Text = "Comma";
            this.rad_Comma.UseVisualStyleBackColor = true;
            // 
            // rad_Tab
            // 
            this.rad_Tab.AutoSize = true;
            this.rad_Tab.Location = new System.Drawing.Point(15, 42);
            this.rad_Tab.Name = "rad_Tab";
            this.rad_Tab.Size = new System.Drawing.Size(44, 17);
            this.rad_Tab.TabIndex = 0;
            this.rad_Tab.Text = "Tab";
            this.rad_Tab.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Menu;
            this.ClientSize = new System.Drawing.Size(1114, 729);
            this.Controls.Add(this.gbox_Delimiter);
            this.Controls.Add(this.btn_SaveToCSV);
            this.Controls.Add(this.lbl_Header);
            this.Controls.Add(this.btn_Load);
            this.Controls.Add(this.grp_DisplayOptions);
            this.Controls.Add(this.dgv_Main);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Event File Viewer 7.2 Sample Devices Ltd.";
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Main)).EndInit();
            this.grp_DisplayOptions.ResumeLayout(false);
            this.tlp_TitleTtlOptions.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbox_Delimiter.ResumeLayout(false);
            this.gbox_Delimiter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv_Main;
        private System.Windows.Forms.GroupBox grp_DisplayOptions;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button btn_Load;
        private System.Windows.Forms.Label lbl_Header;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btn_Apply;
        private System.Windows.Forms.Button btn_CheckAll;
        private System.Windows.Forms.Button btn_UncheckAll;
        private System.Windows.Forms.Button btn_SaveToCSV;
        private System.Windows.Forms.GroupBox gbox_Delimiter;
        private System.Windows.Forms.RadioButton rad_Comma;
        private System.Windows.Forms.RadioButton rad_Tab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_EventName;
        private System.Windows.Forms.Label lbl_RiseFall;
        private System.Windows.Forms.Label lbl_PinTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txt_Pin4_32;
        private System.Windows.Forms.TextBox txt_Pin3;
        private System.Windows.Forms.TextBox txt_Pin2;
        private System.Windows.Forms.ComboBox cbox_Pin1;
        private System.Windows.Forms.ComboBox cbox_Pin2;
        private System.Windows.Forms.ComboBox cbox_Pin3;
        private System.Windows.Forms.ComboBox cbox_Pin4_32;
        private System.Windows.Forms.TextBox txt_Pin1;
        private System.Windows.Forms.TableLayoutPanel tlp_TitleTtlOptions;
        private System.Windows.Forms.Label lbl_TtlOptionTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn EventNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMsTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDetails;
    }
}
