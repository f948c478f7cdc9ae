/*
 * Declares a public class with only an empty parameterless constructor.
 */
using System.ServiceProcess;
using System.Runtime.CompilerServices;
using System.Configuration.Install;

public class ServiceSelfInstaller
{
    public ServiceSelfInstaller()
    {
    }
}
