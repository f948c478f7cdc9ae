using System.ServiceProcess;
using System.Threading;

namespace BackupBoxService
{
    public partial class BackupBoxServiceWinService
    {
        public BackupBoxServiceWinService()
        {
            InitializeComponent();
        }

        static void Main()
        {
            ServiceBase.Run(new BackupBoxServiceWinService());
        }

        /// <summary>
        /// Waits until the stop instruction comes, checking every 500 ms.
        /// Nothing tells what the two flags mean; they are kept as the caller passes them.
        /// </summary>
        protected void DoRunSer(bool flag1, bool flag2)
        {
            while (Module1.g_sbSerRun) {
                Thread.Sleep(500);
            }
        }
    }
}
