/*
 * Starts the application. A worker thread loads built-in operators and testing tools into the
 * shared MutationManager.Me, and the main thread waits for it before it creates the frame window,
 * plays the start-up form's animation and runs the frame as the main window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MutationTools;
using MutationTool.MutationManager;
using System.Threading;

namespace Cream
{
    static class Program
    {
        static FormStartUp formStartUp;
        /// <summary>
        /// Hlavný bod vstupu pre aplikáciu.
        /// </summary>
        [STAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.SetShadowCopyFiles();
            Application.EnableVisualStyles();
            using (formStartUp = new FormStartUp())
            {
                // A false result only shows the notice below, and start-up continues either way.
                bool HaveAdministratorPermissions = MutationTool.MutationManager.Utilities.checkForEventLoggingEnable();

                if (HaveAdministratorPermissions == false)
                {
                    MessageBox.Show("If you want to enable event logging, you have to run application with administrator permissions.", "Event logging", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                Thread mainApp = new Thread(LoadMainForm);
                Thread SplashScreen = new Thread(ShowStartUpWindow);

                mainApp.Start();
                // Join blocks the main thread until loading and the two-second pause finish, so
                // the frame is built only after operators and tools are loaded.
                mainApp.Join();
                
                MutationManager.Me.frame = new MutationTool.Visualisation.GenMutantsFrame();
                formStartUp.animateForm();
                
            }
            // By this point the using block has disposed the start-up form, and the frame's
            // closing ends the message loop.
            Application.Run(MutationManager.Me.frame);
        }
        public static void LoadMainForm()
        {
            MutationManager.Me.loadBuiltInOperators();
            MutationManager.Me.loadTestingTools();
            System.Threading.Thread.Sleep(2000);
        }
        public static void ShowStartUpWindow()
        {
            formStartUp = new MutationTools.FormStartUp();
            formStartUp.animateForm();
        }
    }
    
}
