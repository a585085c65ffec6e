namespace CyviRo
{
    partial class SelectCopyFormatForm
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
            this.format0RadioButton = new System.Windows.Forms.RadioButton();
            this.format0SampleLabel = new System.Windows.Forms.Label();
            this.format1RadioButton = new System.Windows.Forms.RadioButton();
            this.format1SampleLabel = new System.Windows.Forms.Label();
            this.format2RadioButton = new System.Windows.Forms.RadioButton();
            this.format2SampleLabel = new System.Windows.Forms.Label();
            this.format3RadioButton = new System.Windows.Forms.RadioButton();
            this.format3SampleLabel = new System.Windows.Forms.Label();
            this.format4RadioButton = new System.Windows.Forms.RadioButton();
            this.format4SampleLabel = new System.Windows.Forms.Label();
            this.format5RadioButton = new System.Windows.Forms.RadioButton();
            this.format5SampleLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // format0RadioButton
            // 
            this.format0RadioButton.AutoSize = true;
            this.format0RadioButton.Location = new System.Drawing.Point(12, 12);
            this.format0RadioButton.Name = "format0RadioButton";
            this.format0RadioButton.Size = new System.Drawing.Size(64, 17);
            this.format0RadioButton.TabIndex = 0;
            this.format0RadioButton.TabStop = true;
            this.format0RadioButton.Text = "One line";
            this.format0RadioButton.UseVisualStyleBackColor = true;
            // 
            // format0SampleLabel
            // 
            this.format0SampleLabel.AutoSize = true;
            this.format0SampleLabel.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.format0SampleLabel.Location = new System.Drawing.Point(170, 14);
            this.format0SampleLabel.Name = "format0SampleLabel";
            this.format0SampleLabel.Size = new System.Drawing.Size(119, 14);
            this.format0SampleLabel.TabIndex = 1;
            this.format0SampleLabel.Text = "53..7....6..195...";
            // 
            // format1RadioButton
            // 
            this.format1RadioButton.AutoSize = true;
            this.format1RadioButton.Location = new System.Drawing.Point(12, 52);
            this.format1RadioButton.Name = "format1RadioButton";
            this.format1RadioButton.Size = new System.Drawing.Size(103, 17);
            this.format1RadioButton.TabIndex = 2;
            this.format1RadioButton.TabStop = true;
            this.format1RadioButton.Text = "One row per line";
            this.format1RadioButton.UseVisualStyleBackColor = true;
            // 
            // format1SampleLabel
            // 
            this.format1SampleLabel.AutoSize = true;
            this.format1SampleLabel.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.format1SampleLabel.Location = new System.Drawing.Point(170, 54);
            this.format1SampleLabel.Name = "format1SampleLabel";
            this.format1SampleLabel.Size = new System.Drawing.Size(63, 28);
            this.format1SampleLabel.TabIndex = 3;
            this.format1SampleLabel.Text = "53..7....\r\n6..195...";
            // 
            // format2RadioButton
            // 
            this.format2RadioButton.AutoSize = true;
            this.format2RadioButton.Location = new System.Drawing.Point(12, 92);
            this.format2RadioButton.Name = "format2RadioButton";
            this.format2RadioButton.Size = new System.Drawing.Size(148, 17);
            this.format2RadioButton.TabIndex = 4;
            this.format2RadioButton.TabStop = true;
            this.format2RadioButton.Text = "Rows with box separators";
            this.format2RadioButton.UseVisualStyleBackColor = true;
            // 
            // format2SampleLabel
            // 
            this.format2SampleLabel.AutoSize = true;
            this.format2SampleLabel.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.format2SampleLabel.Location = new System.Drawing.Point(170, 94);
            this.format2SampleLabel.Name = "format2SampleLabel";
            this.format2SampleLabel.Size = new System.Drawing.Size(77, 28);
            this.format2SampleLabel.TabIndex = 5;
            this.format2SampleLabel.Text = "53.|.7.|...\r\n6..|195|...";
            // 
            // format3RadioButton
            // 
            this.format3RadioButton.AutoSize = true;
            this.format3RadioButton.Location = new System.Drawing.Point(12, 132);
            this.format3RadioButton.Name = "format3RadioButton";
            this.format3RadioButton.Size = new System.Drawing.Size(84, 17);
            this.format3RadioButton.TabIndex = 6;
            this.format3RadioButton.TabStop = true;
            this.format3RadioButton.Text = "Framed boxes";
            this.format3RadioButton.UseVisualStyleBackColor = true;
            // 
            // format3SampleLabel
            // 
            this.format3SampleLabel.AutoSize = true;
            this.format3SampleLabel.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.format3SampleLabel.Location = new System.Drawing.Point(170, 134);
            this.format3SampleLabel.Name = "format3SampleLabel";
            this.format3SampleLabel.Size = new System.Drawing.Size(91, 28);
            this.format3SampleLabel.TabIndex = 7;
            this.format3SampleLabel.Text = "+---+---+---+\r\n|53.|.7.|...|";
            // 
            // format4RadioButton
            // 
            this.format4RadioButton.AutoSize = true;
            this.format4RadioButton.Location = new System.Drawing.Point(12, 172);
            this.format4RadioButton.Name = "format4RadioButton";
            this.format4RadioButton.Size = new System.Drawing.Size(125, 17);
            this.format4RadioButton.TabIndex = 8;
            this.format4RadioButton.TabStop = true;
            this.format4RadioButton.Text = "Framed boxes, spaced";
            this.format4RadioButton.UseVisualStyleBackColor = true;
            // 
            // format4SampleLabel
            // 
            this.format4SampleLabel.AutoSize = true;
            this.format4SampleLabel.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.format4SampleLabel.Location = new System.Drawing.Point(170, 174);
            this.format4SampleLabel.Name = "format4SampleLabel";
            this.format4SampleLabel.Size = new System.Drawing.Size(175, 28);
            this.format4SampleLabel.TabIndex = 9;
            this.format4SampleLabel.Text = "+-------+-------+-------+\r\n| 5 3 . | . 7 . | . . . |";
            // 
            // format5RadioButton
            // 
            this.format5RadioButton.AutoSize = true;
            this.format5RadioButton.Location = new System.Drawing.Point(12, 212);
            this.format5RadioButton.Name = "format5RadioButton";
            this.format5RadioButton.Size = new System.Drawing.Size(140, 17);
            this.format5RadioButton.TabIndex = 10;
            this.format5RadioButton.TabStop = true;
            this.format5RadioButton.Text = "Notes (candidates) grid";
            this.format5RadioButton.UseVisualStyleBackColor = true;
            // 
            // format5SampleLabel
            // 
            this.format5SampleLabel.AutoSize = true;
            this.format5SampleLabel.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.format5SampleLabel.Location = new System.Drawing.Point(170, 214);
            this.format5SampleLabel.Name = "format5SampleLabel";
            this.format5SampleLabel.Size = new System.Drawing.Size(301, 28);
            this.format5SampleLabel.TabIndex = 11;
            this.format5SampleLabel.Text = "*-----------------------------------------*\r\n| 5   3   12  | 26  7   268 | 189 149 48  |";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(322, 260);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(403, 260);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // SelectCopyFormatForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(490, 295);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.format5SampleLabel);
            this.Controls.Add(this.format5RadioButton);
            this.Controls.Add(this.format4SampleLabel);
            this.Controls.Add(this.format4RadioButton);
            this.Controls.Add(this.format3SampleLabel);
            this.Controls.Add(this.format3RadioButton);
            this.Controls.Add(this.format2SampleLabel);
            this.Controls.Add(this.format2RadioButton);
            this.Controls.Add(this.format1SampleLabel);
            this.Controls.Add(this.format1RadioButton);
            this.Controls.Add(this.format0SampleLabel);
            this.Controls.Add(this.format0RadioButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCopyFormatForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Format";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton format0RadioButton;
        private System.Windows.Forms.Label format0SampleLabel;
        private System.Windows.Forms.RadioButton format1RadioButton;
        private System.Windows.Forms.Label format1SampleLabel;
        private System.Windows.Forms.RadioButton format2RadioButton;
        private System.Windows.Forms.Label format2SampleLabel;
        private System.Windows.Forms.RadioButton format3RadioButton;
        private System.Windows.Forms.Label format3SampleLabel;
        private System.Windows.Forms.RadioButton format4RadioButton;
        private System.Windows.Forms.Label format4SampleLabel;
        private System.Windows.Forms.RadioButton format5RadioButton;
        private System.Windows.Forms.Label format5SampleLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
