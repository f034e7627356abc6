using System;
using System.IO;

namespace tellatro.e_Sklepy.RestSharp
{
    /// <summary>
    /// Encapsulates a file that can be sent in a request
    /// </summary>
    public class FileParameter
    {
        /// <summary>
        /// Create a new FileParameter to be sent in a request
        /// </summary>
        /// <param name="name">The key name of the file being sent</param>
        /// <param name="data">The File as an Array of Bytes</param>
        /// <param name="filename">The filename of the file being sent</param>
        /// <param name="contentType">The MIME content type of the file being sent</param>
        public static FileParameter Create(string name, byte[] data, string filename, string contentType)
        {
            // The length is captured now from the array given at creation, so ContentLength stays
            // fixed. If the array is later changed in place, the writer sends the new bytes at the
            // old length.
            var length = data.Length;
            return new FileParameter
            {
                Writer = s => s.Write(data, 0, data.Length),
                FileName = filename,
                ContentType = contentType,
                ContentLength = length,
                Name = name
            };
        }

        /// <summary>
        /// Create a new FileParameter to be sent in a request
        /// </summary>
        /// <param name="name">The key name of the file being sent</param>
        /// <param name="data">The File as an Array of Bytes</param>
        /// <param name="filename">The filename of the file being sent</param>
        public static FileParameter Create(string name, byte[] data, string filename)
        {
            // A null content type leaves the MIME type for the caller or serializer to decide.
            return Create(name, data, filename, null);
        }

        /// <summary>
        /// This must match the number of bytes Writer produces, or the declared length of the
        /// request body will be wrong.
        /// </summary>
        public long ContentLength { get; set; }
        public Action<Stream> Writer { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public string Name { get; set; }
    }
}
