using System;
using System.IO;

namespace LorvaDor.Models
{
    public static class ExceptionLogging
    {
        /// <summary>
        /// Appends the exception, with the time, to ErrorLog.txt in the working folder.
        /// </summary>
        public static void SendErrorToText(Exception ex)
        {
            File.AppendAllText("ErrorLog.txt", DateTime.Now + " " + ex + Environment.NewLine);
        }
    }
}
