namespace SoldeVik.GPOAdmin_UI
{
    partial class FormCreateWmiFilter
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCreateWmiFilter));
            System.Windows.Forms.DataGridViewCellStyle alternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.BtnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TxtFilterDescription = new System.Windows.Forms.TextBox();
            this.BtnClearForm = new System.Windows.Forms.Button();
            this.BtnSaveFilter = new System.Windows.Forms.Button();
            this.TxtFilterName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtFilterExpression = new System.Windows.Forms.TextBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.dataGridViewWmiFilter = new System.Windows.Forms.DataGridView();
            this.TxtWmi_ID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.BtnCloseDialog = new System.Windows.Forms.Button();
            this.BtnDeleteFilter = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.LblFilterCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWmiFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(637, 87);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 5;
            this.BtnClose.Text = "Close";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(91, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Filter Name : ";
            // 
            // TxtFilterDescription
            // 
            this.TxtFilterDescription.Location = new System.Drawing.Point(166, 53);
            this.TxtFilterDescription.Name = "TxtFilterDescription";
            this.TxtFilterDescription.Size = new System.Drawing.Size(386, 20);
            this.TxtFilterDescription.TabIndex = 1;
            // 
            // BtnClearForm
            // 
            this.BtnClearForm.Location = new System.Drawing.Point(637, 56);
            this.BtnClearForm.Name = "BtnClearForm";
            this.BtnClearForm.Size = new System.Drawing.Size(75, 23);
            this.BtnClearForm.TabIndex = 4;
            this.BtnClearForm.Text = "Clear";
            this.BtnClearForm.UseVisualStyleBackColor = true;
            this.BtnClearForm.Click += new System.EventHandler(this.BtnClearForm_Click);
            // 
            // BtnSaveFilter
            // 
            this.BtnSaveFilter.Location = new System.Drawing.Point(637, 25);
            this.BtnSaveFilter.Name = "BtnSaveFilter";
            this.BtnSaveFilter.Size = new System.Drawing.Size(75, 23);
            this.BtnSaveFilter.TabIndex = 3;
            this.BtnSaveFilter.Text = "Save Filter";
            this.BtnSaveFilter.UseVisualStyleBackColor = true;
            this.BtnSaveFilter.Click += new System.EventHandler(this.BtnSaveFilter_Click);
            // 
            // TxtFilterName
            // 
            this.TxtFilterName.Location = new System.Drawing.Point(166, 25);
            this.TxtFilterName.Name = "TxtFilterName";
            this.TxtFilterName.Size = new System.Drawing.Size(386, 20);
            this.TxtFilterName.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(66, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Filter Description : ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(68, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Filter Expression : ";
            // 
            // TxtFilterExpression
            // 
            this.TxtFilterExpression.Location = new System.Drawing.Point(166, 84);
            this.TxtFilterExpression.Multiline = true;
            this.TxtFilterExpression.Name = "TxtFilterExpression";
            this.TxtFilterExpression.Size = new System.Drawing.Size(386, 62);
            this.TxtFilterExpression.TabIndex = 2;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(588, 116);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(140, 30);
            this.richTextBox1.TabIndex = 9;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            this.richTextBox1.Visible = false;
            // 
            // dataGridViewWmiFilter
            // 
            this.dataGridViewWmiFilter.AllowUserToAddRows = false;
            this.dataGridViewWmiFilter.AllowUserToDeleteRows = false;
            alternatingRowStyle.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewWmiFilter.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.dataGridViewWmiFilter.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewWmiFilter.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewWmiFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewWmiFilter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewWmiFilter.GridColor = System.Drawing.Color.White;
            this.dataGridViewWmiFilter.Location = new System.Drawing.Point(12, 209);
            this.dataGridViewWmiFilter.Name = "dataGridViewWmiFilter";
            this.dataGridViewWmiFilter.ReadOnly = true;
            this.dataGridViewWmiFilter.RowHeadersVisible = false;
            this.dataGridViewWmiFilter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewWmiFilter.Size = new System.Drawing.Size(716, 205);
            this.dataGridViewWmiFilter.TabIndex = 6;
            this.dataGridViewWmiFilter.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewWmiFilter_CellClick);
            // 
            // TxtWmi_ID
            // 
            this.TxtWmi_ID.Location = new System.Drawing.Point(558, 25);
            this.TxtWmi_ID.Name = "TxtWmi_ID";
            this.TxtWmi_ID.Size = new System.Drawing.Size(32, 20);
            this.TxtWmi_ID.TabIndex = 11;
            this.TxtWmi_ID.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(80, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "*";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(56, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "*";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(56, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "*";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 184);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Available WMI Filters";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(607, 191);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(121, 15);
            this.label8.TabIndex = 16;
            this.label8.Text = " { Click on grid row to edit }";
            // 
            // BtnCloseDialog
            // 
            this.BtnCloseDialog.Location = new System.Drawing.Point(637, 423);
            this.BtnCloseDialog.Name = "BtnCloseDialog";
            this.BtnCloseDialog.Size = new System.Drawing.Size(75, 23);
            this.BtnCloseDialog.TabIndex = 17;
            this.BtnCloseDialog.Text = "Close";
            this.BtnCloseDialog.UseVisualStyleBackColor = true;
            this.BtnCloseDialog.Click += new System.EventHandler(this.BtnCloseDialog_Click);
            // 
            // BtnDeleteFilter
            // 
            this.BtnDeleteFilter.Location = new System.Drawing.Point(556, 423);
            this.BtnDeleteFilter.Name = "BtnDeleteFilter";
            this.BtnDeleteFilter.Size = new System.Drawing.Size(75, 23);
            this.BtnDeleteFilter.TabIndex = 18;
            this.BtnDeleteFilter.Text = "Delete";
            this.BtnDeleteFilter.UseVisualStyleBackColor = true;
            this.BtnDeleteFilter.Click += new System.EventHandler(this.BtnDeleteFilter_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 421);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(101, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "No. of WMI Filters : ";
            // 
            // LblFilterCount
            // 
            this.LblFilterCount.AutoSize = true;
            this.LblFilterCount.Location = new System.Drawing.Point(112, 422);
            this.LblFilterCount.Name = "LblFilterCount";
            this.LblFilterCount.Size = new System.Drawing.Size(13, 13);
            this.LblFilterCount.TabIndex = 20;
            this.LblFilterCount.Text = "0";
            // 
            // FormCreateWmiFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(740, 458);
            this.Controls.Add(this.LblFilterCount);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.BtnDeleteFilter);
            this.Controls.Add(this.BtnCloseDialog);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TxtWmi_ID);
            this.Controls.Add(this.dataGridViewWmiFilter);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.TxtFilterExpression);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.BtnSaveFilter);
            this.Controls.Add(this.TxtFilterName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.BtnClearForm);
            this.Controls.Add(this.TxtFilterDescription);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormCreateWmiFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create WMI Filter";
            this.Load += new System.EventHandler(this.FormCreateWmiFilter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewWmiFilter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TxtFilterDescription;
        private System.Windows.Forms.Button BtnClearForm;
        private System.Windows.Forms.Button BtnSaveFilter;
        private System.Windows.Forms.TextBox TxtFilterName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TxtFilterExpression;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.DataGridView dataGridViewWmiFilter;
        private System.Windows.Forms.TextBox TxtWmi_ID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button BtnCloseDialog;
        private System.Windows.Forms.Button BtnDeleteFilter;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label LblFilterCount;
    }
}
