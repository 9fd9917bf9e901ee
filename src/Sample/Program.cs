/*
 * Starts the application only if no other instance holds the named mutex, and otherwise shows a
 * notice and exits. The running instance installs handlers that show unexpected exceptions in a
 * message box and then exit, runs the Sample form, and releases the mutex when the form closes.
 */
using System;

namespace Jp.Go.Renlemex.Glyfin.Sample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // 多重起動チェック
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, "GlyfinTMS");
            // A zero timeout tests the mutex without waiting; false means another process already
            // owns it.
            if (false == mutex.WaitOne(0, false))
            {
                //すでに起動していると思われる場合は、メッセージボックスを表示して終了
                System.Windows.Forms.MessageBox.Show("GlyfinTMS already exists.", "GlyfinTMS");
            }
            else
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                // Both handlers are attached before Run: ThreadException catches exceptions raised
                // on the UI thread, and the domain's UnhandledException catches those from other
                // threads.
                System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                System.Threading.Thread.GetDomain().UnhandledException +=
                    new UnhandledExceptionEventHandler(Application_UnhandledException);

                System.Windows.Forms.Application.Run(new Sample());

                //ミューテックス解放
                mutex.ReleaseMutex();
            }            

            
        }

        public static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ShowErrorMessage(e.Exception, "An unexpected error occured");
            System.Windows.Forms.Application.Exit();
        }   

        /// <summary>
        /// ExceptionObject need not be an Exception; in that case nothing is shown and Exit is not
        /// called.
        /// </summary>
        public static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                ShowErrorMessage(ex, "An unexpected error occured");
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Shows the given caption text, a separator line, an "[Error]" heading and the exception's
        /// message in one untitled message box.
        /// </summary>
        public static void ShowErrorMessage(Exception ex, string extraMessage)
        {
            System.Windows.Forms.MessageBox.Show(
                extraMessage +
                " \n" +
                "――――――――\n"+
                "\n" +
                "[Error] \n" +
                ex.Message+
                "\n" +
                "\n");
        }

    }
}
