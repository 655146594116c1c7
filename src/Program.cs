using System;
using System.Windows.Forms;

namespace dravalio.schoolmaster.hf_save_jindo_onega
{
    static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Starts the plain form; the chart itself is built only when Form1 is created with a
            // grade string.
            Application.Run(new Form1());
        }
    }
}
