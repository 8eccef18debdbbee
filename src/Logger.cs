/*
 * Appends timestamped lines to a log file in the working directory, taking either plain text or
 * raw bytes tagged with their direction.
 */
using System;
using System.IO;
using System.Text;

namespace BravoZo
{
    enum CommDir
    {
        PC_TO_AP,
        AP_TO_PR,
        PR_TO_PC
    }

    class Logger
    {
        private const string FileName = "BravoZo.log";

        public void AddLog(string text)
        {
            File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
        }

        public void AddLog(byte[] data, CommDir dir)
        {
            // PC_TO_AP bytes are decoded as UTF-8; the other two directions are decoded as code
            // page 1250.
            Encoding enc = (dir == CommDir.PC_TO_AP) ? Encoding.UTF8 : Encoding.GetEncoding(1250);
            AddLog(dir + ": " + enc.GetString(data));
        }
    }
}
