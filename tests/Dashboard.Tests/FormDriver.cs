using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Dashboard.Tests
{
    /// <summary>
    /// Finds controls inside the real forms and answers the modal dialogs they open, so that no
    /// test waits on a user.
    /// </summary>
    internal static class FormDriver
    {
        public static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T t) yield return t;
                foreach (var inner in All<T>(c)) yield return inner;
            }
        }

        /// <summary>
        /// Runs <paramref name="open"/>, which shows a modal dialog; a timer hands each new visible
        /// form once to <paramref name="inspect"/> (which may answer it) and then closes it if it
        /// is still unanswered. Returns the forms seen, in order.
        /// </summary>
        public static List<Form> WhileModal(Action open, Action<Form> inspect = null)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var seen = new List<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var f in Application.OpenForms.Cast<Form>().Except(before).Except(seen).Where(f => f.Visible).ToList())
                    {
                        seen.Add(f);
                        inspect?.Invoke(f);
                        if (!f.IsDisposed && f.Visible && f.DialogResult == DialogResult.None) f.Close();
                    }
                };
                timer.Start();
                open();
            }
            return seen;
        }
    }
}
