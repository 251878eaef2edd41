/*
 * Abstract factory whose subclasses build an IWriter from CreateWriterParams.
 */
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer
{
    public abstract class IWriterFactory
    {
        public abstract IWriter CreateInstance(CreateWriterParams p_objCreateParam);
	}

}
