/*
 * Starts the Windows Forms application with voastandard as its main form, and offers an update
 * check. When SoftUpdate reports an update and the user accepts, the check launches autoUpdate.exe
 * from the install folder and returns true.
 */
using System;
using System.Windows.Forms;

namespace VOA
{
    static class Program
    {
        /// <summary>
        /// Main Entry
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles and text rendering settings must be applied before any form is
            // created, so both calls come before voastandard is constructed.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new voastandard());
        }

        /// <summary>
        /// Returns true only once autoUpdate.exe has been started. Any other outcome returns false:
        /// no update, a declined prompt, or an exception inside the try, which is shown first.
        /// </summary>
        public static bool CheckUpdateLoad()
        {
            bool isUpdate = false;
            // This is built outside the try, so an exception from its constructor reaches the
            // caller instead of the message box.
            SoftUpdate su = new SoftUpdate(Application.ExecutablePath, "VOA");

            try
            {
                if (su.IsUpdate)
                {
                    if (MessageBox.Show("检查到新版本，是否更新？", "版本检查", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Drops a last "program" folder, e.g. "C:\VOA\program" becomes
                        // "C:\VOA", the install folder holding autoUpdate.exe.
                        string strUpdatePath = System.IO.Path.GetFileName(Application.StartupPath) == "program" ? System.IO.Path.GetDirectoryName(Application.StartupPath) : Application.StartupPath;
                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        p.StartInfo.FileName = "autoUpdate.exe";
                        p.StartInfo.WorkingDirectory = strUpdatePath;
                        p.StartInfo.CreateNoWindow = true;
                        // Start returns without waiting for the updater to finish.
                        p.Start();
                        isUpdate = true;
                    }
                    else
                    {
                        isUpdate = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                isUpdate = false;
            }

            return isUpdate;
        }
    }
}
