using System;
using System.IO;
using System.Runtime.CompilerServices;
using Logger;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Creates the PST reader of the restore.
    /// </summary>
    public class OSTReaderFactory
    {
        #region Variables
        // Key a caller must give to use the reader.
        private const string ReaderKey = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the factory.
        /// </summary>
        public OSTReaderFactory()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates a reader of a PST file.
        /// </summary>
        /// <param name="p_strPstPath">Path of the PST file.</param>
        /// <param name="p_strDestTempDir">Folder for the reader's temporary files.</param>
        /// <param name="p_strKey">Key of the reader.</param>
        /// <returns>The reader (a TORTEZA.Reader.Reader2.IReader2), or null for a wrong key or a missing file.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object CreateInstance(string p_strPstPath, string p_strDestTempDir, string p_strKey)
        {
            // Every failure path logs and returns null, so callers test the result for null
            // instead of catching exceptions.
            try
            {
                // The comparison is ordinal and case-sensitive. A null key fails the check here
                // instead of throwing, because the constant is the receiver of Equals.
                if (!ReaderKey.Equals(p_strKey))
                {
                    new ExceptionLogger("").LogError("OSTReaderFactory", "CreateInstance", "Invalid reader key.");
                    return null;
                }
                // A null, empty or absent path is rejected before any reader is constructed. The
                // temporary folder is not checked at this point.
                if (string.IsNullOrEmpty(p_strPstPath) || !File.Exists(p_strPstPath))
                {
                    new ExceptionLogger("").LogError("OSTReaderFactory", "CreateInstance", "PST file not found: " + p_strPstPath);
                    return null;
                }
                // The reader is returned as object, so the caller casts it to the reader interface
                // it expects.
                return new OSTReader(p_strPstPath, p_strDestTempDir);
            }
            catch (Exception ex)
            {
                // Exceptions thrown while constructing the reader also end here, logged with their
                // details.
                new ExceptionLogger("").LogError("OSTReaderFactory", "CreateInstance", ex);
                return null;
            }
        }
        #endregion
    }
}
