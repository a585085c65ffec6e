using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CyviRo;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyviRo.Tests
{
    // Runs test code on one STA thread, the way Program.Main runs the program, and makes the main
    // window with fresh settings. The test command points HOME at an empty folder.
    public static class Ui
    {
        private static readonly BlockingCollection<System.Action> s_work = new BlockingCollection<System.Action>();
        private static MainForm s_form;

        static Ui()
        {
            Thread thread = new Thread(() => { foreach (System.Action a in s_work.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // The program reads sudoku17.txt beside the running executable, here the test runner:
            // name the copy beside the tests relative to it.
            Uri runner = new Uri(Path.GetDirectoryName(Application.ExecutablePath) + "/");
            Uri puzzles = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sudoku17.txt"));
            MainForm.sudoku17FileName = Uri.UnescapeDataString(runner.MakeRelativeUri(puzzles).ToString());
        }

        public static void Run(System.Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                s_work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        // A new main window as Program.Main makes it, shown; settings start empty but for the
        // notes choice, so the first-run welcome does not block.
        public static MainForm NewForm(string file = "", bool userAddsNotes = false)
        {
            Close();
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\CyviRo", false);
            MainForm.Options options = new MainForm.Options() { m_bUserAddsNotes = userAddsNotes };
            Preferences.WriteOptions("1.0", options);
            MainForm.m_Options = new MainForm.Options();
            s_form = new MainForm(file);
            s_form.Show();
            Application.DoEvents();
            return s_form;
        }

        public static void Close()
        {
            if (s_form != null && !s_form.IsDisposed)
            {
                Set(s_form, "m_eGameSavedStatus", Get<object>(s_form, "m_eGameSavedStatus").GetType().GetField("None").GetValue(null));
                s_form.Dispose();
            }
            s_form = null;
        }

        public static Game Game(MainForm form) => Get<Game>(form, "m_Game");

        public static string Res(string name) => new ResourceManager("CyviRo.CyviRo", typeof(MainForm).Assembly).GetString(name);

        // Puts text on the clipboard and pastes it as Edit > Paste does, declining to save the last game.
        public static void Paste(MainForm form, string text)
        {
            Clipboard.SetText(text);
            Answering(DialogResult.No, () => Call(form, "PasteToolStripMenuItem_Click", null, EventArgs.Empty));
        }

        // A board text as rows of size cells, each ended by CR LF.
        public static string Rows(string board, int size) => Regex.Replace(board, ".{" + size + "}", "$0\r\n");

        // The full pattern grid of an order, row by row: row r is the first row shifted by
        // order*(r%order) + r/order; with blankDiagonal its diagonal is '.'.
        public static string Grid(int order, bool blankDiagonal = false)
        {
            int size = order * order;
            string digits = global::CyviRo.Game.Digits(order).Substring(1);
            return string.Concat(Enumerable.Range(0, size * size).Select(i => blankDiagonal && i / size == i % size ? '.' :
                digits[(order * (i / size % order) + i / size / order + i % size) % size]));
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo[] methods = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (MethodInfo m in methods)
            {
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    try { return m.Invoke(target, args); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
            }
            throw new MissingMethodException(name);
        }

        public static T Get<T>(object target, string name)
        {
            FieldInfo f = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
                return (T)f.GetValue(target);
            return (T)target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            FieldInfo f = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
                f.SetValue(target, value);
            else
                target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        // The message labels break their lines at spaces: their texts are compared word by word.
        public static string Words(string s) => Regex.Replace(s, @"\s+", " ");

        public static string Status(MainForm form) => Words((string)Call(form, "GetStatusMessage"));

        // Runs the action and answers each modal dialog it opens (message boxes among them), the
        // last one opened first, with the given result; returns the texts of the dialogs answered.
        public static List<string> Answering(DialogResult result, System.Action action)
        {
            List<string> texts = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog != null)
                    {
                        FieldInfo f = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        texts.Add(f != null ? (string)f.GetValue(dialog) : dialog.Text);
                        dialog.DialogResult = result;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }
    }
}
