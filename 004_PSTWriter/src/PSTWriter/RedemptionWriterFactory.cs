using System;
using System.Runtime.CompilerServices;
using Logger;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace PSTWriter
{
    /// <summary>
    /// Creates the PST writer from the writer parameters (path of the PST, create or append, size limit in GB).
    /// The writer manager loads it by class name from PSTWriter.dll.
    /// </summary>
    public class RedemptionWriterFactory : TORTEZA.Writer.IWriterFactory
    {
        /// <summary>
        /// Creates the factory.
        /// </summary>
        public RedemptionWriterFactory()
        {
        }

        /// <summary>
        /// Creates a Redemption writer on the PST file of the parameters.
        /// </summary>
        /// <param name="p_objCreateParam">p_strPath: PST file; objMode: CREATE or APPEND; SizeLimit: size of a PST in GB before it is split.</param>
        /// <returns>The writer, or null when it could not be created.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TORTEZA.Writer.IWriter CreateInstance(CreateWriterParams p_objCreateParam)
        {
            try
            {
                // Any exception from the writer's constructor, such as a bad path or mode, is
                // caught here.
                return new RedemptionWriter(p_objCreateParam.objMode, p_objCreateParam.p_strPath, p_objCreateParam.SizeLimit);
            }
            catch (Exception ex)
            {
                // The caller receives null instead of an exception, so it must check the result
                // before use.
                new ExceptionLogger("").LogError("RedemptionWriterFactory", "CreateInstance", ex);
                return null;
            }
        }
    }
}
