namespace CyviRo
{
    partial class Welcome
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
            this.questionLabel = new System.Windows.Forms.Label();
            this.userAddsNotesRadioButton = new System.Windows.Forms.RadioButton();
            this.programAddsNotesRadioButton = new System.Windows.Forms.RadioButton();
            this.laterLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // questionLabel
            // 
            this.questionLabel.Location = new System.Drawing.Point(12, 12);
            this.questionLabel.Name = "questionLabel";
            this.questionLabel.Size = new System.Drawing.Size(336, 40);
            this.questionLabel.TabIndex = 0;
            this.questionLabel.Text = "Notes are the small candidate digits shown in the empty cells.\r\nWho should keep them?";
            // 
            // userAddsNotesRadioButton
            // 
            this.userAddsNotesRadioButton.AutoSize = true;
            this.userAddsNotesRadioButton.Checked = true;
            this.userAddsNotesRadioButton.Location = new System.Drawing.Point(24, 58);
            this.userAddsNotesRadioButton.Name = "userAddsNotesRadioButton";
            this.userAddsNotesRadioButton.Size = new System.Drawing.Size(163, 17);
            this.userAddsNotesRadioButton.TabIndex = 1;
            this.userAddsNotesRadioButton.TabStop = true;
            this.userAddsNotesRadioButton.Text = "I will enter the notes myself";
            this.userAddsNotesRadioButton.UseVisualStyleBackColor = true;
            // 
            // programAddsNotesRadioButton
            // 
            this.programAddsNotesRadioButton.AutoSize = true;
            this.programAddsNotesRadioButton.Location = new System.Drawing.Point(24, 81);
            this.programAddsNotesRadioButton.Name = "programAddsNotesRadioButton";
            this.programAddsNotesRadioButton.Size = new System.Drawing.Size(210, 17);
            this.programAddsNotesRadioButton.TabIndex = 2;
            this.programAddsNotesRadioButton.Text = "Let the program keep the notes for me";
            this.programAddsNotesRadioButton.UseVisualStyleBackColor = true;
            // 
            // laterLabel
            // 
            this.laterLabel.AutoSize = true;
            this.laterLabel.Location = new System.Drawing.Point(12, 110);
            this.laterLabel.Name = "laterLabel";
            this.laterLabel.Size = new System.Drawing.Size(196, 13);
            this.laterLabel.TabIndex = 3;
            this.laterLabel.Text = "You can change this later under Options.";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(273, 135);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // Welcome
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 170);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.laterLabel);
            this.Controls.Add(this.programAddsNotesRadioButton);
            this.Controls.Add(this.userAddsNotesRadioButton);
            this.Controls.Add(this.questionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Welcome";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Welcome";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label questionLabel;
        private System.Windows.Forms.RadioButton userAddsNotesRadioButton;
        private System.Windows.Forms.RadioButton programAddsNotesRadioButton;
        private System.Windows.Forms.Label laterLabel;
        private System.Windows.Forms.Button okButton;
    }
}
