namespace CyviRo
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.defineGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.solveCurrentCellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.solveGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightErrorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.restartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearUndoRedoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayBasicInstructionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.KeyboardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.VisualImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.undoToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.redoToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.singleButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.colorButton1 = new Utilities.ColorButton();
            this.colorButton2 = new Utilities.ColorButton();
            this.colorButton3 = new Utilities.ColorButton();
            this.colorButton4 = new Utilities.ColorButton();
            this.colorButton5 = new Utilities.ColorButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.selectionButton1 = new Utilities.BorderButton();
            this.selectionButton2 = new Utilities.BorderButton();
            this.selectionButton3 = new Utilities.BorderButton();
            this.selectionButton4 = new Utilities.BorderButton();
            this.selectionButton5 = new Utilities.BorderButton();
            this.selectionButton6 = new Utilities.BorderButton();
            this.selectionButton7 = new Utilities.BorderButton();
            this.selectionButton8 = new Utilities.BorderButton();
            this.selectionButton9 = new Utilities.BorderButton();
            this.selectionButton10 = new Utilities.BorderButton();
            this.selectionButton11 = new Utilities.BorderButton();
            this.selectionButton12 = new Utilities.BorderButton();
            this.selectionButton13 = new Utilities.BorderButton();
            this.selectionButton14 = new Utilities.BorderButton();
            this.selectionButton15 = new Utilities.BorderButton();
            this.selectionButton16 = new Utilities.BorderButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.HintStaticLabel = new System.Windows.Forms.Label();
            this.HintCountLabel = new System.Windows.Forms.Label();
            this.MoveStaticLabel = new System.Windows.Forms.Label();
            this.MoveCountLabel = new System.Windows.Forms.Label();
            this.SolveStaticLabel = new System.Windows.Forms.Label();
            this.SolveCountLabel = new System.Windows.Forms.Label();
            this.RestartStaticLabel = new System.Windows.Forms.Label();
            this.RestartCountLabel = new System.Windows.Forms.Label();
            this.ExplanationStaticLabel = new System.Windows.Forms.Label();
            this.ExplanationCountLabel = new System.Windows.Forms.Label();
            this.TimeStaticLabel = new System.Windows.Forms.Label();
            this.TimeCountLabel = new System.Windows.Forms.Label();
            this.HighlightStaticLabel = new System.Windows.Forms.Label();
            this.HighlightCountLabel = new System.Windows.Forms.Label();
            this.ScoreStaticLabel = new System.Windows.Forms.Label();
            this.ScoreCountLabel = new System.Windows.Forms.Label();
            this.easyButton = new System.Windows.Forms.Button();
            this.mediumButton = new System.Windows.Forms.Button();
            this.hardButton = new System.Windows.Forms.Button();
            this.coloringButton = new System.Windows.Forms.Button();
            this.explainButton = new System.Windows.Forms.Button();
            this.dummyButton = new System.Windows.Forms.Button();
            this.leftButton = new System.Windows.Forms.Button();
            this.rightButton = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator4,
            this.printToolStripMenuItem,
            this.toolStripSeparator5,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.NewDocumentHandler);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OpenFileHandler);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveFileHandler);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsFileHandler);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Text = "&Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.PrintToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.copyFormatToolStripMenuItem,
            this.toolStripSeparator6,
            this.defineGameToolStripMenuItem,
            this.solveCurrentCellToolStripMenuItem,
            this.solveGameToolStripMenuItem,
            this.highlightErrorsToolStripMenuItem,
            this.toolStripSeparator2,
            this.restartToolStripMenuItem,
            this.clearUndoRedoToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);
            // 
            // copyFormatToolStripMenuItem
            // 
            this.copyFormatToolStripMenuItem.Name = "copyFormatToolStripMenuItem";
            this.copyFormatToolStripMenuItem.Text = "Copy &Format...";
            this.copyFormatToolStripMenuItem.Click += new System.EventHandler(this.CopyFormatToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // defineGameToolStripMenuItem
            // 
            this.defineGameToolStripMenuItem.Name = "defineGameToolStripMenuItem";
            this.defineGameToolStripMenuItem.Text = "&Define Game";
            this.defineGameToolStripMenuItem.Click += new System.EventHandler(this.DefineGameToolStripMenuItem_Click);
            // 
            // solveCurrentCellToolStripMenuItem
            // 
            this.solveCurrentCellToolStripMenuItem.Name = "solveCurrentCellToolStripMenuItem";
            this.solveCurrentCellToolStripMenuItem.Text = "Solve C&urrent Cell";
            this.solveCurrentCellToolStripMenuItem.Click += new System.EventHandler(this.SolveCurrentCellToolStripMenuItem_Click);
            // 
            // solveGameToolStripMenuItem
            // 
            this.solveGameToolStripMenuItem.Name = "solveGameToolStripMenuItem";
            this.solveGameToolStripMenuItem.Text = "Solve &Game";
            this.solveGameToolStripMenuItem.Click += new System.EventHandler(this.SolveGameToolStripMenuItem_Click);
            // 
            // highlightErrorsToolStripMenuItem
            // 
            this.highlightErrorsToolStripMenuItem.Name = "highlightErrorsToolStripMenuItem";
            this.highlightErrorsToolStripMenuItem.Text = "&Highlight Errors";
            this.highlightErrorsToolStripMenuItem.Click += new System.EventHandler(this.HighlightErrorsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // restartToolStripMenuItem
            // 
            this.restartToolStripMenuItem.Name = "restartToolStripMenuItem";
            this.restartToolStripMenuItem.Text = "&Restart";
            this.restartToolStripMenuItem.Click += new System.EventHandler(this.RestartToolStripMenuItem_Click);
            // 
            // clearUndoRedoToolStripMenuItem
            // 
            this.clearUndoRedoToolStripMenuItem.Name = "clearUndoRedoToolStripMenuItem";
            this.clearUndoRedoToolStripMenuItem.Text = "Clear Undo/Redo &Lists";
            this.clearUndoRedoToolStripMenuItem.Click += new System.EventHandler(this.ClearUndoRedoToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.OptionsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayBasicInstructionsToolStripMenuItem,
            this.KeyboardMenuItem,
            this.toolStripSeparator9,
            this.VisualImportMenuItem,
            this.toolStripSeparator8,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // displayBasicInstructionsToolStripMenuItem
            // 
            this.displayBasicInstructionsToolStripMenuItem.Name = "displayBasicInstructionsToolStripMenuItem";
            this.displayBasicInstructionsToolStripMenuItem.Text = "&Basic Instructions";
            this.displayBasicInstructionsToolStripMenuItem.Click += new System.EventHandler(this.DisplayBasicInstructionsToolStripMenuItem_Click);
            // 
            // KeyboardMenuItem
            // 
            this.KeyboardMenuItem.Name = "KeyboardMenuItem";
            this.KeyboardMenuItem.Text = "&Keyboard";
            this.KeyboardMenuItem.Click += new System.EventHandler(this.KeyboardMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // VisualImportMenuItem
            // 
            this.VisualImportMenuItem.Name = "VisualImportMenuItem";
            this.VisualImportMenuItem.Text = "&Visual Import Instructions";
            this.VisualImportMenuItem.Click += new System.EventHandler(this.VisualImportInstructionsMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.toolStripSeparator,
            this.undoToolStripSplitButton,
            this.redoToolStripSplitButton,
            this.toolStripSeparator3,
            this.singleButton,
            this.toolStripSeparator7,
            this.colorButton1,
            this.colorButton2,
            this.colorButton3,
            this.colorButton4,
            this.colorButton5,
            this.toolStripSeparator10,
            this.selectionButton1,
            this.selectionButton2,
            this.selectionButton3,
            this.selectionButton4,
            this.selectionButton5,
            this.selectionButton6,
            this.selectionButton7,
            this.selectionButton8,
            this.selectionButton9,
            this.selectionButton10,
            this.selectionButton11,
            this.selectionButton12,
            this.selectionButton13,
            this.selectionButton14,
            this.selectionButton15,
            this.selectionButton16});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(984, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Text = "New";
            this.newToolStripButton.ToolTipText = "New game (Ctrl+N)";
            this.newToolStripButton.Click += new System.EventHandler(this.NewDocumentHandler);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            // 
            // undoToolStripSplitButton
            // 
            this.undoToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.undoToolStripSplitButton.Name = "undoToolStripSplitButton";
            this.undoToolStripSplitButton.Text = "Undo";
            this.undoToolStripSplitButton.ToolTipText = "Undo (Ctrl+Z); the arrow lists the moves to undo";
            this.undoToolStripSplitButton.ButtonClick += new System.EventHandler(this.undoToolStripSplitButton_ButtonClick);
            this.undoToolStripSplitButton.DropDownOpening += new System.EventHandler(this.undoToolStripSplitButton_DropDownOpening);
            this.undoToolStripSplitButton.MouseHover += new System.EventHandler(this.toolStripItem_MouseHover);
            this.undoToolStripSplitButton.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
            // 
            // redoToolStripSplitButton
            // 
            this.redoToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.redoToolStripSplitButton.Name = "redoToolStripSplitButton";
            this.redoToolStripSplitButton.Text = "Redo";
            this.redoToolStripSplitButton.ToolTipText = "Redo (Ctrl+Y); the arrow lists the moves to redo";
            this.redoToolStripSplitButton.ButtonClick += new System.EventHandler(this.redoToolStripSplitButton_ButtonClick);
            this.redoToolStripSplitButton.DropDownOpening += new System.EventHandler(this.redoToolStripSplitButton_DropDownOpening);
            this.redoToolStripSplitButton.MouseHover += new System.EventHandler(this.toolStripItem_MouseHover);
            this.redoToolStripSplitButton.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // singleButton
            // 
            this.singleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.singleButton.CheckOnClick = true;
            this.singleButton.Name = "singleButton";
            this.singleButton.Text = "Singles";
            this.singleButton.ToolTipText = "Fill in the plain singles one after another";
            this.singleButton.Click += new System.EventHandler(this.SingleButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // colorButton1
            // 
            this.colorButton1.AutoSize = false;
            this.colorButton1.ButtonNumber = 1;
            this.colorButton1.Color = System.Drawing.Color.Gold;
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.Size = new System.Drawing.Size(16, 16);
            this.colorButton1.ToolTipText = "Colour cells: pick this colour, then click cells";
            this.colorButton1.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // colorButton2
            // 
            this.colorButton2.AutoSize = false;
            this.colorButton2.ButtonNumber = 2;
            this.colorButton2.Color = System.Drawing.Color.MediumAquamarine;
            this.colorButton2.Name = "colorButton2";
            this.colorButton2.Size = new System.Drawing.Size(16, 16);
            this.colorButton2.ToolTipText = "Colour cells: pick this colour, then click cells";
            this.colorButton2.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // colorButton3
            // 
            this.colorButton3.AutoSize = false;
            this.colorButton3.ButtonNumber = 3;
            this.colorButton3.Color = System.Drawing.Color.MediumPurple;
            this.colorButton3.Name = "colorButton3";
            this.colorButton3.Size = new System.Drawing.Size(16, 16);
            this.colorButton3.ToolTipText = "Colour cells: pick this colour, then click cells";
            this.colorButton3.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // colorButton4
            // 
            this.colorButton4.AutoSize = false;
            this.colorButton4.ButtonNumber = 4;
            this.colorButton4.Color = System.Drawing.Color.DarkGray;
            this.colorButton4.Name = "colorButton4";
            this.colorButton4.Size = new System.Drawing.Size(16, 16);
            this.colorButton4.ToolTipText = "Colour cells: pick this colour, then click cells";
            this.colorButton4.Click += new System.EventHandler(this.ColorButton_Click);
            // 
            // colorButton5
            // 
            this.colorButton5.AutoSize = false;
            this.colorButton5.Color = System.Drawing.Color.White;
            this.colorButton5.Name = "colorButton5";
            this.colorButton5.Size = new System.Drawing.Size(41, 18);
            this.colorButton5.Text = "Clear";
            this.colorButton5.ToolTipText = "Remove all cell colours";
            this.colorButton5.Click += new System.EventHandler(this.ColorsClearButton_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // selectionButton1
            // 
            this.selectionButton1.AutoSize = false;
            this.selectionButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton1.Name = "selectionButton1";
            this.selectionButton1.Size = new System.Drawing.Size(16, 16);
            this.selectionButton1.Text = "1";
            // 
            // selectionButton2
            // 
            this.selectionButton2.AutoSize = false;
            this.selectionButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton2.Name = "selectionButton2";
            this.selectionButton2.Size = new System.Drawing.Size(16, 16);
            this.selectionButton2.Text = "2";
            // 
            // selectionButton3
            // 
            this.selectionButton3.AutoSize = false;
            this.selectionButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton3.Name = "selectionButton3";
            this.selectionButton3.Size = new System.Drawing.Size(16, 16);
            this.selectionButton3.Text = "3";
            // 
            // selectionButton4
            // 
            this.selectionButton4.AutoSize = false;
            this.selectionButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton4.Name = "selectionButton4";
            this.selectionButton4.Size = new System.Drawing.Size(16, 16);
            this.selectionButton4.Text = "4";
            // 
            // selectionButton5
            // 
            this.selectionButton5.AutoSize = false;
            this.selectionButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton5.Name = "selectionButton5";
            this.selectionButton5.Size = new System.Drawing.Size(16, 16);
            this.selectionButton5.Text = "5";
            // 
            // selectionButton6
            // 
            this.selectionButton6.AutoSize = false;
            this.selectionButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton6.Name = "selectionButton6";
            this.selectionButton6.Size = new System.Drawing.Size(16, 16);
            this.selectionButton6.Text = "6";
            // 
            // selectionButton7
            // 
            this.selectionButton7.AutoSize = false;
            this.selectionButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton7.Name = "selectionButton7";
            this.selectionButton7.Size = new System.Drawing.Size(16, 16);
            this.selectionButton7.Text = "7";
            // 
            // selectionButton8
            // 
            this.selectionButton8.AutoSize = false;
            this.selectionButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton8.Name = "selectionButton8";
            this.selectionButton8.Size = new System.Drawing.Size(16, 16);
            this.selectionButton8.Text = "8";
            // 
            // selectionButton9
            // 
            this.selectionButton9.AutoSize = false;
            this.selectionButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton9.Name = "selectionButton9";
            this.selectionButton9.Size = new System.Drawing.Size(16, 16);
            this.selectionButton9.Text = "9";
            // 
            // selectionButton10
            // 
            this.selectionButton10.AutoSize = false;
            this.selectionButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton10.Name = "selectionButton10";
            this.selectionButton10.Size = new System.Drawing.Size(16, 16);
            this.selectionButton10.Text = "J";
            // 
            // selectionButton11
            // 
            this.selectionButton11.AutoSize = false;
            this.selectionButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton11.Name = "selectionButton11";
            this.selectionButton11.Size = new System.Drawing.Size(16, 16);
            this.selectionButton11.Text = "K";
            // 
            // selectionButton12
            // 
            this.selectionButton12.AutoSize = false;
            this.selectionButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton12.Name = "selectionButton12";
            this.selectionButton12.Size = new System.Drawing.Size(16, 16);
            this.selectionButton12.Text = "L";
            // 
            // selectionButton13
            // 
            this.selectionButton13.AutoSize = false;
            this.selectionButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton13.Name = "selectionButton13";
            this.selectionButton13.Size = new System.Drawing.Size(16, 16);
            this.selectionButton13.Text = "M";
            // 
            // selectionButton14
            // 
            this.selectionButton14.AutoSize = false;
            this.selectionButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton14.Name = "selectionButton14";
            this.selectionButton14.Size = new System.Drawing.Size(16, 16);
            this.selectionButton14.Text = "N";
            // 
            // selectionButton15
            // 
            this.selectionButton15.AutoSize = false;
            this.selectionButton15.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton15.Name = "selectionButton15";
            this.selectionButton15.Size = new System.Drawing.Size(16, 16);
            this.selectionButton15.Text = "O";
            // 
            // selectionButton16
            // 
            this.selectionButton16.AutoSize = false;
            this.selectionButton16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.selectionButton16.Name = "selectionButton16";
            this.selectionButton16.Size = new System.Drawing.Size(16, 16);
            this.selectionButton16.Text = "P";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // HintStaticLabel
            // 
            this.HintStaticLabel.AutoSize = true;
            this.HintStaticLabel.Location = new System.Drawing.Point(388, 60);
            this.HintStaticLabel.Name = "HintStaticLabel";
            this.HintStaticLabel.TabIndex = 10;
            this.HintStaticLabel.Text = "Hints";
            // 
            // HintCountLabel
            // 
            this.HintCountLabel.AutoSize = true;
            this.HintCountLabel.Location = new System.Drawing.Point(470, 60);
            this.HintCountLabel.Name = "HintCountLabel";
            this.HintCountLabel.TabIndex = 11;
            this.HintCountLabel.Text = "0";
            this.HintCountLabel.Resize += new System.EventHandler(this.HintCountLabel_Resize);
            // 
            // MoveStaticLabel
            // 
            this.MoveStaticLabel.AutoSize = true;
            this.MoveStaticLabel.Location = new System.Drawing.Point(388, 80);
            this.MoveStaticLabel.Name = "MoveStaticLabel";
            this.MoveStaticLabel.TabIndex = 12;
            this.MoveStaticLabel.Text = "Moves";
            // 
            // MoveCountLabel
            // 
            this.MoveCountLabel.AutoSize = true;
            this.MoveCountLabel.Location = new System.Drawing.Point(470, 80);
            this.MoveCountLabel.Name = "MoveCountLabel";
            this.MoveCountLabel.TabIndex = 13;
            this.MoveCountLabel.Text = "0";
            this.MoveCountLabel.Resize += new System.EventHandler(this.MoveCountLabel_Resize);
            // 
            // SolveStaticLabel
            // 
            this.SolveStaticLabel.AutoSize = true;
            this.SolveStaticLabel.Location = new System.Drawing.Point(388, 100);
            this.SolveStaticLabel.Name = "SolveStaticLabel";
            this.SolveStaticLabel.TabIndex = 14;
            this.SolveStaticLabel.Text = "Solves";
            // 
            // SolveCountLabel
            // 
            this.SolveCountLabel.AutoSize = true;
            this.SolveCountLabel.Location = new System.Drawing.Point(470, 100);
            this.SolveCountLabel.Name = "SolveCountLabel";
            this.SolveCountLabel.TabIndex = 15;
            this.SolveCountLabel.Text = "0";
            // 
            // RestartStaticLabel
            // 
            this.RestartStaticLabel.AutoSize = true;
            this.RestartStaticLabel.Location = new System.Drawing.Point(388, 120);
            this.RestartStaticLabel.Name = "RestartStaticLabel";
            this.RestartStaticLabel.TabIndex = 16;
            this.RestartStaticLabel.Text = "Restarts";
            // 
            // RestartCountLabel
            // 
            this.RestartCountLabel.AutoSize = true;
            this.RestartCountLabel.Location = new System.Drawing.Point(470, 120);
            this.RestartCountLabel.Name = "RestartCountLabel";
            this.RestartCountLabel.TabIndex = 17;
            this.RestartCountLabel.Text = "0";
            // 
            // ExplanationStaticLabel
            // 
            this.ExplanationStaticLabel.AutoSize = true;
            this.ExplanationStaticLabel.Location = new System.Drawing.Point(500, 60);
            this.ExplanationStaticLabel.Name = "ExplanationStaticLabel";
            this.ExplanationStaticLabel.TabIndex = 18;
            this.ExplanationStaticLabel.Text = "Explanations";
            // 
            // ExplanationCountLabel
            // 
            this.ExplanationCountLabel.AutoSize = true;
            this.ExplanationCountLabel.Location = new System.Drawing.Point(600, 60);
            this.ExplanationCountLabel.Name = "ExplanationCountLabel";
            this.ExplanationCountLabel.TabIndex = 19;
            this.ExplanationCountLabel.Text = "0";
            this.ExplanationCountLabel.Resize += new System.EventHandler(this.ExplanationCountLabel_Resize);
            // 
            // TimeStaticLabel
            // 
            this.TimeStaticLabel.AutoSize = true;
            this.TimeStaticLabel.Location = new System.Drawing.Point(500, 80);
            this.TimeStaticLabel.Name = "TimeStaticLabel";
            this.TimeStaticLabel.TabIndex = 20;
            this.TimeStaticLabel.Text = "Time";
            // 
            // TimeCountLabel
            // 
            this.TimeCountLabel.AutoSize = true;
            this.TimeCountLabel.Location = new System.Drawing.Point(600, 80);
            this.TimeCountLabel.Name = "TimeCountLabel";
            this.TimeCountLabel.TabIndex = 21;
            this.TimeCountLabel.Text = "0";
            this.TimeCountLabel.Resize += new System.EventHandler(this.TimeCountLabel_Resize);
            // 
            // HighlightStaticLabel
            // 
            this.HighlightStaticLabel.AutoSize = true;
            this.HighlightStaticLabel.Location = new System.Drawing.Point(500, 100);
            this.HighlightStaticLabel.Name = "HighlightStaticLabel";
            this.HighlightStaticLabel.TabIndex = 22;
            this.HighlightStaticLabel.Text = "Highlights";
            // 
            // HighlightCountLabel
            // 
            this.HighlightCountLabel.AutoSize = true;
            this.HighlightCountLabel.Location = new System.Drawing.Point(600, 100);
            this.HighlightCountLabel.Name = "HighlightCountLabel";
            this.HighlightCountLabel.TabIndex = 23;
            this.HighlightCountLabel.Text = "0";
            // 
            // ScoreStaticLabel
            // 
            this.ScoreStaticLabel.AutoSize = true;
            this.ScoreStaticLabel.Location = new System.Drawing.Point(500, 120);
            this.ScoreStaticLabel.Name = "ScoreStaticLabel";
            this.ScoreStaticLabel.TabIndex = 24;
            this.ScoreStaticLabel.Text = "Score";
            // 
            // ScoreCountLabel
            // 
            this.ScoreCountLabel.AutoSize = true;
            this.ScoreCountLabel.Location = new System.Drawing.Point(600, 120);
            this.ScoreCountLabel.Name = "ScoreCountLabel";
            this.ScoreCountLabel.TabIndex = 25;
            this.ScoreCountLabel.Text = "0";
            // 
            // easyButton
            // 
            this.easyButton.AutoSize = true;
            this.easyButton.Location = new System.Drawing.Point(388, 150);
            this.easyButton.Name = "easyButton";
            this.easyButton.Size = new System.Drawing.Size(75, 23);
            this.easyButton.TabIndex = 3;
            this.easyButton.Text = "Easy";
            this.easyButton.UseVisualStyleBackColor = true;
            this.easyButton.Click += new System.EventHandler(this.EasyHintButtonClick);
            // 
            // mediumButton
            // 
            this.mediumButton.AutoSize = true;
            this.mediumButton.Location = new System.Drawing.Point(469, 150);
            this.mediumButton.Name = "mediumButton";
            this.mediumButton.Size = new System.Drawing.Size(75, 23);
            this.mediumButton.TabIndex = 4;
            this.mediumButton.Text = "Medium";
            this.mediumButton.UseVisualStyleBackColor = true;
            this.mediumButton.Click += new System.EventHandler(this.MediumHintButton_Click);
            // 
            // hardButton
            // 
            this.hardButton.AutoSize = true;
            this.hardButton.Location = new System.Drawing.Point(388, 179);
            this.hardButton.Name = "hardButton";
            this.hardButton.Size = new System.Drawing.Size(75, 23);
            this.hardButton.TabIndex = 5;
            this.hardButton.Text = "Hard";
            this.hardButton.UseVisualStyleBackColor = true;
            this.hardButton.Click += new System.EventHandler(this.HardHintButtonClick);
            // 
            // coloringButton
            // 
            this.coloringButton.AutoSize = true;
            this.coloringButton.Location = new System.Drawing.Point(469, 179);
            this.coloringButton.Name = "coloringButton";
            this.coloringButton.Size = new System.Drawing.Size(75, 23);
            this.coloringButton.TabIndex = 6;
            this.coloringButton.Text = "Absurd";
            this.coloringButton.UseVisualStyleBackColor = true;
            this.coloringButton.Click += new System.EventHandler(this.AbsurdHintButton_Click);
            // 
            // explainButton
            // 
            this.explainButton.AutoSize = true;
            this.explainButton.Location = new System.Drawing.Point(568, 150);
            this.explainButton.Name = "explainButton";
            this.explainButton.Size = new System.Drawing.Size(75, 23);
            this.explainButton.TabIndex = 7;
            this.explainButton.Text = "Explain";
            this.explainButton.UseVisualStyleBackColor = true;
            this.explainButton.Click += new System.EventHandler(this.ExplainToolStripButton_Click);
            // 
            // dummyButton
            // 
            this.dummyButton.Location = new System.Drawing.Point(0, 49);
            this.dummyButton.Name = "dummyButton";
            this.dummyButton.Size = new System.Drawing.Size(1, 1);
            this.dummyButton.TabIndex = 2;
            this.dummyButton.UseVisualStyleBackColor = true;
            // 
            // leftButton
            // 
            this.leftButton.AutoSize = true;
            this.leftButton.Location = new System.Drawing.Point(388, 560);
            this.leftButton.Name = "leftButton";
            this.leftButton.Size = new System.Drawing.Size(40, 23);
            this.leftButton.TabIndex = 8;
            this.leftButton.Text = "<";
            this.leftButton.UseVisualStyleBackColor = true;
            this.leftButton.Click += new System.EventHandler(this.LeftButton_Click);
            // 
            // rightButton
            // 
            this.rightButton.AutoSize = true;
            this.rightButton.Location = new System.Drawing.Point(440, 560);
            this.rightButton.Name = "rightButton";
            this.rightButton.Size = new System.Drawing.Size(40, 23);
            this.rightButton.TabIndex = 9;
            this.rightButton.Text = ">";
            this.rightButton.UseVisualStyleBackColor = true;
            this.rightButton.Click += new System.EventHandler(this.RightButton_Click);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.rightButton);
            this.Controls.Add(this.leftButton);
            this.Controls.Add(this.dummyButton);
            this.Controls.Add(this.explainButton);
            this.Controls.Add(this.coloringButton);
            this.Controls.Add(this.hardButton);
            this.Controls.Add(this.mediumButton);
            this.Controls.Add(this.easyButton);
            this.Controls.Add(this.ScoreCountLabel);
            this.Controls.Add(this.ScoreStaticLabel);
            this.Controls.Add(this.HighlightCountLabel);
            this.Controls.Add(this.HighlightStaticLabel);
            this.Controls.Add(this.TimeCountLabel);
            this.Controls.Add(this.TimeStaticLabel);
            this.Controls.Add(this.ExplanationCountLabel);
            this.Controls.Add(this.ExplanationStaticLabel);
            this.Controls.Add(this.RestartCountLabel);
            this.Controls.Add(this.RestartStaticLabel);
            this.Controls.Add(this.SolveCountLabel);
            this.Controls.Add(this.SolveStaticLabel);
            this.Controls.Add(this.MoveCountLabel);
            this.Controls.Add(this.MoveStaticLabel);
            this.Controls.Add(this.HintCountLabel);
            this.Controls.Add(this.HintStaticLabel);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CyviRo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainForm_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDoubleClick);
            this.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            // Wired after the first layout: the handler sizes the buttons through colorButtons and
            // selectionButtons, which InitializeCustomControls fills after this method.
            this.toolStrip1.SizeChanged += new System.EventHandler(this.ToolStrip1_SizeChanged);

        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem clearUndoRedoToolStripMenuItem;
    }
}
