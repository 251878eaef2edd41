/*
 * Lists the error categories that PSTWriterException maps to a message and a numeric code.
 */
using System.Runtime.CompilerServices;

namespace TORTEZA.PSTWriter
{
    internal enum PSTErrorCode
    {
        SessionNull = 1,
        DatabaseNull = 2,
        DocumentNull = 3,
        VersionNull = 4,
        PathNull = 5,
        ObjectNull = 6
    }
}
