using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

// Tests share one database file and one display, so they run one at a time, and in the order of
// their class names: once the robot has used System.Web (an Alipay reply), Mono reads the app
// settings from a web configuration, and the login window's licence address is gone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Back.Tests.ByName", "Back.Tests")]

namespace Back.Tests
{
    public sealed class ByName : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Drives the program's forms from tests: runs them on a thread of their own, reaches their
    /// controls and handlers, and answers their message boxes.
    /// </summary>
    static class Ui
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;


        public static void Run(Action body)
        {
            Exception error = null;
            var thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)), "the form did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, Members).GetValue(form);
        }

        public static void Call(object form, string handler)
        {
            form.GetType().GetMethod(handler, Members).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Pumps the thread's messages until condition holds; false when it did not within the
        /// time.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// While the result is not disposed, every form that opens is handed once to answer,
        /// modal ones included.
        /// </summary>
        public static IDisposable Answering(Action<Form> answer)
        {
            var answered = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && answered.Add(f)).ToList())
                {
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Runs action while every message box it shows is answered; returns the boxes' texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(DialogResult answer, Action action)
        {
            var texts = new List<string>();
            using (Answering(box =>
            {
                if (box.GetType().Name != "MessageBoxForm") return;
                texts.Add(Get<string>(box, "msgbox_text"));
                box.DialogResult = answer;
            }))
            {
                action();
            }
            return texts;
        }
    }
}
