/*
 * Starts the application with visual styles and the main form. An exception thrown out of startup
 * or Application.Run is shown in an error box with its message, and the program then ends
 * normally.
 */
using System;
using System.Windows.Forms;
using JavaSeed.Forms;

namespace JavaSeed
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new JSMainForm());
            }
            catch (Exception ex)
            {
                // 起動に失敗した
                MessageBox.Show(JSDefines.MSG_ERROR_EXECUTABLE_START + Environment.NewLine + ex.Message,
                    JSDefines.CAPTION_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
