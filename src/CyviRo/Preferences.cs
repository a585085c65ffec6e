/*
 * Reads and writes the program's settings in the current user's registry; each Read method is
 * handed the value to fall back on and leaves it in place, field by field, when a key or value is
 * absent. Options are grouped per version, while window placement, monitor, file names and save
 * folder sit directly under the program's key. Write methods create keys as needed, and integers,
 * booleans and colours all end up as 32-bit DWORD values.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

namespace CyviRo
{
    // The settings store: values live in the registry under HKEY_CURRENT_USER\Software\CyviRo,
    // the options of a version in its subkey Options\<version>. A value that was never stored
    // reads as the caller's default.
    public static class Preferences
    {
        private const string m_sKeyName = @"Software\CyviRo";
        private const string m_sOptionsKeyName = m_sKeyName + @"\Options";
        private const string m_sUserAddsNotes = "UserAddsNotes";

        // Size of the main window when none was stored: the board layout fits it well.
        private static readonly Size m_DefaultAppSize = new Size(1000, 700);

        // true once the notes choice (who adds the notes) has been stored for any version
        public static bool IsNotesManagementDefined()
        {
            // A missing Options key means nothing was ever written, so the answer is false without
            // scanning.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_sOptionsKeyName))
            {
                if (key == null)
                    return false;
                // Checks each version's subkey and stops at the first that holds the notes value,
                // so a choice stored under any version counts.
                foreach (string version in key.GetSubKeyNames())
                {
                    using (RegistryKey versionKey = key.OpenSubKey(version))
                    {
                        if (versionKey != null && versionKey.GetValue(m_sUserAddsNotes) != null)
                            return true;
                    }
                }
            }
            return false;
        }

        public static void ReadOptions(string version, ref MainForm.Options opts)
        {
            // If this version's key is absent, opts is left exactly as passed in, keeping the
            // caller's defaults.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_sOptionsKeyName + "\\" + version))
            {
                if (key == null)
                    return;
                // Each field passes its current value as the default, so a key holding only some
                // values updates just those and keeps the rest.
                opts.m_bUserAddsNotes = ReadBool(key, m_sUserAddsNotes, opts.m_bUserAddsNotes);
                opts.m_bEasiestHintFirst = ReadBool(key, "EasiestHintFirst", opts.m_bEasiestHintFirst);
                opts.m_bAutoSinglesEnabled = ReadBool(key, "AutoSinglesEnabled", opts.m_bAutoSinglesEnabled);
                opts.m_bUseScriptFontForUserEntry = ReadBool(key, "UseScriptFontForUserEntry", opts.m_bUseScriptFontForUserEntry);
                opts.m_bWarnOfIllegalMoves = ReadBool(key, "WarnOfIllegalMoves", opts.m_bWarnOfIllegalMoves);
                opts.m_nCopyFormat = ReadInt(key, "CopyFormat", opts.m_nCopyFormat);

                opts.m_BoardColor = ReadColor(key, "BoardColor", opts.m_BoardColor);
                opts.m_Hint1Color = ReadColor(key, "Hint1Color", opts.m_Hint1Color);
                opts.m_Hint2Color = ReadColor(key, "Hint2Color", opts.m_Hint2Color);
                opts.m_Hint3Color = ReadColor(key, "Hint3Color", opts.m_Hint3Color);
                opts.m_BackgroundColor = ReadColor(key, "BackgroundColor", opts.m_BackgroundColor);
                opts.m_ConflictingColor = ReadColor(key, "ConflictingColor", opts.m_ConflictingColor);
                opts.m_IllegalColor = ReadColor(key, "IllegalColor", opts.m_IllegalColor);
                opts.m_PlainSingleColor = ReadColor(key, "PlainSingleColor", opts.m_PlainSingleColor);
                opts.m_TextColor = ReadColor(key, "TextColor", opts.m_TextColor);
                opts.m_GameNumberColor = ReadColor(key, "GameNumberColor", opts.m_GameNumberColor);
                opts.m_NotesNumberDarkColor = ReadColor(key, "NotesNumberDarkColor", opts.m_NotesNumberDarkColor);
                opts.m_NotesNumberLightColor = ReadColor(key, "NotesNumberLightColor", opts.m_NotesNumberLightColor);
                opts.m_LineColor = ReadColor(key, "LineColor", opts.m_LineColor);
            }
        }

        public static void WriteOptions(string version, MainForm.Options opts)
        {
            // CreateSubKey opens the key if it exists and otherwise creates it along with the
            // Options parent; every field is written, replacing earlier values.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_sOptionsKeyName + "\\" + version))
            {
                WriteBool(key, m_sUserAddsNotes, opts.m_bUserAddsNotes);
                WriteBool(key, "EasiestHintFirst", opts.m_bEasiestHintFirst);
                WriteBool(key, "AutoSinglesEnabled", opts.m_bAutoSinglesEnabled);
                WriteBool(key, "UseScriptFontForUserEntry", opts.m_bUseScriptFontForUserEntry);
                WriteBool(key, "WarnOfIllegalMoves", opts.m_bWarnOfIllegalMoves);
                // SetValue with an int stores a DWORD, which ReadInt expects when reading it back.
                key.SetValue("CopyFormat", opts.m_nCopyFormat);

                WriteColor(key, "BoardColor", opts.m_BoardColor);
                WriteColor(key, "Hint1Color", opts.m_Hint1Color);
                WriteColor(key, "Hint2Color", opts.m_Hint2Color);
                WriteColor(key, "Hint3Color", opts.m_Hint3Color);
                WriteColor(key, "BackgroundColor", opts.m_BackgroundColor);
                WriteColor(key, "ConflictingColor", opts.m_ConflictingColor);
                WriteColor(key, "IllegalColor", opts.m_IllegalColor);
                WriteColor(key, "PlainSingleColor", opts.m_PlainSingleColor);
                WriteColor(key, "TextColor", opts.m_TextColor);
                WriteColor(key, "GameNumberColor", opts.m_GameNumberColor);
                WriteColor(key, "NotesNumberDarkColor", opts.m_NotesNumberDarkColor);
                WriteColor(key, "NotesNumberLightColor", opts.m_NotesNumberLightColor);
                WriteColor(key, "LineColor", opts.m_LineColor);
            }
        }

        public static void ReadAppMaximized(ref bool bMaximized)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_sKeyName))
            {
                if (key != null)
                    bMaximized = ReadBool(key, "AppMaximized", bMaximized);
            }
        }

        public static void WriteAppMaximized(bool bMaximized)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_sKeyName))
            {
                WriteBool(key, "AppMaximized", bMaximized);
            }
        }

        // Position relative to the monitor, and size, of the main window. With nothing stored the
        // rectangle gets the default size (the first run centres the window).
        public static void ReadAppRectangle(ref Rectangle r)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_sKeyName))
            {
                // The stored width alone decides whether a rectangle was saved. Without it only
                // the size is replaced, so the caller's location is kept; with it, the other three
                // values are read with the current rectangle's fields as defaults.
                if (key == null || key.GetValue("AppWidth") == null)
                {
                    r.Size = m_DefaultAppSize;
                    return;
                }
                r = new Rectangle(ReadInt(key, "AppLeft", r.Left), ReadInt(key, "AppTop", r.Top),
                    ReadInt(key, "AppWidth", r.Width), ReadInt(key, "AppHeight", r.Height));
            }
        }

        public static void WriteAppRectangle(Rectangle r)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_sKeyName))
            {
                // All four are written together so ReadAppRectangle, which tests only AppWidth,
                // finds the others as well.
                key.SetValue("AppLeft", r.Left);
                key.SetValue("AppTop", r.Top);
                key.SetValue("AppWidth", r.Width);
                key.SetValue("AppHeight", r.Height);
            }
        }

        public static void ReadMonitorNumber(ref int nMonitor)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_sKeyName))
            {
                // nMonitor keeps its incoming value when the key or value is absent.
                if (key != null)
                    nMonitor = ReadInt(key, "MonitorNumber", nMonitor);
            }
        }

        public static void WriteMonitorNumber(int nMonitor)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_sKeyName))
            {
                key.SetValue("MonitorNumber", nMonitor);
            }
        }

        public static string ReadTempSaveFileName()
        {
            return ReadString("TempSaveFileName", String.Empty);
        }

        public static void WriteTempSaveFileName(string sFileName)
        {
            WriteString("TempSaveFileName", sFileName);
        }

        public static void DeleteTempSaveFileName()
        {
            // CreateSubKey makes the program key if missing, and false lets DeleteValue pass
            // silently when the value is not there.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_sKeyName))
            {
                key.DeleteValue("TempSaveFileName", false);
            }
        }

        public static string ReadAutoSaveFileName()
        {
            return ReadString("AutoSaveFileName", String.Empty);
        }

        public static void WriteAutoSaveFileName(string sFileName)
        {
            WriteString("AutoSaveFileName", sFileName);
        }

        // The folder of the last game saved by the user, at first the documents folder
        public static string ReadSaveFolder()
        {
            // The documents folder path is looked up on every call, even when a folder is stored.
            return ReadString("SaveFolder", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        }

        public static void WriteSaveFolder(string sFolder)
        {
            WriteString("SaveFolder", sFolder);
        }

        private static string ReadString(string name, string sDefault)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(m_sKeyName))
            {
                if (key == null)
                    return sDefault;
                // GetValue returns the default when the value is absent; the cast expects a string
                // value.
                return (string)key.GetValue(name, sDefault);
            }
        }

        private static void WriteString(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(m_sKeyName))
            {
                key.SetValue(name, value);
            }
        }

        private static int ReadInt(RegistryKey key, string name, int nDefault)
        {
            // GetValue hands back a boxed int for a DWORD value, which the cast unboxes; the
            // default is boxed the same way when the value is absent.
            return (int)key.GetValue(name, nDefault);
        }

        private static bool ReadBool(RegistryKey key, string name, bool bDefault)
        {
            // WriteBool stores 1 or 0; any nonzero value reads as true.
            return ReadInt(key, name, bDefault ? 1 : 0) != 0;
        }

        private static void WriteBool(RegistryKey key, string name, bool value)
        {
            key.SetValue(name, value ? 1 : 0);
        }

        private static Color ReadColor(RegistryKey key, string name, Color defaultColor)
        {
            // The colour travels as its 32-bit ARGB integer, alpha included; opaque white, for
            // example, is stored as -1. Reading restores the same ARGB but not a known colour's
            // name, so a stored Color.White compares unequal to Color.White although it draws the
            // same.
            return Color.FromArgb(ReadInt(key, name, defaultColor.ToArgb()));
        }

        private static void WriteColor(RegistryKey key, string name, Color color)
        {
            key.SetValue(name, color.ToArgb());
        }
    }
}
