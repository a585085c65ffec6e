namespace CyviRo
{
    partial class OptionsForm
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
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.userAddsNotesCheckBox = new System.Windows.Forms.CheckBox();
            this.easiestHintFirstCheckBox = new System.Windows.Forms.CheckBox();
            this.autoSinglesCheckBox = new System.Windows.Forms.CheckBox();
            this.scriptFontCheckBox = new System.Windows.Forms.CheckBox();
            this.warnOfIllegalMovesCheckBox = new System.Windows.Forms.CheckBox();
            this.colorsGroupBox = new System.Windows.Forms.GroupBox();
            this.boardLabel = new System.Windows.Forms.Label();
            this.boardTrackBar = new System.Windows.Forms.TrackBar();
            this.boardPanel = new System.Windows.Forms.Panel();
            this.hint1Label = new System.Windows.Forms.Label();
            this.hint1TrackBar = new System.Windows.Forms.TrackBar();
            this.hint1Panel = new System.Windows.Forms.Panel();
            this.hint2Label = new System.Windows.Forms.Label();
            this.hint2TrackBar = new System.Windows.Forms.TrackBar();
            this.hint2Panel = new System.Windows.Forms.Panel();
            this.hint3Label = new System.Windows.Forms.Label();
            this.hint3TrackBar = new System.Windows.Forms.TrackBar();
            this.hint3Panel = new System.Windows.Forms.Panel();
            this.conflictingLabel = new System.Windows.Forms.Label();
            this.conflictingTrackBar = new System.Windows.Forms.TrackBar();
            this.conflictingPanel = new System.Windows.Forms.Panel();
            this.illegalLabel = new System.Windows.Forms.Label();
            this.illegalTrackBar = new System.Windows.Forms.TrackBar();
            this.illegalPanel = new System.Windows.Forms.Panel();
            this.plainSingleLabel = new System.Windows.Forms.Label();
            this.plainSingleTrackBar = new System.Windows.Forms.TrackBar();
            this.plainSinglePanel = new System.Windows.Forms.Panel();
            this.backgroundLabel = new System.Windows.Forms.Label();
            this.backgroundTrackBar = new System.Windows.Forms.TrackBar();
            this.backgroundPanel = new System.Windows.Forms.Panel();
            this.defaultColorsButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.optionsGroupBox.SuspendLayout();
            this.colorsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boardTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hint1TrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hint2TrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hint3TrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.conflictingTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.illegalTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plainSingleTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Controls.Add(this.warnOfIllegalMovesCheckBox);
            this.optionsGroupBox.Controls.Add(this.scriptFontCheckBox);
            this.optionsGroupBox.Controls.Add(this.autoSinglesCheckBox);
            this.optionsGroupBox.Controls.Add(this.easiestHintFirstCheckBox);
            this.optionsGroupBox.Controls.Add(this.userAddsNotesCheckBox);
            this.optionsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new System.Drawing.Size(396, 140);
            this.optionsGroupBox.TabIndex = 0;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = "Options";
            // 
            // userAddsNotesCheckBox
            // 
            this.userAddsNotesCheckBox.AutoSize = true;
            this.userAddsNotesCheckBox.Location = new System.Drawing.Point(12, 22);
            this.userAddsNotesCheckBox.Name = "userAddsNotesCheckBox";
            this.userAddsNotesCheckBox.Size = new System.Drawing.Size(218, 17);
            this.userAddsNotesCheckBox.TabIndex = 0;
            this.userAddsNotesCheckBox.Text = "I enter the notes (candidates) myself";
            this.userAddsNotesCheckBox.UseVisualStyleBackColor = true;
            this.userAddsNotesCheckBox.CheckedChanged += new System.EventHandler(this.UserAddsNotesCheckBox_CheckedChanged);
            // 
            // easiestHintFirstCheckBox
            // 
            this.easiestHintFirstCheckBox.AutoSize = true;
            this.easiestHintFirstCheckBox.Location = new System.Drawing.Point(12, 45);
            this.easiestHintFirstCheckBox.Name = "easiestHintFirstCheckBox";
            this.easiestHintFirstCheckBox.Size = new System.Drawing.Size(155, 17);
            this.easiestHintFirstCheckBox.TabIndex = 1;
            this.easiestHintFirstCheckBox.Text = "Give the easiest hint first";
            this.easiestHintFirstCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoSinglesCheckBox
            // 
            this.autoSinglesCheckBox.AutoSize = true;
            this.autoSinglesCheckBox.Location = new System.Drawing.Point(12, 68);
            this.autoSinglesCheckBox.Name = "autoSinglesCheckBox";
            this.autoSinglesCheckBox.Size = new System.Drawing.Size(300, 17);
            this.autoSinglesCheckBox.TabIndex = 2;
            this.autoSinglesCheckBox.Text = "Shade cells that have a single candidate (auto singles)";
            this.autoSinglesCheckBox.UseVisualStyleBackColor = true;
            // 
            // scriptFontCheckBox
            // 
            this.scriptFontCheckBox.AutoSize = true;
            this.scriptFontCheckBox.Location = new System.Drawing.Point(12, 91);
            this.scriptFontCheckBox.Name = "scriptFontCheckBox";
            this.scriptFontCheckBox.Size = new System.Drawing.Size(180, 17);
            this.scriptFontCheckBox.TabIndex = 3;
            this.scriptFontCheckBox.Text = "Use a script font for my entries";
            this.scriptFontCheckBox.UseVisualStyleBackColor = true;
            // 
            // warnOfIllegalMovesCheckBox
            // 
            this.warnOfIllegalMovesCheckBox.AutoSize = true;
            this.warnOfIllegalMovesCheckBox.Location = new System.Drawing.Point(12, 114);
            this.warnOfIllegalMovesCheckBox.Name = "warnOfIllegalMovesCheckBox";
            this.warnOfIllegalMovesCheckBox.Size = new System.Drawing.Size(131, 17);
            this.warnOfIllegalMovesCheckBox.TabIndex = 4;
            this.warnOfIllegalMovesCheckBox.Text = "Warn of illegal moves";
            this.warnOfIllegalMovesCheckBox.UseVisualStyleBackColor = true;
            // 
            // colorsGroupBox
            // 
            this.colorsGroupBox.Controls.Add(this.defaultColorsButton);
            this.colorsGroupBox.Controls.Add(this.backgroundPanel);
            this.colorsGroupBox.Controls.Add(this.backgroundTrackBar);
            this.colorsGroupBox.Controls.Add(this.backgroundLabel);
            this.colorsGroupBox.Controls.Add(this.plainSinglePanel);
            this.colorsGroupBox.Controls.Add(this.plainSingleTrackBar);
            this.colorsGroupBox.Controls.Add(this.plainSingleLabel);
            this.colorsGroupBox.Controls.Add(this.illegalPanel);
            this.colorsGroupBox.Controls.Add(this.illegalTrackBar);
            this.colorsGroupBox.Controls.Add(this.illegalLabel);
            this.colorsGroupBox.Controls.Add(this.conflictingPanel);
            this.colorsGroupBox.Controls.Add(this.conflictingTrackBar);
            this.colorsGroupBox.Controls.Add(this.conflictingLabel);
            this.colorsGroupBox.Controls.Add(this.hint3Panel);
            this.colorsGroupBox.Controls.Add(this.hint3TrackBar);
            this.colorsGroupBox.Controls.Add(this.hint3Label);
            this.colorsGroupBox.Controls.Add(this.hint2Panel);
            this.colorsGroupBox.Controls.Add(this.hint2TrackBar);
            this.colorsGroupBox.Controls.Add(this.hint2Label);
            this.colorsGroupBox.Controls.Add(this.hint1Panel);
            this.colorsGroupBox.Controls.Add(this.hint1TrackBar);
            this.colorsGroupBox.Controls.Add(this.hint1Label);
            this.colorsGroupBox.Controls.Add(this.boardPanel);
            this.colorsGroupBox.Controls.Add(this.boardTrackBar);
            this.colorsGroupBox.Controls.Add(this.boardLabel);
            this.colorsGroupBox.Location = new System.Drawing.Point(12, 160);
            this.colorsGroupBox.Name = "colorsGroupBox";
            this.colorsGroupBox.Size = new System.Drawing.Size(396, 300);
            this.colorsGroupBox.TabIndex = 1;
            this.colorsGroupBox.TabStop = false;
            this.colorsGroupBox.Text = "Colors";
            // 
            // boardLabel
            // 
            this.boardLabel.AutoSize = true;
            this.boardLabel.Location = new System.Drawing.Point(12, 26);
            this.boardLabel.Name = "boardLabel";
            this.boardLabel.Size = new System.Drawing.Size(30, 13);
            this.boardLabel.TabIndex = 0;
            this.boardLabel.Text = "Board";
            // 
            // boardTrackBar
            // 
            this.boardTrackBar.AutoSize = false;
            this.boardTrackBar.LargeChange = 5;
            this.boardTrackBar.Location = new System.Drawing.Point(120, 20);
            this.boardTrackBar.Maximum = 20;
            this.boardTrackBar.Name = "boardTrackBar";
            this.boardTrackBar.Size = new System.Drawing.Size(200, 26);
            this.boardTrackBar.TabIndex = 1;
            this.boardTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.boardTrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // boardPanel
            // 
            this.boardPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.boardPanel.Location = new System.Drawing.Point(330, 23);
            this.boardPanel.Name = "boardPanel";
            this.boardPanel.Size = new System.Drawing.Size(50, 20);
            this.boardPanel.TabIndex = 2;
            // 
            // hint1Label
            // 
            this.hint1Label.AutoSize = true;
            this.hint1Label.Location = new System.Drawing.Point(12, 56);
            this.hint1Label.Name = "hint1Label";
            this.hint1Label.Size = new System.Drawing.Size(36, 13);
            this.hint1Label.TabIndex = 3;
            this.hint1Label.Text = "Hint 1";
            // 
            // hint1TrackBar
            // 
            this.hint1TrackBar.AutoSize = false;
            this.hint1TrackBar.LargeChange = 5;
            this.hint1TrackBar.Location = new System.Drawing.Point(120, 50);
            this.hint1TrackBar.Maximum = 20;
            this.hint1TrackBar.Name = "hint1TrackBar";
            this.hint1TrackBar.Size = new System.Drawing.Size(200, 26);
            this.hint1TrackBar.TabIndex = 4;
            this.hint1TrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.hint1TrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // hint1Panel
            // 
            this.hint1Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hint1Panel.Location = new System.Drawing.Point(330, 53);
            this.hint1Panel.Name = "hint1Panel";
            this.hint1Panel.Size = new System.Drawing.Size(50, 20);
            this.hint1Panel.TabIndex = 5;
            // 
            // hint2Label
            // 
            this.hint2Label.AutoSize = true;
            this.hint2Label.Location = new System.Drawing.Point(12, 86);
            this.hint2Label.Name = "hint2Label";
            this.hint2Label.Size = new System.Drawing.Size(36, 13);
            this.hint2Label.TabIndex = 6;
            this.hint2Label.Text = "Hint 2";
            // 
            // hint2TrackBar
            // 
            this.hint2TrackBar.AutoSize = false;
            this.hint2TrackBar.LargeChange = 5;
            this.hint2TrackBar.Location = new System.Drawing.Point(120, 80);
            this.hint2TrackBar.Maximum = 20;
            this.hint2TrackBar.Name = "hint2TrackBar";
            this.hint2TrackBar.Size = new System.Drawing.Size(200, 26);
            this.hint2TrackBar.TabIndex = 7;
            this.hint2TrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.hint2TrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // hint2Panel
            // 
            this.hint2Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hint2Panel.Location = new System.Drawing.Point(330, 83);
            this.hint2Panel.Name = "hint2Panel";
            this.hint2Panel.Size = new System.Drawing.Size(50, 20);
            this.hint2Panel.TabIndex = 8;
            // 
            // hint3Label
            // 
            this.hint3Label.AutoSize = true;
            this.hint3Label.Location = new System.Drawing.Point(12, 116);
            this.hint3Label.Name = "hint3Label";
            this.hint3Label.Size = new System.Drawing.Size(36, 13);
            this.hint3Label.TabIndex = 9;
            this.hint3Label.Text = "Hint 3";
            // 
            // hint3TrackBar
            // 
            this.hint3TrackBar.AutoSize = false;
            this.hint3TrackBar.LargeChange = 5;
            this.hint3TrackBar.Location = new System.Drawing.Point(120, 110);
            this.hint3TrackBar.Maximum = 20;
            this.hint3TrackBar.Name = "hint3TrackBar";
            this.hint3TrackBar.Size = new System.Drawing.Size(200, 26);
            this.hint3TrackBar.TabIndex = 10;
            this.hint3TrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.hint3TrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // hint3Panel
            // 
            this.hint3Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hint3Panel.Location = new System.Drawing.Point(330, 113);
            this.hint3Panel.Name = "hint3Panel";
            this.hint3Panel.Size = new System.Drawing.Size(50, 20);
            this.hint3Panel.TabIndex = 11;
            // 
            // conflictingLabel
            // 
            this.conflictingLabel.AutoSize = true;
            this.conflictingLabel.Location = new System.Drawing.Point(12, 146);
            this.conflictingLabel.Name = "conflictingLabel";
            this.conflictingLabel.Size = new System.Drawing.Size(102, 13);
            this.conflictingLabel.TabIndex = 12;
            this.conflictingLabel.Text = "Conflicting cells";
            // 
            // conflictingTrackBar
            // 
            this.conflictingTrackBar.AutoSize = false;
            this.conflictingTrackBar.LargeChange = 5;
            this.conflictingTrackBar.Location = new System.Drawing.Point(120, 140);
            this.conflictingTrackBar.Maximum = 20;
            this.conflictingTrackBar.Name = "conflictingTrackBar";
            this.conflictingTrackBar.Size = new System.Drawing.Size(200, 26);
            this.conflictingTrackBar.TabIndex = 13;
            this.conflictingTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.conflictingTrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // conflictingPanel
            // 
            this.conflictingPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.conflictingPanel.Location = new System.Drawing.Point(330, 143);
            this.conflictingPanel.Name = "conflictingPanel";
            this.conflictingPanel.Size = new System.Drawing.Size(50, 20);
            this.conflictingPanel.TabIndex = 14;
            // 
            // illegalLabel
            // 
            this.illegalLabel.AutoSize = true;
            this.illegalLabel.Location = new System.Drawing.Point(12, 176);
            this.illegalLabel.Name = "illegalLabel";
            this.illegalLabel.Size = new System.Drawing.Size(90, 13);
            this.illegalLabel.TabIndex = 15;
            this.illegalLabel.Text = "Illegal entries";
            // 
            // illegalTrackBar
            // 
            this.illegalTrackBar.AutoSize = false;
            this.illegalTrackBar.LargeChange = 5;
            this.illegalTrackBar.Location = new System.Drawing.Point(120, 170);
            this.illegalTrackBar.Maximum = 20;
            this.illegalTrackBar.Name = "illegalTrackBar";
            this.illegalTrackBar.Size = new System.Drawing.Size(200, 26);
            this.illegalTrackBar.TabIndex = 16;
            this.illegalTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.illegalTrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // illegalPanel
            // 
            this.illegalPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.illegalPanel.Location = new System.Drawing.Point(330, 173);
            this.illegalPanel.Name = "illegalPanel";
            this.illegalPanel.Size = new System.Drawing.Size(50, 20);
            this.illegalPanel.TabIndex = 17;
            // 
            // plainSingleLabel
            // 
            this.plainSingleLabel.AutoSize = true;
            this.plainSingleLabel.Location = new System.Drawing.Point(12, 206);
            this.plainSingleLabel.Name = "plainSingleLabel";
            this.plainSingleLabel.Size = new System.Drawing.Size(78, 13);
            this.plainSingleLabel.TabIndex = 18;
            this.plainSingleLabel.Text = "Plain singles";
            // 
            // plainSingleTrackBar
            // 
            this.plainSingleTrackBar.AutoSize = false;
            this.plainSingleTrackBar.LargeChange = 5;
            this.plainSingleTrackBar.Location = new System.Drawing.Point(120, 200);
            this.plainSingleTrackBar.Maximum = 20;
            this.plainSingleTrackBar.Name = "plainSingleTrackBar";
            this.plainSingleTrackBar.Size = new System.Drawing.Size(200, 26);
            this.plainSingleTrackBar.TabIndex = 19;
            this.plainSingleTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.plainSingleTrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // plainSinglePanel
            // 
            this.plainSinglePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plainSinglePanel.Location = new System.Drawing.Point(330, 203);
            this.plainSinglePanel.Name = "plainSinglePanel";
            this.plainSinglePanel.Size = new System.Drawing.Size(50, 20);
            this.plainSinglePanel.TabIndex = 20;
            // 
            // backgroundLabel
            // 
            this.backgroundLabel.AutoSize = true;
            this.backgroundLabel.Location = new System.Drawing.Point(12, 236);
            this.backgroundLabel.Name = "backgroundLabel";
            this.backgroundLabel.Size = new System.Drawing.Size(60, 13);
            this.backgroundLabel.TabIndex = 21;
            this.backgroundLabel.Text = "Background";
            // 
            // backgroundTrackBar
            // 
            this.backgroundTrackBar.AutoSize = false;
            this.backgroundTrackBar.LargeChange = 5;
            this.backgroundTrackBar.Location = new System.Drawing.Point(120, 230);
            this.backgroundTrackBar.Maximum = 20;
            this.backgroundTrackBar.Name = "backgroundTrackBar";
            this.backgroundTrackBar.Size = new System.Drawing.Size(200, 26);
            this.backgroundTrackBar.TabIndex = 22;
            this.backgroundTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.backgroundTrackBar.Scroll += new System.EventHandler(this.ColorTrackBar_Scroll);
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.backgroundPanel.Location = new System.Drawing.Point(330, 233);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(50, 20);
            this.backgroundPanel.TabIndex = 23;
            // 
            // defaultColorsButton
            // 
            this.defaultColorsButton.Location = new System.Drawing.Point(12, 266);
            this.defaultColorsButton.Name = "defaultColorsButton";
            this.defaultColorsButton.Size = new System.Drawing.Size(150, 23);
            this.defaultColorsButton.TabIndex = 24;
            this.defaultColorsButton.Text = "Restore Default Colors";
            this.defaultColorsButton.UseVisualStyleBackColor = true;
            this.defaultColorsButton.Click += new System.EventHandler(this.DefaultColorsButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(252, 472);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(333, 472);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(420, 507);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.colorsGroupBox);
            this.Controls.Add(this.optionsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.optionsGroupBox.ResumeLayout(false);
            this.optionsGroupBox.PerformLayout();
            this.colorsGroupBox.ResumeLayout(false);
            this.colorsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.boardTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hint1TrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hint2TrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hint3TrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.conflictingTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.illegalTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plainSingleTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundTrackBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox optionsGroupBox;
        private System.Windows.Forms.CheckBox userAddsNotesCheckBox;
        private System.Windows.Forms.CheckBox easiestHintFirstCheckBox;
        private System.Windows.Forms.CheckBox autoSinglesCheckBox;
        private System.Windows.Forms.CheckBox scriptFontCheckBox;
        private System.Windows.Forms.CheckBox warnOfIllegalMovesCheckBox;
        private System.Windows.Forms.GroupBox colorsGroupBox;
        private System.Windows.Forms.Label boardLabel;
        private System.Windows.Forms.TrackBar boardTrackBar;
        private System.Windows.Forms.Panel boardPanel;
        private System.Windows.Forms.Label hint1Label;
        private System.Windows.Forms.TrackBar hint1TrackBar;
        private System.Windows.Forms.Panel hint1Panel;
        private System.Windows.Forms.Label hint2Label;
        private System.Windows.Forms.TrackBar hint2TrackBar;
        private System.Windows.Forms.Panel hint2Panel;
        private System.Windows.Forms.Label hint3Label;
        private System.Windows.Forms.TrackBar hint3TrackBar;
        private System.Windows.Forms.Panel hint3Panel;
        private System.Windows.Forms.Label conflictingLabel;
        private System.Windows.Forms.TrackBar conflictingTrackBar;
        private System.Windows.Forms.Panel conflictingPanel;
        private System.Windows.Forms.Label illegalLabel;
        private System.Windows.Forms.TrackBar illegalTrackBar;
        private System.Windows.Forms.Panel illegalPanel;
        private System.Windows.Forms.Label plainSingleLabel;
        private System.Windows.Forms.TrackBar plainSingleTrackBar;
        private System.Windows.Forms.Panel plainSinglePanel;
        private System.Windows.Forms.Label backgroundLabel;
        private System.Windows.Forms.TrackBar backgroundTrackBar;
        private System.Windows.Forms.Panel backgroundPanel;
        private System.Windows.Forms.Button defaultColorsButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
