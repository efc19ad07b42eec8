using System;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace UIDemoTests
{
    /// <summary>
    /// Runs a form on a UI thread of its own, as the shell runs its controls apart from the
    /// threads that drive them.
    /// </summary>
    public static class FormThread
    {
        /// <summary>
        /// Creates the form on a new UI thread and returns it once it shows.
        /// </summary>
        public static Form Start(Func<Form> create)
        {
            Form form = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(delegate()
            {
                form = create();
                form.Shown += delegate { shown.Set(); };
                Application.Run(form);
            });
            thread.IsBackground = true;
            thread.Start();
            Assert.IsTrue(shown.WaitOne(10000), "Form not shown");
            return form;
        }

        public static void Close(Form form)
        {
            form.Invoke(new MethodInvoker(form.Close));
        }
    }
}
