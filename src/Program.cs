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
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A grade on the command line builds and opens its chart, as the suite does by creating
            // Form1 with a grade string; without one the plain form starts.
            if (args.Length > 0)
            {
                new Form1(args[0]);
                return;
            }
            Application.Run(new Form1());
        }
    }
}
