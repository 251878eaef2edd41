/*
 * Tests WriterManager.GetWriter and ClassResourceManager.GetString against this test assembly.
 * GetWriter loads an assembly by file path, finds a type by its short name and returns its
 * CreateInstance result; a same-named method on a class outside the IWriterFactory base, or a
 * missing file, gives null.
 */
using System.Reflection;
using SYSLocalLibrary;
using Xunit;

namespace QuavaDex.Tests
{
    /// <summary>Abstract factory base named as the writer loader expects.</summary>
    public abstract class IWriterFactory
    {
        public abstract object CreateInstance(string p_strName);
    }

    public class SampleWriterFactory : IWriterFactory
    {
        public override object CreateInstance(string p_strName) { return "writer:" + p_strName; }
    }

    /// <summary>Same short name as a factory, but not one.</summary>
    public class PlainClass
    {
        public object CreateInstance(string p_strName) { return "plain"; }
    }

    public class SharedLibraryTests
    {
        [Fact]
        public void GetWriterPicksTheFactoryByNameAndBaseType()
        {
            var l_objManager = new TORTEZA.WriterManager.WriterManager();
            string l_strDll = typeof(SharedLibraryTests).Assembly.Location;
            // The path is this assembly's own file, so the classes above can be found; the
            // argument "pst" reaches CreateInstance and comes back as "writer:pst".
            Assert.Equal("writer:pst", l_objManager.GetWriter(l_strDll, "SampleWriterFactory", new object[] { "pst" }));
            Assert.Null(l_objManager.GetWriter(l_strDll, "PlainClass", new object[] { "pst" }));
            // A path naming no file gives null rather than an exception.
            Assert.Null(l_objManager.GetWriter(l_strDll + ".missing", "SampleWriterFactory", new object[] { "pst" }));
        }

        [Fact]
        public void GetStringReadsACulturesStringWithoutParentheses()
        {
            var l_objResources = new ClassResourceManager("QuavaDex.Tests.Strings", typeof(SharedLibraryTests).Assembly);
            // A key wrapped in parentheses still finds the en-US text; an unknown culture name
            // gives an empty string, not null.
            Assert.Equal("Sample text.", l_objResources.GetString("(MESSAGE_SAMPLE)", "en-US"));
            Assert.Equal("", l_objResources.GetString("MESSAGE_SAMPLE", "no-such-culture-xx"));
        }
    }
}
