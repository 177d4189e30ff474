using com.renterix.security.Properties;
using System;
using System.Reflection;

namespace com.renterix.security
{
    /// <summary>
    /// Wraps each ZipCompression call so that no exception reaches the caller; every outcome is
    /// logged and reported as 1 for success or -1 for failure.
    /// </summary>
    public class ZipImp: BaseImp
    {
        public ZipImp() : base() { }

        /// <summary>
        /// Extract files to a directory
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="targetDirectory">Target direct name</param>
        /// <returns></returns>
        public int ExtractZip(string zipFileName, string targetDirectory)
        {
            // The code starts at 1 and becomes -1 only in the catch, so a caller must check for -1
            // and not for 0.
            int ret = 1;
            try
            {
                ZipCompression.ExtractZip(zipFileName, targetDirectory);
                ret = 1;
                // The success entry is written only after the extraction returns, so it is never
                // logged for a partial extraction that threw.
                WriteEventLog(GetResult(string.Format(Resources._110002, zipFileName, targetDirectory)), MethodBase.GetCurrentMethod());
            }
            catch (Exception ex)
            {
                ret = -1;
                // Only ex.Message goes to the log; the exception type and stack trace are dropped.
                WriteEventLog(GetResult(string.Format(Resources._110003, zipFileName, targetDirectory, ex.Message)), MethodBase.GetCurrentMethod());
            }
            return ret;
        }


        /// <summary>
        /// Create a zip from a directory
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="sourceDirectory">Source directory</param>
        /// <returns></returns>
        public int CreateZipFromDirectory(string zipFileName, string sourceDirectory)
        {
            // Same return rule as ExtractZip: 1 on success, -1 on any exception.
            int ret = 1;
            try
            {
                ZipCompression.CreateZipFromDirectory(zipFileName, sourceDirectory);
                ret = 1;
                WriteEventLog(GetResult(string.Format(Resources._110004, zipFileName, sourceDirectory)), MethodBase.GetCurrentMethod());
            }
            catch (Exception ex)
            {
                // Here the error is logged before ret is set; the order does not change the
                // returned value.
                WriteEventLog(GetResult(string.Format(Resources._110005, zipFileName, sourceDirectory, ex.Message)), MethodBase.GetCurrentMethod());
                ret = -1;
            }
            return ret;
        }


        /// <summary>
        /// Create a zip from a file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="fileName">Source file to convert</param>
        /// <returns></returns>
        public int CreateZipFromFile(string zipFileName, string fileName)
        {
            // Returns 1 when ZipCompression.CreateZipFromFile completes and -1 if it throws.
            int ret = 1;
            try
            {
                ZipCompression.CreateZipFromFile(zipFileName, fileName);
                ret = 1;
                WriteEventLog(GetResult(string.Format(Resources._110006, zipFileName, fileName)), MethodBase.GetCurrentMethod());
            }
            catch (Exception ex)
            {
                ret = -1;
                WriteEventLog(GetResult(string.Format(Resources._110007, zipFileName, fileName, ex.Message)), MethodBase.GetCurrentMethod());
            }
            return ret;
        }


        /// <summary>
        /// Add a file to a zip file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="fileName">Source file to add</param>
        /// <returns></returns>
        public int AddFiletoZip(string zipFileName, string fileName)
        {
            // Changes an existing archive; any failure inside ZipCompression comes back as -1 with
            // the message logged.
            int ret = 1;
            try
            {
                ZipCompression.AddFiletoZip(zipFileName, fileName);
                ret = 1;
                WriteEventLog(GetResult(string.Format(Resources._110008, zipFileName, fileName)), MethodBase.GetCurrentMethod());
            }
            catch (Exception ex)
            {
                ret = -1;
                WriteEventLog(GetResult(string.Format(Resources._110009, zipFileName, fileName, ex.Message)), MethodBase.GetCurrentMethod());
            }
            return ret;
        }


        /// <summary>
        /// Remove a file from a zip file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="fileName">File to remove</param>
        /// <returns></returns>
        public int RemoveFileFromZip(string zipFileName, string fileName)
        {
            // Returns 1 when ZipCompression.RemoveFileFromZip completes and -1 if it throws; this
            // method makes no check of its own.
            int ret = 1;
            try
            {
                ZipCompression.RemoveFileFromZip(zipFileName, fileName);
                ret = 1;
                WriteEventLog(GetResult(string.Format(Resources._110010, zipFileName, fileName)), MethodBase.GetCurrentMethod());
            }
            catch (Exception ex)
            {
                ret = -1;
                WriteEventLog(GetResult(string.Format(Resources._110011, zipFileName, fileName, ex.Message)), MethodBase.GetCurrentMethod());
            }
            return ret;
        }


        /// <summary>
        /// Add a directory to a zip file
        /// </summary>
        /// <param name="zipFileName">Zip file name</param>
        /// <param name="directoryName">Directory to add</param>
        /// <returns></returns>
        public int AddDirectoryToZip(string zipFileName, string directoryName)
        {
            // Returns 1 when ZipCompression.AddDirectoryToZip completes and -1 if it throws.
            int ret = 1;
            try
            {
                ZipCompression.AddDirectoryToZip(zipFileName, directoryName);
                ret = 1;
                WriteEventLog(GetResult(string.Format(Resources._110012, zipFileName, directoryName)), MethodBase.GetCurrentMethod());
            }
            catch (Exception ex)
            {
                ret = -1;
                WriteEventLog(GetResult(string.Format(Resources._110013, zipFileName, directoryName, ex.Message)), MethodBase.GetCurrentMethod());
            }
            return ret;
        }
    }
}
