using System.Runtime.CompilerServices;

namespace PSTWriter
{
    /// <summary>
    /// Releases the Redemption objects the writer is done with. Only COM objects are released; other objects (the
    /// managed Redemption of this build) are left to the garbage collector, since Marshal.ReleaseComObject throws for them.
    /// </summary>
    internal static class Marshal
    {
        /// <summary>
        /// This class has the same name as System.Runtime.InteropServices.Marshal. Inside namespace
        /// PSTWriter the name resolves to this class first, even in files that import that
        /// namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReleaseComObject(object p_objComObject)
        {
            // Returns 0 when nothing was released. Callers check for null before calling.
            if (System.Runtime.InteropServices.Marshal.IsComObject(p_objComObject))
                return System.Runtime.InteropServices.Marshal.ReleaseComObject(p_objComObject);
            return 0;
        }
    }
}
