/*
 * Declares a native-layout struct whose static Connect passes two PointerLink pointers to a
 * module-level helper.
 */
namespace std
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;


    [DebugInfoInPDB()]
    [NativeCppClass()]
    [MiscellaneousBits(64)]
    internal unsafe struct PointerLink
    {
        /// <summary>
        /// Both pointers pass through unchanged, in source-then-target order, with no null check
        /// here.
        /// </summary>
        public static void Connect(PointerLink* source, PointerLink* target)
        {
            Module1.ach(source, target);
        }
    }
}
