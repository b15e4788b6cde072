/*
 * Starts the application with its main form and routes unhandled exceptions, from the UI thread or
 * elsewhere, to one error dialog, after which the program exits. When the main form has closed
 * without such an error and Common.DoShutdown is set, it shuts Windows down.
 */
using System;
using System.Windows.Forms;

namespace FENSALIO
{
    static class Program
    {
        private static MainForm frmMain = null;
        private static bool hadError = false;

        [STAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.EnableVisualStyles();
            // Must run before any window is created, which is why MainForm is made after it.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            
            frmMain = new MainForm();

            try
            {
                Application.Run(frmMain);
            }
            catch (Exception ex)
            {
                ShowCustomErrorHandler(ex);
            }

            // An error suppresses the shutdown even if it was requested.
            if (Common.DoShutdown && !hadError)
            {
                Logger.Log("Program", LogLevel.Info, "Shutdown wird gestartet");
                WindowsController.ExitWindows(RestartOptions.ShutDown, true);
            }
        }

        private static void ShowCustomErrorHandler(Exception ex)
        {
            // Only the first error shows a dialog; later ones return at once.
            if (hadError) return;
            hadError = true;

            try
            {
                AppError frmAppError = new AppError(ex);
                frmAppError.ShowDialog();
                frmAppError.Dispose();
                frmMain.Close();
            }
            catch { }
            finally
            {
                Application.Exit();
            }
        }

        delegate void SafeApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e);

        private static void SafeApplication_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // When raised off the UI thread, the call is marshalled to the main form's thread
            // before showing the dialog.
            if (frmMain.InvokeRequired)
            {
                frmMain.Invoke(new SafeApplicationThreadException(SafeApplication_ThreadException), sender, e);
                return;
            }
            ShowCustomErrorHandler(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowCustomErrorHandler((Exception)e.ExceptionObject);
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            SafeApplication_ThreadException(sender, e);
        }
    }
}
