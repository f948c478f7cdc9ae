/*
 * Runs a Windows service whose work happens on a background thread that OnStart creates. OnStop
 * clears the shared Module1.g_sbSerRun flag and signals a manual-reset event. The thread waits up
 * to ten seconds for that event, then calls DoRunSer and leaves after the first call that returns.
 * If the call throws, it is retried after half a second without the wait. Dispose frees an
 * unmanaged block held in Module1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;

namespace BackupBoxService
{
    public partial class BackupBoxServiceWinService : ServiceBase
    {
        protected Thread m_thread;
        /// <summary>
        /// Created unsignaled in OnStart; OnStop sets it to end ServiceMain's timed wait.
        /// </summary>
        protected ManualResetEvent m_shutdownEvent;

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components;
	
        /// <summary>
        /// Nulling the pointer after freeing it makes a second call skip FreeHGlobal.
        /// </summary>
        private void ReleaseResources()
        {
        	unsafe {
	            if ( Module1.g_pLSOwner != null ) {
	                Marshal.FreeHGlobal( (IntPtr)Module1.g_pLSOwner );
	            }
	            Module1.g_pLSOwner = null;
	            if ( components != null ) {
	                components.Dispose();
	            }
            }
        }

        protected override void OnStart(string[] args)
        {
            m_shutdownEvent = new ManualResetEvent(false);
            m_thread = new Thread(new ThreadStart(ServiceMain));
            m_thread.Start();
        }

        protected override void OnStop()
        {
            if (Module1.g_sbSerRun) {
                Module1.g_sbSerRun = false;
            }
            // A pending WaitOne in ServiceMain then returns true and the loop exits without
            // calling DoRunSer.
            m_shutdownEvent.Set();
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // BackupBoxServiceWinService
            // 
            this.ServiceName = "BackupBoxServiceWinService";
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // The try/finally makes base.Dispose run even if ReleaseResources throws.
                try { 
	                ReleaseResources();
	            }
	            finally { 
            		base.Dispose( true );
            	}
            }
            else {
            	base.Dispose( false );
            }
        }

        protected void ServiceMain() {
            bool exitFlg = false;
            bool retryFlg = false;

            while(exitFlg == false) {
                // On a retry the ten-second wait is skipped, so only the 500 ms sleep separates
                // attempts.
                if (retryFlg == false) {
                    // 待機します。
                    exitFlg = m_shutdownEvent.WaitOne(10000, true);
                    if(exitFlg == true) {
                        break;
                    }
                }

                try {
                    // 終了指示が来るまで待機します。
                    DoRunSer(false, false);
                    exitFlg = true; //無条件でループを抜ける
                    retryFlg = false;

                } catch {
                    // すべてのエラーを補足し、プロセスは異常終了しません。
                    exitFlg = false;
                    retryFlg = true;
                }
                if (exitFlg == true) {
                    break;
                }
                // Reached only after a failed attempt, which throttles the retries.
                Thread.Sleep(500);
            }
        }

    }
}
