/*
 * Checks the running program's own executable against a hash fetched as text from a URL.
 * VerifyAgainstRemote finds the main module's file, hashes it with SHA-256 or MD5, downloads the
 * expected value and compares the two case-insensitively after trimming. A missing path or an
 * empty or failed download yields false rather than an exception.
 */
using System;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using StringDecoding;


namespace Dashboard
{
    internal class FileVerifier
    {
        // Computes the SHA-256 checksum of a file as a lowercase hex string
        private static string ComputeSha256(string path)
        {
            using (SHA256 hasher = SHA256.Create())
            {
                using FileStream stream = File.OpenRead(path);
                // BitConverter.ToString gives uppercase hex pairs joined by hyphens, and the
                // Replace call swaps in table strings before lowercasing.
                return BitConverter.ToString(hasher.ComputeHash(stream)).Replace(StringTable.cpm(), StringTable.cjn()).ToLower();
            }
        }

        /// <summary>
        /// Same steps as ComputeSha256 but with MD5, used only when the caller passes useSha256 as
        /// false.
        /// </summary>
        private static string ComputeMd5(string path)
        {
            using (MD5 hasher = MD5.Create())
            {
                using FileStream stream = File.OpenRead(path);
                return BitConverter.ToString(hasher.ComputeHash(stream)).Replace(StringTable.cpm(), StringTable.cjn()).ToLower();
            }
        }



        private static string DownloadText(string url)
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    // Any download error is caught and returned as null, which VerifyAgainstRemote
                    // treats as a failed check.
                    return client.DownloadString(url).Trim();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }



        internal static bool VerifyAgainstRemote(string url, bool useSha256 = true)
        {
            string executablePath = GetExecutablePath();
            if (executablePath == null)
            {
                return false;
            }
            string localHash = useSha256 ? ComputeSha256(executablePath) : ComputeMd5(executablePath);
            string remoteHash = DownloadText(url);
            if (string.IsNullOrEmpty(remoteHash))
            {
                Console.WriteLine(StringTable.dwc());
                return false;
            }
            string local = localHash.Trim();
            string remote = remoteHash.Trim();
            // OrdinalIgnoreCase lets an uppercase remote digest still match the lowercase local
            // one.
            return local.Equals(remote, StringComparison.OrdinalIgnoreCase);
        }

        private static string GetExecutablePath()
        {
            // An empty file name becomes null, so the caller returns false instead of hashing
            // nothing.
            string path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            return path;
        }
    }
}
