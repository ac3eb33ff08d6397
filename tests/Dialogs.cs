using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DASY.UI;

namespace DASY.Tests
{
    /// <summary>
    /// Answers the program's dialogs as a user does, through their own fields and handlers.
    /// </summary>
    internal static class Dialogs
    {
        internal const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        internal static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Private).GetValue(owner);
        }

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        internal static void Ok(Form form)
        {
            Call(form, "okButton_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the action on the next shown form of type T (with the title, if given) once the
        /// modal loop showing it is idle. The handler is returned so a test can remove it if
        /// the form never shows.
        /// </summary>
        internal static EventHandler OnDialog<T>(Action<T> action, string title = null) where T : Form
        {
            EventHandler idle = null;
            idle = (sender, args) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (form == null)
                    return;
                Application.Idle -= idle;
                action(form);
            };
            Application.Idle += idle;
            return idle;
        }

        /// <summary>Types a path into the (Mono) file dialog the form belongs to and confirms it.</summary>
        internal static bool AnswerFileDialog(Form form, Func<FileDialog, string> path)
        {
            var dialog = form.GetType().GetField("owner", Private)?.GetValue(form) as FileDialog;
            if (dialog == null)
                return false;
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = path(dialog);
            ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
            return true;
        }

        /// <summary>An answer for Drive that takes every window of type T.</summary>
        internal static Func<Form, bool> On<T>(Action<T> step) where T : Form
        {
            return form =>
            {
                var typed = form as T;
                if (typed != null)
                    step(typed);
                return typed != null;
            };
        }

        /// <summary>
        /// Runs job with "yes" to every question while a timer, ticking inside the modal loops the
        /// job opens, hands each new window to the first answer that takes it. A window no answer
        /// takes (a message box, say) or a failing answer fails the test and every window is
        /// closed, so nothing blocks.
        /// </summary>
        internal static void Drive(Action job, params Func<Form, bool>[] answers)
        {
            var seen = new HashSet<Form>();
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (failure != null)
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                        open.Close();
                    return;
                }
                // Answered through BeginInvoke, so this tick is over before an answer opens a
                // modal window of its own (Mono does not tick a timer again inside its handler).
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
                    form.BeginInvoke((MethodInvoker)(() =>
                    {
                        try
                        {
                            bool progress = form.GetType().IsGenericType && form.GetType().GetGenericTypeDefinition() == typeof(ProcessForm<>);
                            if (!(progress || answers.Any(answer => answer(form))))
                                throw new Exception("Unexpected window: " + form.Text);
                        }
                        catch (Exception ex)
                        {
                            failure = failure ?? ex;
                        }
                    }));
            };
            Global.QuestionHandler = (title, text) => true;
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                timer.Dispose();
                Global.QuestionHandler = null;
            }
            if (failure != null)
                throw failure;
        }
    }
}
