/*
 * Holds the form's static settings. These include a status enum, a minimum/maximum/default palette
 * for each board colour, and the Options class with the user's switches and colours. A shared
 * instance, m_Options, starts at the defaults. Options.SetToDefaults resets the switches and then
 * calls SetToColorDefaults, which copies the default colours and then derives the light notes
 * colour from the dark notes colour and the board colour. The layout fractions at the end are read
 * by ComputeBoardSizes in the layout code.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;

using Utilities;

namespace CyviRo
{
    public partial class MainForm : Form
    {
        //
        // Fields
        //
        private enum GameSavedStatusType
        {
            None,
            New,
            Changed,
            Complete,
            Saved,
            NotNeeded,
            NotSaved
        }
        // Recognition
        public static bool m_DebugRecognition = false;

        // Solution file for 17-Clue sudoku
        public static string sudoku17FileName = "sudoku17.txt";

        // Colors

        public static Color m_BoardColorMinimum = Color.FromArgb(255, 255, 229);
        /// <summary>
        /// Each adjustable colour has a Minimum, a Maximum and a Default. SetToColorDefaults below
        /// copies only the Default of each.
        /// </summary>
        public static Color m_BoardColorMaximum = Color.FromArgb(192, 192, 173);
        public static Color m_BoardColorDefault = Color.FromArgb(221, 221, 199);
        public static Color m_Hint1ColorMinimum = Color.FromArgb(224, 255, 248);
        public static Color m_Hint1ColorMaximum = Color.FromArgb(74, 84, 248);
        public static Color m_Hint1ColorDefault = Color.FromArgb(182, 207, 248);
        public static Color m_Hint2ColorMinimum = Color.FromArgb(255, 255, 180);
        public static Color m_Hint2ColorMaximum = Color.FromArgb(255, 255, 0);
        public static Color m_Hint2ColorDefault = Color.FromArgb(255, 255, 144);

        public static Color m_Hint3ColorMinimum = Color.FromArgb(255, 224, 192);
        public static Color m_Hint3ColorMaximum = Color.FromArgb(255, 128, 0);
        public static Color m_Hint3ColorDefault = Color.FromArgb(255, 192, 128);
        public static Color m_ConflictingColorMinimum = Color.FromArgb(255, 192, 255);
        public static Color m_ConflictingColorMaximum = Color.FromArgb(255, 64, 255);
        public static Color m_ConflictingColorDefault = Color.FromArgb(255, 160, 255);
        public static Color m_IllegalColorMinimum = Color.FromArgb(255, 192, 192);
        public static Color m_IllegalColorMaximum = Color.FromArgb(255, 64, 64);
        public static Color m_IllegalColorDefault = Color.FromArgb(255, 128, 128);
        public static Color m_PlainSingleColorMinimum = Color.FromArgb(224, 255, 192);
        public static Color m_PlainSingleColorMaximum = Color.FromArgb(0, 255, 0);
        public static Color m_PlainSingleColorDefault = Color.FromArgb(172, 255, 172);

        public static Color m_BackgroundColorMinimum = Color.FromArgb(224, 255, 248);
        public static Color m_BackgroundColorMaximum = Color.FromArgb(151, 171, 248);
        public static Color m_BackgroundColorDefault = Color.FromArgb(184, 209, 248);

        /// <summary>
        /// These colours have defaults only, with no minimum or maximum.
        /// </summary>
        public static Color m_TextColorDefault = Color.FromArgb(0, 0, 255);
        public static Color m_GameNumberColorDefault = Color.FromArgb(0, 0, 0);
        public static Color m_NotesNumberDarkColorDefault = Color.FromArgb(96, 96, 96);
        /// <summary>
        /// SetToColorDefaults does not copy this value. It computes the light notes colour with
        /// SetNotesNumberLightColor instead.
        /// </summary>
        public static Color m_NotesNumberLightColorDefault = Color.FromArgb(160, 160, 160);
        public static Color m_LineColorDefault = Color.FromArgb(0, 0, 0);
        private static Color m_SingleButtonBackgroundColor = Color.Gray;
        /// <summary>
        /// Read from BorderButton once, during static initialization.
        /// </summary>
        public static Color m_SelectionColor = Utilities.BorderButton.SelectedColor;

        private static Bitmap m_binaryBitmap = null;
        /// <summary>
        /// Holds the user's option switches and colours. A new instance starts fully at the
        /// defaults, and Clone copies every field.
        /// </summary>
        public class Options
        {
            //
            // Parameters
            public bool m_bUserAddsNotes;
            /// <summary>
            /// Every flag here starts true except m_bUseScriptFontForUserEntry, which SetToDefaults
            /// sets to false.
            /// </summary>
            public bool m_bEasiestHintFirst;
            public bool m_bAutoSinglesEnabled;
            public bool m_bUseScriptFontForUserEntry;
            public bool m_bWarnOfIllegalMoves;
            /// <summary>
            /// SetToDefaults sets this to 0.
            /// </summary>
            public int m_nCopyFormat;

            //
            // Colors
            public Color m_BoardColor;
            /// <summary>
            /// Set by SetToColorDefaults from the static *Default colours above.
            /// </summary>
            public Color m_Hint1Color;
            public Color m_Hint2Color;
            public Color m_Hint3Color;
            public Color m_BackgroundColor;
            public Color m_ConflictingColor;
            public Color m_IllegalColor;
            public Color m_PlainSingleColor;
            public Color m_TextColor;
            public Color m_GameNumberColor;
            public Color m_NotesNumberDarkColor;
            public Color m_NotesNumberLightColor;
            public Color m_LineColor;

            // Constructor
            public Options()
            {
                // Sets every field at construction, so a fresh Options never holds zeroed colours.
                SetToDefaults();
            }
            public Options Clone()
            {
                // Every field is a bool, an int or a Color struct, so this shallow copy shares no
                // state with the original.
                return MemberwiseClone() as MainForm.Options;
            }
            public void SetToDefaults()
            {
                m_bUserAddsNotes = true;
                m_bEasiestHintFirst = true;
                m_bAutoSinglesEnabled = true;
                m_bUseScriptFontForUserEntry = false;
                m_bWarnOfIllegalMoves = true;
                m_nCopyFormat = 0;
                // Resets the colours as well, so after this call the whole object equals a new
                // instance.
                SetToColorDefaults();
            }
            public void SetToColorDefaults()
            {
                m_BoardColor = m_BoardColorDefault;
                m_Hint1Color = m_Hint1ColorDefault;
                m_Hint2Color = m_Hint2ColorDefault;
                m_Hint3Color = m_Hint3ColorDefault;
                m_ConflictingColor = m_ConflictingColorDefault;
                m_IllegalColor = m_IllegalColorDefault;
                m_PlainSingleColor = m_PlainSingleColorDefault;
                m_BackgroundColor = m_BackgroundColorDefault;
                m_TextColor = m_TextColorDefault;
                m_GameNumberColor = m_GameNumberColorDefault;
                m_NotesNumberDarkColor = m_NotesNumberDarkColorDefault;
                m_LineColor = m_LineColorDefault;
                // Must come last, because it reads m_BoardColor and m_NotesNumberDarkColor, which
                // are assigned just above.
                SetNotesNumberLightColor();
            }
            public void SetNotesNumberLightColor()
            {
                // Blends 20% of the dark notes colour with 80% of the board colour, truncating
                // each channel. The defaults (96,96,96) and (221,221,199) give (196,196,178).
                double f = 0.2;
                m_NotesNumberLightColor = Color.FromArgb(
                    (int)(f * m_NotesNumberDarkColor.R + (1.0 - f) * m_BoardColor.R),
                    (int)(f * m_NotesNumberDarkColor.G + (1.0 - f) * m_BoardColor.G),
                    (int)(f * m_NotesNumberDarkColor.B + (1.0 - f) * m_BoardColor.B));
            }
        };
        /// <summary>
        /// A single shared options instance for the application, initialised with the defaults.
        /// </summary>
        public static Options m_Options = new Options();

        private static object binaryLock = new object();
        private static object erodedLock = new object();

        private static Random random = new Random();

        /// <summary>
        /// The file extension used with m_sFileExtension.
        /// </summary>
        private static readonly string m_sFileExtension = ".hsg";

        private static Color ThreeDColor1 = Color.FromArgb(113, 111, 100);
        private static Color ThreeDColor2 = Color.FromArgb(172, 168, 153);
        private static Color ThreeDColor3 = Color.FromArgb(241, 239, 226);
        private static Color ThreeDColor4 = Color.FromArgb(255, 255, 255);
        /// <summary>
        /// Unlike the colours above, this one gives alpha 255 explicitly.
        /// </summary>
        private static Color CongratulationsColor = Color.FromArgb(255, 255, 193, 37);

        /// <summary>
        /// ComputeBoardSizes multiplies the client width by this to get the width available for the
        /// board. For example, a width of 1000 gives 603.
        /// </summary>
        private static double BoardSizeFraction = 0.603448275862069;
        private static double Text1ALeftFraction = 0.086;
        private static double Text2ARightFraction = 0.38;
        private static double Text3ALeftFraction = 0.455;
        private static double Text4ARightFraction = 0.858;
        /// <summary>
        /// ComputeBoardSizes multiplies the board width by this and splits the rest of the client
        /// width in half to place the board horizontally.
        /// </summary>
        private static double UsedFraction = 1.607843137254902;

        /// <summary>
        /// A fixed one-second span.
        /// </summary>
        private static readonly TimeSpan m_oneSecond = new TimeSpan(0, 0, 1);
    }
}
