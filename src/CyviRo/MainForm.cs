///////////////////////////////////////////////////////////////////////////
/////////////////////////   MainForm.cs   /////////////////////////////////
/////////////////////////////////////////////////////////////////////////

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Windows.Forms;
using Utilities;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Color = System.Drawing.Color;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Label = System.Windows.Forms.Label;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace CyviRo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Static handle to the form; the constructor sets it as its first step, so it refers to
        /// the most recently constructed MainForm.
        /// </summary>
        public static MainForm MAINFORM = null;
        /// <summary>
        /// Static handle to the current game; InitializeForNewGame replaces it with each new Game,
        /// so it always matches m_Game after that call.
        /// </summary>
        public static Game GAME = null;


        /*
        ** Private data members
        */

        // Status and error text
        private Utilities.MultilineAutosizeLabel StatusMessageControl;
        /// <summary>
        /// Filled from the options' text and background colors in InitializeCustomControls.
        /// </summary>
        private Color StatusMessageForeColor, StatusMessageBackColor;
        private Utilities.MultilineAutosizeLabel HintSummaryControl;
        private Utilities.MultilineAutosizeLabel HintMessageControl;

        /// <summary>
        /// Holds the undo or redo preview drop-down while it is open; UndoRedoDropDownClosing sets
        /// it back to null.
        /// </summary>
        private UndoRedoDropDown undoRedoDropDown = null;
        /// <summary>
        /// Number of actions currently previewed as hatched cells; UndoRedoPreview keeps this equal
        /// to m_HatchedCellList.Count.
        /// </summary>
        private int undoRedoPreviewCount = 0;
        /// <summary>
        /// Chooses which action list UndoRedoPreview reads: the redo list when true, the undo list
        /// when false. Each drop-down opening handler sets it.
        /// </summary>
        private bool m_bUndoRedoIsRedo = false;

        // File load and save name and version
        private string m_sFileName = String.Empty;
        /// <summary>
        /// Version key passed to Preferences whenever options are read or written.
        /// </summary>
        private string m_sVersion = "1.0";

        private string m_sSaveDefineGameMenuItemText;
        private bool m_bDefiningGame = false;
        private bool m_bDefinedGameValid = true;
        /// <summary>
        /// Read and written through the GameSavedStatus property; SetGameSavedStatus moves it to
        /// Changed only from certain states.
        /// </summary>
        private GameSavedStatusType m_eGameSavedStatus;

        // For image paste
        private Form pastedForm = null;
        private Form binaryForm = null;
        private Form erodedForm = null;
        private Bitmap pastedBitmap = null;
        private Bitmap mybinaryBitmap = null;
        private Bitmap erodedBitmap = null;
        private bool m_bImagePasted = false;
        /// <summary>
        /// Names for the image-paste forms and bitmaps.
        /// </summary>
        private const string pastedString = "Pasted Bitmap";
        private const string binaryString = "Binary Bitmap";
        private const string erodedString = "Eroded Bitmap";

        // For bitmap analysis
        short[,] blobID = null;
        private ArrayList blobs = null;

        // Displays
        private static int m_nThinLineWidth;
        private static int m_nThickLineWidth;
        private static int m_nBorderLineWidth;
        private static int m_nClientMargin;
        private Font smallFont, largeFont, largeFontBold, expandedFont, expandedFontBold, countFont;
        private bool  m_bKeyDown;
        bool          m_bAnimation;
        static FontFamily m_standardFontFamily, m_scriptFontFamily;
        private bool gFileSaved;
        private int m_statusMessageType;

        // Board
        private Game m_Game;
        private Game.GameStatus m_eStatus;
        private Rectangle m_BoardRect = new Rectangle();
        public Utilities.CountButton[] countButtons = null;
        public Utilities.ColorButton[] colorButtons = null;
        public Utilities.BorderButton[] selectionButtons = null;
        private int m_nHorizontalTextSpan;
        private int m_nVerticalTextSpan;
        private int m_nHorizontalSpacing;
        private int m_nCellSize;
        private int m_nCellSize3;

        // Controls
        private bool m_bMouseDown;
        private bool m_bAutoSingles;
        private int m_nAutoSinglesCounter;
        private int m_nRedBlobID = -1;
        public CellList		              m_UserCellList1, m_UserCellList2, m_UserCellList3, m_UserCellList4;
        private CellList m_AutoSingleCellList;

        // Working board
        private Cell m_CurrentCell ;
        private Cell m_PreviousCell;

        // Solving
        private Hint[] m_CurrentHint = new Hint[4];
        private CellList m_HintCellList1 = null;
        private CellList m_HintCellList2 = null;
        private CellList m_HintCellList3 = null;
        private string m_sExplanation;
        private CellList m_PreviousHintCellList = null;

        private CellList m_IllegalCellList = null;
        private CellList m_ConflictingCellList = null;
        private CellList m_ImpossibleCellList = null;
        /// <summary>
        /// Cells hatched while the undo/redo drop-down previews actions; UndoRedoPreview adds and
        /// removes entries at the end only.
        /// </summary>
        private CellList m_HatchedCellList = null;

        // HintAnalysis related stuff
        private HintAnalysis m_HintAnalysis = null;
        private Hint m_Hint = null;
        private HintAnalysis.HintSelection m_hs;
        /// <summary>
        /// -1 means no current hint; InitializeForNewGame resets it to this value.
        /// </summary>
        private int m_nCurrentHint = -1;
        private int m_nHintToGet = 0;
        private bool m_bFirstTimeRunning;
        /// <summary>
        /// Set to null on a new game, together with m_nSolutions reset to zero.
        /// </summary>
        private ArrayList m_SolutionSet = null;
        private bool m_bFoundAllSolutions;
        private bool m_bDisplayingMultipleSolutions = false;
        private int m_nSolutions = 0;
        private int m_nCurrentSolutionDisplayed = -1;

        /// <summary>
        /// Combines the executable's directory with sudoku17FileName, joined by a backslash, so the
        /// file is looked up beside the program and not in the working directory.
        /// </summary>
        public static string sudoku17Name
        {
            get
            {
                string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + sudoku17FileName;
                return path;
            }
        }
        private bool m_bExplanationDisplayed = false;
        private int m_yFocusTop = 0;
        private int m_xFocusLeft = 0;
        private int m_yFocusBottom = 0;
        private int m_xFocusRight = 0;
        private int m_nExpandedLeft = 0;
        private int m_nExpandedTop = 0;
        private int m_nExpandedSide = 0;
        private Rectangle m_expandedCellRect = new Rectangle();

        // Resources
        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("CyviRo.CyviRo", Assembly.GetExecutingAssembly());
        /// <summary>
        /// The constructor makes this the current thread's UI culture, so resource lookups on that
        /// thread use English.
        /// </summary>
        private System.Globalization.CultureInfo m_EnglishCulture = new System.Globalization.CultureInfo("en");
        private System.Globalization.CultureInfo m_FrenchCulture = new System.Globalization.CultureInfo("fr");
        private System.Globalization.CultureInfo m_SpanishCulture = new System.Globalization.CultureInfo("es");

        // Timer
        private System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        private bool m_bTimerRunning = false;
        private bool m_bUpdateProgress = false;
        private int m_nTimerTicks = 0;
        /// <summary>
        /// Matches the 100 ms timer interval set in the constructor: 1000 / 100 = 10 ticks per
        /// second.
        /// </summary>
        private const int m_nTimerTicksPerSecond = 10;
        private const int m_nInitialAutoSinglesTickInterval = 10;
        private int m_nCurrentAutoSinglesTickInterval = 0;
        private int m_nCurrentAutoSinglesTicks = 0;

        // temp and autosave files
        private string m_sTempSaveFileName = "";
        /// <summary>
        /// Temp and autosave names from the previous run, read from preferences only when no file
        /// name is passed to the constructor.
        /// </summary>
        private string m_sLastTempSaveFileName = "";
        private string m_sLastAutoSaveFileName = "";

        // Designer controls
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripSplitButton undoToolStripSplitButton;
        private System.Windows.Forms.ToolStripSplitButton redoToolStripSplitButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label MoveStaticLabel;
        private System.Windows.Forms.Label HintStaticLabel;
        private System.Windows.Forms.Label TimeStaticLabel;
        private System.Windows.Forms.Label MoveCountLabel;
        private System.Windows.Forms.Label HintCountLabel;
        private System.Windows.Forms.Label TimeCountLabel;
        private System.Windows.Forms.Label ExplanationStaticLabel;
        private System.Windows.Forms.Label ExplanationCountLabel;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripButton singleButton;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.ToolStripMenuItem defineGameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem solveCurrentCellToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem solveGameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highlightErrorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartToolStripMenuItem;
        private System.Windows.Forms.Button easyButton;
        private System.Windows.Forms.Button mediumButton;
        private System.Windows.Forms.Button hardButton;
        private System.Windows.Forms.Button coloringButton;
        private System.Windows.Forms.Button explainButton;
        private Utilities.ColorButton colorButton1;
        private Utilities.ColorButton colorButton2;
        private Utilities.ColorButton colorButton3;
        private Utilities.ColorButton colorButton4;
        private Utilities.ColorButton colorButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private Utilities.BorderButton selectionButton1;
        private Utilities.BorderButton selectionButton2;
        private Utilities.BorderButton selectionButton3;
        private Utilities.BorderButton selectionButton4;
        private Utilities.BorderButton selectionButton5;
        private Utilities.BorderButton selectionButton6;
        private Utilities.BorderButton selectionButton7;
        private Utilities.BorderButton selectionButton8;
        private Utilities.BorderButton selectionButton9;
        private Utilities.BorderButton selectionButton10;
        private Utilities.BorderButton selectionButton11;
        private Utilities.BorderButton selectionButton12;
        private Utilities.BorderButton selectionButton13;
        private Utilities.BorderButton selectionButton14;
        private Utilities.BorderButton selectionButton15;
        private Utilities.BorderButton selectionButton16;
        private System.Windows.Forms.Button dummyButton;
        private System.Windows.Forms.Button leftButton;
        private System.Windows.Forms.Button rightButton;
        private System.Windows.Forms.ToolStripMenuItem displayBasicInstructionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem VisualImportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem KeyboardMenuItem;
        private System.Windows.Forms.Label SolveStaticLabel;
        private System.Windows.Forms.Label SolveCountLabel;
        private System.Windows.Forms.Label ScoreStaticLabel;
        private System.Windows.Forms.Label ScoreCountLabel;
        private System.Windows.Forms.Label HighlightCountLabel;
        private System.Windows.Forms.Label HighlightStaticLabel;
        private System.Windows.Forms.Label RestartStaticLabel;
        private System.Windows.Forms.Label RestartCountLabel;

        //////////////////////////////////////////////////////////////
        ////////////////////// Methods ///////////////////////////////
        ////////////////////////////////////////////////////////////

        public MainForm(string fileName)
        {
            // Set before anything else so code reached during initialization can already reach the
            // form through MAINFORM.
            MAINFORM = this;
            // With KeyPreview on, the form sees key events before the focused child control does.
            KeyPreview = true;

            bool bMaximized = false;
            Rectangle r = new Rectangle();
            int nMonitor = 0;

            // A first run is detected by the notes-management preference not being defined yet;
            // this flag drives the centering and welcome steps in MainForm_Load.
            m_bFirstTimeRunning = !Preferences.IsNotesManagementDefined();

            // Options must be loaded before the background color, the custom controls and
            // SetControlColors use them below.
            Preferences.ReadOptions(m_sVersion, ref m_Options);

            // Write back options in case the old options do not have some new ones
            Preferences.WriteOptions(m_sVersion, m_Options);

            // The saved window state, rectangle and monitor are read now but applied only after
            // the controls exist, further down.
            Preferences.ReadAppMaximized(ref bMaximized);

            Preferences.ReadAppRectangle(ref r);

            Preferences.ReadMonitorNumber(ref nMonitor);

            BackColor = m_Options.m_BackgroundColor;
            // Forces English UI resources regardless of the system culture.
            Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;

            // Get fonts
            m_standardFontFamily = this.Font.FontFamily;
            m_scriptFontFamily = null;
            string[] scriptNames = new string[] { "Script", "Viner Hand ITC" };
            for (int i = 0; i < scriptNames.Length; i++)
            {
                try { m_scriptFontFamily = new FontFamily(scriptNames[i]); }
                catch { m_scriptFontFamily = null; continue; }
                break;
            }
            if (m_scriptFontFamily == null)
            {
                m_scriptFontFamily = m_standardFontFamily;
            }

            // Order matters: the designer controls must exist before they are modified.
            // InitializeCustomControls builds selectionButtons and countButtons, which
            // InitializeForNewGame then loops over. The drop-downs are attached before the first
            // game resets the buttons.
            InitializeComponent();
            ModifyDesignerControls();
            InitializeCustomControls();
            SetControlColors(m_Options.m_TextColor, m_Options.m_BackgroundColor);
            DropDownInitialize();

            InitializeForNewGame(true, true); 
	        // The auto-singles toolbar button appears only when that option is on.
	        singleButton.Visible = m_Options.m_bAutoSinglesEnabled;
            SetEnableStateOfControls(true);

            // A saved monitor index that is no longer valid, for example after a monitor is
            // removed, falls back to the first screen.
            if (nMonitor < 0 || nMonitor >= Screen.AllScreens.Length)
                nMonitor = 0;
            // The saved location is relative to the chosen monitor's origin. For example, a
            // monitor whose bounds start at (1920, 0) and a saved location of (100, 50) place the
            // form at (2020, 50).
            Location = Screen.AllScreens[nMonitor].Bounds.Location + (Size) r.Location;
            Size = r.Size;
            if (bMaximized)
                WindowState = FormWindowState.Maximized;
	        m_BoardRect = new Rectangle();

            // Get text spans for the first 2 bold static labels
	        string savedString = TimeCountLabel.Text;
	        TimeCountLabel.Text = "00:"+ TimeCountLabel.Text;
            m_nHorizontalTextSpan = TimeCountLabel.Right - TimeStaticLabel.Left;
	        TimeCountLabel.Text = savedString;
	        // Vertical span runs from the top of the move label to the bottom of the time label.
	        m_nVerticalTextSpan = TimeCountLabel.Bottom - MoveStaticLabel.Top;

	        // Get horizontal spacing
	        m_nHorizontalSpacing = (int)(0.3 * MoveStaticLabel.Width);

	        // Create our Timer, only one must be created for the app.
	        m_Timer.Interval = 100;
            // Each tick, every 100 ms, runs TimerEventHandler; the handler is attached here only,
            // so it is never added twice.
            m_Timer.Tick += new EventHandler(TimerEventHandler);

            // A new temp save file is created for every run, tagged with type "R".
            m_sTempSaveFileName = MyGetTempFileName("R");
            // A file name from the caller is opened directly; otherwise the previous run's temp
            // and autosave names are kept for later use.
            if (fileName != String.Empty)
            {
                OpenFile(fileName, true);
            }
            else
            {
                /*
                ** Restore the temp and autosave file names if we have them.
                */
                m_sLastTempSaveFileName = Preferences.ReadTempSaveFileName();
                m_sLastAutoSaveFileName = Preferences.ReadAutoSaveFileName();
            }

	        // Written after the previous names were read, so the next run sees this run's temp
	        // file as its "last" one.
	        Preferences.WriteTempSaveFileName(m_sTempSaveFileName);
         }
        /// <summary>
        /// Returns a unique temp file path renamed to the form "HSG-&lt;type&gt;-&lt;name&gt;.hsg"
        /// in the same folder. If the rename fails, the plain temp path is returned. If no temp
        /// file can be created, the user is shown a message and null is returned.
        /// </summary>
        private string MyGetTempFileName(string sType)
        {
            string s;
            try
            {
            	// Any exception from GetTempFileName leaves s null, which the branch below
            	// reports.
            	s = null;
            	s = Path.GetTempFileName();
            }
            catch
            {
                s = null;
            }
            if (s == null)
            {
                string sMsg = "Helpful Sudoku cannot create a temporary file.";
                sMsg += Path.GetTempPath();
                MessageBox.Show(sMsg);
            }
            else
            {
                string sDir = Path.GetDirectoryName(s);
                string sFile = Path.GetFileName(s);
                // Example with type "R": dir\tmpAB.tmp becomes dir\HSG-R-tmpAB.tmp before the
                // extension is swapped.
                string sNewFile = sDir + "\\HSG-" + sType + "-" + sFile;
                // Replace the .tmp extension with .hsg
                sNewFile = sNewFile.Substring(0, sNewFile.Length - 3) + "hsg";
                try
                {
                	// If the move fails, the catch leaves s pointing at the original temp file,
                	// which still exists, so callers still receive a usable path.
                	File.Move(s, sNewFile);
                	s = sNewFile;
                }
                catch
                {
                }
            }
            return s;
        }
        /// <summary>
        /// Resets all per-game state to an empty board. It creates a fresh Game and fresh cell
        /// lists, clears hints, solutions, define-game mode and the file name, and refreshes the
        /// buttons and statistics. bClearRestarts is passed to EraseBoard. bClearStatusMessage
        /// clears every status message except the initial help.
        /// </summary>
        public void InitializeForNewGame(bool bClearStatusMessage, bool bClearRestarts)
        {
	        m_Game = new Game();
	        // GAME is kept in step with m_Game so static code sees the new game.
	        GAME = m_Game;
	        m_Game.EraseBoard(bClearRestarts);
	        GameSavedStatus = GameSavedStatusType.None;

            // Each cell list is replaced rather than cleared, so no list from the previous game is
            // still referenced by the form.
            ClearHints();
            m_Hint = new Hint();
	        m_HintAnalysis = new HintAnalysis();
            m_HintCellList1 = new CellList();
            m_HintCellList2 = new CellList();
            m_HintCellList3 = new CellList();
            m_PreviousHintCellList = new CellList();
            m_IllegalCellList = new CellList();
            m_ConflictingCellList = new CellList();
            m_ImpossibleCellList = new CellList();
            m_HatchedCellList = new CellList();
            m_AutoSingleCellList = new CellList();
            m_UserCellList1 = new CellList();
            m_UserCellList2 = new CellList();
            m_UserCellList3 = new CellList();
            m_UserCellList4 = new CellList();

	        m_eStatus = Game.GameStatus.eValid;

	        m_bKeyDown = false;
	        m_bMouseDown = false;
	        // Assigned through the CurrentCell property, not the field.
	        CurrentCell = Cell.Null;
	        m_PreviousCell = Cell.Null;

            m_nCurrentHint = -1;
            m_nSolutions = 0;
            m_SolutionSet = null;
            AutoSinglesRunning = false;
            m_bDisplayingMultipleSolutions = false;
            DefiningGame = false;
            DefinedGameValid = true;
            // Restores the menu text that define-game mode may have changed.
            defineGameToolStripMenuItem.Text = "&Define Game";
            // The left and right buttons are hidden until multiple solutions are displayed again.
            leftButton.Visible = false;
            rightButton.Visible = false;

	        FileName = String.Empty;

            this.Text = CyviRo.nameApp;
	        m_Game.GameComplete = false;

	        ColorsClearButton_Click(null, null);
            // Digits(order) is indexed from 1 here: button i shows the character at position i +
            // 1, so the first character of the string is never used. This overwrites the generic
            // tooltips set by SetupHighlightButtons with one per digit. The loop relies on
            // GameSize being at most 16, the length of selectionButtons.
            string order = Game.Digits(Game.GameOrder);
            for (int i = 0; i < Game.GameSize; i++)
            {
                selectionButtons[i].ToolTipText = string.Format("Highlight cells containing {0} as a note", order.Substring(i + 1, 1));
                selectionButtons[i].SetChecked(false);
            }
            SetAutoSingleButtonColor(false);
	        UpdateActionButtons();
	        UpdateStatsDisplay();
	        if (bClearStatusMessage)
		        ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
            ClearHintSummary();
            ClearHintMessage();
            this.Invalidate();
        }
        private void ClearHints()
        {
            m_CurrentHint[0] = null;
            m_CurrentHint[1] = null;
            m_CurrentHint[2] = null;
            m_CurrentHint[3] = null;
        }
        /// <summary>
        /// Button visibility grows with the order: buttons 1–4 are left as they are, 5–9 appear
        /// from order 3, and 10–16 from order 4. Orders below 4 label the first nine buttons 1–9;
        /// order 4 labels them A–I. Only the first nine buttons get text here, and all sixteen
        /// share one generic tooltip.
        /// </summary>
        public void SetupHighlightButtons(int order)
        {
            selectionButton5.Visible = order >= 3;
            selectionButton6.Visible = order >= 3;
            selectionButton7.Visible = order >= 3;
            selectionButton8.Visible = order >= 3;
            selectionButton9.Visible = order >= 3;

            selectionButton10.Visible = order >= 4;
            selectionButton11.Visible = order >= 4;
            selectionButton12.Visible = order >= 4;
            selectionButton13.Visible = order >= 4;
            selectionButton14.Visible = order >= 4;
            selectionButton15.Visible = order >= 4;
            selectionButton16.Visible = order >= 4;

            string info = "Highlight cells containing all selected notes";
            if (order < 4)
            {
                 selectionButton1.Text = "1";
                 selectionButton2.Text = "2";
                 selectionButton3.Text = "3";
                 selectionButton4.Text = "4";
                 selectionButton5.Text = "5";
                 selectionButton6.Text = "6";
                 selectionButton7.Text = "7";
                 selectionButton8.Text = "8";
                 selectionButton9.Text = "9";
            }
            else
            {
                 selectionButton1.Text = "A";
                 selectionButton2.Text = "B";
                 selectionButton3.Text = "C";
                 selectionButton4.Text = "D";
                 selectionButton5.Text = "E";
                 selectionButton6.Text = "F";
                 selectionButton7.Text = "G";
                 selectionButton8.Text = "H";
                 selectionButton9.Text = "I";

            }

            selectionButton1.ToolTipText = info;
            selectionButton2.ToolTipText = info;
            selectionButton3.ToolTipText = info;
            selectionButton4.ToolTipText = info;
            selectionButton5.ToolTipText = info;
            selectionButton6.ToolTipText = info;
            selectionButton7.ToolTipText = info;
            selectionButton8.ToolTipText = info;
            selectionButton9.ToolTipText = info;
            selectionButton10.ToolTipText = info;
            selectionButton11.ToolTipText = info;
            selectionButton12.ToolTipText = info;
            selectionButton13.ToolTipText = info;
            selectionButton14.ToolTipText = info;
            selectionButton15.ToolTipText = info;
            selectionButton16.ToolTipText = info;
        }
        /// <summary>
        /// Creates the three message labels at fixed positions and the seventeen count buttons. It
        /// also gathers the designer color and selection buttons into arrays so later code can
        /// index them. It must run after InitializeComponent and before InitializeForNewGame, which
        /// uses selectionButtons.
        /// </summary>
        private void InitializeCustomControls()
        {
            HintMessageControl = new Utilities.MultilineAutosizeLabel() { BorderStyle = BorderStyle.None,
                Location = new System.Drawing.Point(388, 304),  Name = "HintMessageControl" };
            this.Controls.Add(HintMessageControl);

            HintSummaryControl = new Utilities.MultilineAutosizeLabel() { BorderStyle = BorderStyle.None,
                Location = new System.Drawing.Point(388, 277),  Name = "HintSummaryControl" };
            this.Controls.Add(HintSummaryControl);

            StatusMessageControl = new Utilities.MultilineAutosizeLabel() {  BorderStyle = BorderStyle.None,
                Location = new System.Drawing.Point(388, 250),  Name = "StatusMessageControl" };
            this.Controls.Add(StatusMessageControl);

            StatusMessageForeColor = m_Options.m_TextColor;
            StatusMessageBackColor = m_Options.m_BackgroundColor;


            // Seventeen count buttons cover the largest board: sixteen digits plus one clear
            // button. ButtonNumber is 1-based, so button i carries i + 1. All of them share one
            // click handler.
            countButtons = new Utilities.CountButton[17];
            EventHandler h = new EventHandler(CountButton_Click);
            for (int i = 0; i < 17; i++)
            {
                countButtons[i] = new Utilities.CountButton()
                {
                    Name = "CountButton" + i.ToString(),
                    ButtonNumber = i + 1,
                };
                countButtons[i].Click += h;
                this.Controls.Add(countButtons[i]);
            }
            // Labels and activates the count buttons for the current order.
            SetCountButtons();

            colorButtons = new Utilities.ColorButton[5];
            colorButtons[0] = colorButton1;
            colorButtons[1] = colorButton2;
            colorButtons[2] = colorButton3;
            colorButtons[3] = colorButton4;
            colorButtons[4] = colorButton5;
        
            selectionButtons = new Utilities.BorderButton[16];
            selectionButtons[0] = selectionButton1;
            selectionButtons[1] = selectionButton2;
            selectionButtons[2] = selectionButton3;
            selectionButtons[3] = selectionButton4;
            selectionButtons[4] = selectionButton5;
            selectionButtons[5] = selectionButton6;
            selectionButtons[6] = selectionButton7;
            selectionButtons[7] = selectionButton8;
            selectionButtons[8] = selectionButton9;
            selectionButtons[9] = selectionButton10;
            selectionButtons[10] = selectionButton11;
            selectionButtons[11] = selectionButton12;
            selectionButtons[12] = selectionButton13;
            selectionButtons[13] = selectionButton14;
            selectionButtons[14] = selectionButton15;
            selectionButtons[15] = selectionButton16; 
            // Sets the generic highlight labels and visibility; per-digit tooltips come later from
            // InitializeForNewGame.
            SetupHighlightButtons(Game.GameOrder);
            for (int i = 0; i < 16; i++)
                selectionButtons[i].Tag = i;

            toolStrip1.RenderMode = ToolStripRenderMode.System;
            toolStrip1.ShowItemToolTips = true;
        }
        private void CountButton_Click(Object sender, System.EventArgs e)
        { 
            // Set or clear the current cell as a typed digit or Delete does; the clear button is GameSize + 1.
            int nButton = ((Utilities.CountButton)sender).ButtonNumber;
            // Clicks are ignored while auto singles run or when no cell is current. For order 3,
            // GameSize is 9, so button number 10 is the clear button and numbers 1–9 map to digit
            // keys.
            if (!AutoSinglesRunning && CurrentCell.IsValid)
                HandleCellEditing(nButton == Game.GameSize + 1 ? Keys.Delete : ElementToKey(nButton));
            // Focus goes back to the zero-size dummy button so keystrokes are not captured by the
            // clicked count button.
            dummyButton.Select();
        }
        /// <summary>
        /// Activates GameSize + 1 buttons: one per digit plus a final clear button. The rest up to
        /// seventeen are deactivated. For order 3, buttons 0–8 show digits, button 9 clears, and
        /// buttons 10–16 are inactive.
        /// </summary>
        private void SetCountButtons()
        {
            int order = Game.GameOrder;
            int nCount = Game.GameSize + 1;
            string digits = Game.Digits(order);

            for (int i = 0; i < 17; i++)
            {
                if (i < nCount)
                {
                    countButtons[i].SetActive(true);
                    if (i < nCount - 1)
                    {
                        // Digit characters are taken from position i + 1 of Digits(order), the
                        // same offset the selection button tooltips use.
                        string onechar = digits.Substring(i + 1, 1);
                        countButtons[i].BaseString = onechar;
                        toolTip1.SetToolTip(countButtons[i], "Click to set the current cell to " + onechar);
                    }
                    else
                    {
                        countButtons[i].BaseString = "☐";
                        toolTip1.SetToolTip(countButtons[i], "Click to clear the current cell");
                    }
                }
                else
                {
                    countButtons[i].SetActive(false);
                }
            }
        }
	    private void ModifyDesignerControls()
        {
            // A zero-size button cannot be seen but can hold focus, so it serves as a neutral
            // focus target.
            dummyButton.Size = new Size(0, 0);
            dummyButton.Select();
            leftButton.Visible = false;
            rightButton.Visible = false;

            undoToolStripSplitButton.BackColor = SystemColors.Control;
            redoToolStripSplitButton.BackColor = SystemColors.Control;

            easyButton.BackColor = SystemColors.Control;
            mediumButton.BackColor = SystemColors.Control;
            hardButton.BackColor = SystemColors.Control;
            coloringButton.BackColor = SystemColors.Control;
            explainButton.BackColor = SystemColors.Control;
	    }

	    private void MainForm_Load(object sender, EventArgs e)
		{
            // Set focus here so the form doesn't open with the undo/redo
            // preview list boxes in focus. This also may preven this from happening if the user
            // presses a key that was not sucessfully consumed by the CommandDropDown
            dummyButton.Select();

            CurrentCell = Cell.Null;
            // On a first run, the window is shrunk to fit the primary screen's working area and
            // then centered. Example: a 1920×1040 area and a 1200×900 window give x = 360 and y =
            // 70, relative to the area's origin.
            if (m_bFirstTimeRunning)
            {
                Rectangle r = Screen.PrimaryScreen.WorkingArea;
                int w = Math.Min(this.Size.Width, r.Width);
                int h = Math.Min(this.Size.Height, r.Height);
                this.Size = new Size(w, h);
                int x = r.X + (r.Width - w) / 2;
                int y = r.Y + (r.Height - h) / 2;
                this.Location = new Point(x, y);
            }

            if (m_bFirstTimeRunning)
            {
                // Ask whether user wants to be able to remove notes that conflict with a cell
                // after a digit is entered
                Welcome welcomeForm = new Welcome();
                welcomeForm.ShowDialog();
                m_Options.m_bUserAddsNotes = welcomeForm.UserAddsNotes();
                welcomeForm.Dispose();
                this.Invalidate();

                //write these options after the dialog is ready to go
                Preferences.WriteOptions(m_sVersion, m_Options);
            }

            if (m_bFirstTimeRunning)
            {
                // Basic instructions are shown after the welcome dialog, on a first run only.
                DisplayBasicInstructionsToolStripMenuItem_Click(null, null);
            }
        }

        private void DropDownInitialize()
        {
            // Each split button gets an empty drop-down; the opening handlers fill the content
            // when the user opens it.
            undoToolStripSplitButton.DropDown = new ToolStripDropDown();
            redoToolStripSplitButton.DropDown = new ToolStripDropDown();
        }
        private void UpdateActionButtons()
        {
            // Undo and redo are enabled exactly when their action lists are non-empty.
            undoToolStripSplitButton.Enabled = m_Game.UndoActionListSize > 0;
            redoToolStripSplitButton.Enabled = m_Game.RedoActionListSize > 0;
        }
        private void toolStripItem_MouseHover(object sender, EventArgs e)
        {
        }
        private void toolStripItem_MouseLeave(object sender, EventArgs e)
        {
        }
        private void undoToolStripSplitButton_ButtonClick(object sender, EventArgs e)
        {
            UndoActions(1);
        }
        /// <summary>
        /// Starts an undo preview. It resets the preview count, builds one string per undoable
        /// action and marks the preview as undo before the drop-down can call back. The drop-down
        /// is kept only when DefineDropDown reports success.
        /// </summary>
        private void undoToolStripSplitButton_DropDownOpening(object sender, EventArgs e)
        {
            Program.Enter("MainForm.undoToolStripSplitButton_DropDownOpening");
            undoRedoPreviewCount = 0;
            string[] actionStrings = GetActionStringArray(false);
            m_bUndoRedoIsRedo = false;
            UndoRedoDropDown dropDown = new UndoRedoDropDown();
            if (dropDown.DefineDropDown(this, undoToolStripSplitButton, toolTip1,
                new UndoRedoDropDown.UndoRedoDelegate(UndoRedoPreview),
                new UndoRedoDropDown.UndoRedoDelegate(UndoActions),
                new UndoRedoDropDown.CloseDelegate(UndoRedoDropDownClosing),
                actionStrings, false))
            {
                undoRedoDropDown = dropDown;
            }
            Program.Exit("MainForm.undoToolStripSplitButton_DropDownOpening");
        }
        /// <summary>
        /// Undoes nActions steps one at a time; nothing happens while auto singles run. Each step
        /// repaints the previous current cell and its peers, the changed cell and its peers, the
        /// new current cell and the other cell the undo reports. Hints and the non-illegal cell
        /// lists are cleared at every step.
        /// </summary>
        private void UndoActions(int nActions)
        {
            if (!AutoSinglesRunning)
            {
                Cursor savedCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                Cell changedCell = Cell.Null;
                Cell otherCell = Cell.Null;
                Cell previousCell = Cell.Null;
                bool bSavedUserAddsNotes = UserAddsNotes;
                for (int i = 0; i < nActions; i++)
                {
                    previousCell = m_CurrentCell;
                    // An action whose undo type is 0 adds one to the move count, so undoing that
                    // kind of action counts as a move.
                    if (m_Game.UndoActionType() == 0)
                    {
                        IncrementMoves(1);
                    }
                    m_CurrentCell = m_Game.UndoOneAction(out changedCell, out otherCell);
                    UpdateBoard();
                    ClearStatusMessage();
                    ClearHints();
                    m_Game.Changed = true;
                    InvalidateAndClearNonIllegalCellLists();
                    InvalidateCellAndPeers(previousCell);
                    InvalidateCellAndPeers(changedCell);
                    InvalidateCell(m_CurrentCell);
                    InvalidateCell(otherCell);
                }
                // If undoing changed the UserAddsNotes mode, the whole board is repainted, not
                // just the touched cells.
                if (bSavedUserAddsNotes != UserAddsNotes)
                {
                    InvalidateBoard();
                }
                UpdateActionButtons();
                SetSingleButtonHighlight();
                // The temp save file is rewritten once after all steps, not after each one.
                WriteGameToFile(m_sTempSaveFileName, false);
                this.Cursor = savedCursor;
            }
        }
        /// <summary>
        /// Grows or shrinks the hatched preview to nActions cells. Growing from 2 to 5 adds the
        /// cells of actions 2, 3 and 4. Shrinking from 5 to 3 removes list entries 4 and then 3,
        /// from the end. This keeps the hatched list's order matching the action indices. It
        /// assumes the list was empty when the preview count was reset at drop-down opening.
        /// </summary>
        private void UndoRedoPreview(int nActions)
        {
            if (nActions > undoRedoPreviewCount)
            {
                for (int i = undoRedoPreviewCount; i < nActions; i++)
                {
                    Action action;
                    if (m_bUndoRedoIsRedo)
                        action = m_Game.ActionList.GetRedoAction(i);
                    else
                        action = m_Game.ActionList.GetUndoAction(i);
                    Cell cell = action.m_Cell;
                    m_HatchedCellList.Add(cell);
                    InvalidateCell(cell);
                }
            }
            else
            {
                for (int i = undoRedoPreviewCount - 1; i >= nActions; i--)
                {
                    ASSERT(i < m_HatchedCellList.Count);
                    Cell cell = m_HatchedCellList[i];
                    m_HatchedCellList.RemoveAt(i);
                    InvalidateCell(cell);
                }
            }
            undoRedoPreviewCount = nActions;
            ASSERT(undoRedoPreviewCount == m_HatchedCellList.Count);
        }
        /// <summary>
        /// Closing ends the preview: the drop-down reference is dropped, and every hatched cell is
        /// repainted and the list cleared.
        /// </summary>
        private void UndoRedoDropDownClosing()
        {
            undoRedoDropDown = null;
            InvalidateAndClearCellList(m_HatchedCellList);
        }
        private void redoToolStripSplitButton_ButtonClick(object sender, EventArgs e)
        {
            RedoActions(1);
        }
        /// <summary>
        /// Starts a redo preview. Unlike the undo version, the drop-down is stored first and set
        /// back to null if DefineDropDown fails.
        /// </summary>
        private void redoToolStripSplitButton_DropDownOpening(object sender, EventArgs e)
        {
            undoRedoPreviewCount = 0;
            string[] actionStrings = GetActionStringArray(true);
            m_bUndoRedoIsRedo = true;
            undoRedoDropDown = new UndoRedoDropDown();
            if (!undoRedoDropDown.DefineDropDown(this, redoToolStripSplitButton, toolTip1,
                new UndoRedoDropDown.UndoRedoDelegate(UndoRedoPreview),
                new UndoRedoDropDown.UndoRedoDelegate(RedoActions),
                new UndoRedoDropDown.CloseDelegate(UndoRedoDropDownClosing),
                actionStrings, true))
            {
                undoRedoDropDown = null;
            }
        }
        /// <summary>
        /// Redoes nActions steps, mirroring UndoActions. Each step repaints the previous current
        /// cell and the new current cell with its peers, the cell returned by RedoOneAction.
        /// </summary>
        private void RedoActions(int nActions)
        {
            if (!AutoSinglesRunning)
            {
                Cursor savedCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                bool bSavedUserAddsNotes = UserAddsNotes;
                for (int i = 0; i < nActions; i++)
                {
                    // Redoing an action of type 0 also counts as one move.
                    if (m_Game.RedoActionType() == 0)
                    {
                        IncrementMoves(1);
                    }
                    Cell previousCell = m_CurrentCell;
                    m_CurrentCell = m_Game.RedoOneAction();
                    UpdateBoard();
                    m_Game.Changed = true;
                    InvalidateAndClearNonIllegalCellLists();
                    ClearHints();
                    InvalidateCell(previousCell);
                    InvalidateCellAndPeers(m_CurrentCell);
                }
                if (bSavedUserAddsNotes != UserAddsNotes)
                {
                    InvalidateBoard();
                }
                UpdateActionButtons();
                SetSingleButtonHighlight();
                WriteGameToFile(m_sTempSaveFileName, false);
                this.Cursor = savedCursor;
            }
        }
        /// <summary>
        /// Builds the drop-down text, one string per action in the same index order that
        /// GetUndoAction or GetRedoAction uses. Row i of the drop-down therefore matches the action
        /// UndoRedoPreview hatches for index i. An empty list gives an empty array.
        /// </summary>
        private string[] GetActionStringArray(bool bRedoList)
        {
            string[] actionStrings = null;
            int nCount;
            if (bRedoList)
            {
                nCount = m_Game.RedoActionListSize;
                actionStrings = new string[nCount];
                for (int i = 0; i < nCount; i++)
                {
                    Action action = m_Game.GetRedoAction(i);
                    actionStrings[i] = action.ToString();
                }
            }
            else
            {
                nCount = m_Game.UndoActionListSize;
                actionStrings = new string[nCount];
                for (int i = 0; i < nCount; i++)
                {
                    Action action = m_Game.GetUndoAction(i);
                    actionStrings[i] = action.ToString();
                }
            }
            return actionStrings;
        }
        /// <summary>
        /// Marks the game as changed only when it already has a saved status other than None or
        /// Complete. A new game (None) and a finished game (Complete) keep their status when
        /// edited.
        /// </summary>
        public void SetGameSavedStatus()
        {
            if (GameSavedStatus != GameSavedStatusType.None && GameSavedStatus != GameSavedStatusType.Complete)
            {
                GameSavedStatus = GameSavedStatusType.Changed;
            }
        }
    }
}
