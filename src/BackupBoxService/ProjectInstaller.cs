/*
 * Registers the BackupBoxServiceWinService Windows service at install time. The constructor builds
 * a process installer that runs under LocalSystem and a service installer set to start
 * automatically, then adds both to Installers so the install framework processes them. Disposal
 * frees the static Module1.g_pLSOwner block and the designer container.
 */
using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BackupBoxService 
{
    /// <summary> 
    /// Project Installer
    /// </summary> 
    [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller serviceInstaller;

        /// <summary>
        /// Designer Instance Member Variable
        /// </summary>
        private System.ComponentModel.Container components;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Frees g_pLSOwner with FreeHGlobal and then sets it to null, so a later call, such as the
        /// service class releasing the same static field, finds null and frees nothing.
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

        /// <summary>
        /// The ServiceName here must match the one the service sets in its own InitializeComponent.
        /// Otherwise the installed service will not bind to this class.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.Description = "Backup-Box";
            this.serviceInstaller.DisplayName = "BackupBoxService";
            this.serviceInstaller.ServiceName = "BackupBoxServiceWinService";
            this.serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
                this.serviceProcessInstaller,
                this.serviceInstaller});
        
        }

        /// <summary>
        /// Only the disposing path releases g_pLSOwner; a finalizer-driven call skips that and just
        /// passes false to the base.
        /// </summary>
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
    }
}
