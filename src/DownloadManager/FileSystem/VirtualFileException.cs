/*
 * Declares an ApplicationException subtype whose constructors pass a message to the base class.
 */
using System;

namespace DordeNia.DownloadManager.FileSystem
{
    public class VirtualFileException : ApplicationException
    {
        public VirtualFileException(string message) : base(message) { }
        /// <summary>
        /// Also keeps the underlying exception as the inner exception.
        /// </summary>
        public VirtualFileException(string message, Exception ex) : base(message, ex) { }
    }
    
}
