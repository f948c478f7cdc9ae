/*
 * Tests the service's start and stop path, its disposal, the pointer link and the project
 * installer with xUnit. TestService exposes the protected OnStart and OnStop and returns the
 * worker thread so tests can join it. The stop tests expect that thread to end within 1000 ms of
 * SendStop. Because g_sbSerRun and g_pLSOwner are static, each test starts from the flag reset in
 * the constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using BackupBoxService;
using Xunit;

// One class: the tests share Module1's globals, so they must not run in parallel.
public unsafe class ServiceTests
{
    class TestService : BackupBoxServiceWinService
    {
        public Thread Start() { OnStart(null); return m_thread; }
        public void SendStop() { OnStop(); }
    }

    public ServiceTests()
    {
        // xUnit builds a new instance for each test, so this restores the run flag that an earlier
        // stop test cleared.
        Module1.g_sbSerRun = true;
    }

    [Fact]
    public void StopEndsTheWorkerRunningDoRunSer()
    {
        var service = new TestService();
        var worker = service.Start();
        // 11000 ms spans 22 of DoRunSer's 500 ms sleeps, which shows the worker keeps running
        // until it is stopped.
        Thread.Sleep(11000);
        Assert.True(worker.IsAlive);
        service.SendStop();
        Assert.True(worker.Join(1000));
    }

    [Fact]
    public void StopDuringTheFirstWaitEndsTheWorkerAtOnce()
    {
        var service = new TestService();
        var worker = service.Start();
        service.SendStop();
        Assert.True(worker.Join(1000));
    }

    [Fact]
    public void DisposingTheServiceReleasesTheOwnerBlock()
    {
        Module1.g_pLSOwner = (void*)Marshal.AllocHGlobal(16);
        new BackupBoxServiceWinService().Dispose();
        Assert.True(Module1.g_pLSOwner == null);
    }

    [Fact]
    public void ConnectStoresTheTargetInTheSourceCell()
    {
        IntPtr cell = IntPtr.Zero;
        std.PointerLink target;
        // The IntPtr local acts as the pointer-sized cell, and afterwards it should hold the
        // address of target.
        std.PointerLink.Connect((std.PointerLink*)&cell, &target);
        Assert.Equal((IntPtr)(&target), cell);
    }

    [Fact]
    public void ProjectInstallerCarriesTheServiceInstallersAndReleasesOnDispose()
    {
        var installer = new ProjectInstaller();
        var process = Assert.IsType<ServiceProcessInstaller>(installer.Installers[0]);
        var service = Assert.IsType<ServiceInstaller>(installer.Installers[1]);
        Assert.Equal(2, installer.Installers.Count);
        Assert.Equal(ServiceAccount.LocalSystem, process.Account);
        Assert.Equal(ServiceStartMode.Automatic, service.StartType);
        Assert.Equal(new BackupBoxServiceWinService().ServiceName, service.ServiceName);

        Module1.g_pLSOwner = (void*)Marshal.AllocHGlobal(16);
        installer.Dispose();
        Assert.True(Module1.g_pLSOwner == null);
    }
}
