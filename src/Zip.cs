using com.renterix.security.Properties;

namespace com.renterix.security
{
    /// <summary>
    /// Public entry point for the zip operations; each method passes its arguments to one ZipImp
    /// instance and returns its 1 or -1 code unchanged.
    /// </summary>
    public class Zip
    {
        public Zip() { }

        /// <summary>
        /// Extract files to a directory
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="targetDirectory">Target direct name</param>
        /// <returns></returns>
        public int ExtractZip(string zipFileName, string targetDirectory)
        {
            // No exception reaches the caller here, because ZipImp catches all of them and returns
            // -1.
            return zipImp.ExtractZip(zipFileName, targetDirectory);
        }


        /// <summary>
        /// Create a zip from a directory
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="sourceDirectory">Source directory</param>
        /// <returns></returns>
        public int CreateZipFromDirectory(string zipFileName, string sourceDirectory)
        {
            // Returns 1 on success and -1 on failure, the same as the other methods.
            return zipImp.CreateZipFromDirectory(zipFileName, sourceDirectory);
        }


        /// <summary>
        /// Create a zip from a file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="fileName">Source file to convert</param>
        /// <returns></returns>
        public int CreateZipFromFile(string zipFileName, string fileName)
        {
            return zipImp.CreateZipFromFile(zipFileName, fileName);
        }


        /// <summary>
        /// Add a file to a zip file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="fileName">Source file to add</param>
        /// <returns></returns>
        public int AddFiletoZip(string zipFileName, string fileName)
        {
            // The archive named by zipFileName is changed in place by ZipCompression.
            return zipImp.AddFiletoZip(zipFileName, fileName);
        }


        /// <summary>
        /// Remove a file from a zip file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="fileName">File to remove</param>
        /// <returns></returns>
        public int RemoveFileFromZip(string zipFileName, string fileName)
        {
            return zipImp.RemoveFileFromZip(zipFileName, fileName);
        }


        /// <summary>
        /// Add a directory to a zip file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="directoryName">Directory to add</param>
        /// <returns></returns>
        public int AddDirectoryToZip(string zipFileName, string directoryName)
        {
            // Every call through this Zip object goes to the same ZipImp, created along with it.
            return zipImp.AddDirectoryToZip(zipFileName, directoryName);
        }

        #region [Propiedades]

        /// <summary>
        /// Zip
        /// </summary>
        private ZipImp zipImp = new ZipImp();

        #endregion
    }
}
