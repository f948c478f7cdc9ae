/// <summary>
/// The global routines and globals that the service and std call by this name.
/// </summary>
internal static unsafe class Module1
{
    /// <summary>
    /// A natively allocated block (Marshal.AllocHGlobal), null when there is none.
    /// </summary>
    public static void* g_pLSOwner;

    /// <summary>
    /// The service-run flag: OnStop clears it on one thread, the worker reads it on another.
    /// </summary>
    public static volatile bool g_sbSerRun = true;

    /// <summary>
    /// Stores target in the pointer-sized cell at source.
    /// </summary>
    public static void ach(std.PointerLink* source, std.PointerLink* target)
    {
        *(std.PointerLink**)source = target;
    }
}
