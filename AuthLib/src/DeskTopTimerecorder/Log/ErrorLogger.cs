/*
 * Appends error reports to err.log files. Each public overload formats a block framed by start and
 * end lines with a timestamp, then appends it to the log in a folder. The exception overloads list
 * the exception's Data entries as parameters, masking any "pw" value, and the code overload adds
 * the Windows system text for an error code. Failures while writing the file are swallowed, so the
 * write itself never throws.
 */
using DeskTopTimerecorder.Utility;
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DeskTopTimerecorder.Log
{
    public class ErrorLogger
    {
        /// <summary>
        /// Tells FormatMessage to take the text from the system message table rather than from a
        /// supplied source.
        /// </summary>
        private const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

        [DllImport("kernel32.dll")]
        private static extern uint FormatMessage(uint dwFlags, nint lpSource, uint dwMessageId, uint dwLanguageId,
            StringBuilder lpBuffer, int nSize, nint Arguments);
        
        /// <summary>
        /// Masks the value of a Data entry whose key is exactly the string "pw" (case-sensitive);
        /// null values are logged as empty text.
        /// </summary>
        private static string replaceParamValue(DictionaryEntry de)
        {
            if (new object[] { "pw" }.Contains(de.Key))
            {
                return "This parameter is out of scope for log output.";
            }
            if (de.Value == null)
            {
                return string.Empty;
            }
            return de.Value.ToString();
        }
        
        /// <summary>
        /// Logs to the folder returned by CreateFolderAndSetAccessControl, not to the common "log"
        /// folder the other overloads use. Lines end with explicit CRLF, and WriteLine adds one
        /// more, so each entry ends with a blank line.
        /// </summary>
        public static void WriteErrorLog(Exception ex)
        {
            var logDirPath = CommonUtility.CreateFolderAndSetAccessControl(CommonUtility.FOLDER_KOTSL_AUTHMGR_LOG);
            var sb = new StringBuilder();
            sb.Append("[ErrorLog ---  start  ---------------------------------]\r\n");
            sb.Append("[Date] : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n");

            if (ex.Data != null)
            {
                sb.Append("[Params] : \r\n");
                foreach (DictionaryEntry de in ex.Data)
                {
                    sb.Append("   --> [" + de.Key?.ToString() + "] : " + replaceParamValue(de) + "\r\n");
                }
            }

            sb.Append("[Message] : \r\n");
            // Uses the exception's ToString, so the type, message, stack trace and inner
            // exceptions all appear.
            sb.Append(ex + "\r\n");
            sb.Append("[ErrorLog ---  end  -----------------------------------]\r\n");
            try
            {
                using (var sr = new StreamWriter(Path.Combine(logDirPath, LogFileName), true))
                {
                    sr.WriteLine(sb.ToString());
                }
            }
            catch { }
        }

        public static readonly string LogDirName = "log";

        public static readonly string LogFileName = "err.log";

        /// <summary>
        /// Creates logDirPath when it is missing; that step is outside any try, so a bad path
        /// throws to the caller.
        /// </summary>
        public static void WriteErrorLog(Exception ex, string logDirPath)
        {
            if (!Directory.Exists(logDirPath))
            {
                Directory.CreateDirectory(logDirPath);
            }
            
            var sb = new StringBuilder();
            sb.AppendLine("[ErrorLog ---  start  ---------------------------------]");
            sb.AppendLine("[Date] : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));

            if (ex.Data != null)
            {
                sb.AppendLine("[Params] :");
                foreach (DictionaryEntry de in ex.Data)
                {
                    sb.AppendLine("   --> [" + de.Key?.ToString() + "] : " + replaceParamValue(de));
                }
            }

            sb.AppendLine("[Message] :");
            sb.AppendLine(ex.ToString());
            sb.AppendLine("[ErrorLog ---  end  -----------------------------------]");

            WriteErrorLog(sb, logDirPath);
        }

        public static void WriteErrorLog(string message)
        {
            // Uses the "log" subfolder of the common data folder.
            var logDirPath = CommonUtility.GetCommonDataFolder(LogDirName);

            if (!Directory.Exists(logDirPath))
            {
                Directory.CreateDirectory(logDirPath);
            }

            var sb = new StringBuilder();
            sb.AppendLine("[ErrorLog ---  start  ---------------------------------]");
            sb.AppendLine("[Date] : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            sb.AppendLine("[Message] :");
            sb.AppendLine(message);
            sb.AppendLine("[ErrorLog ---  end  -----------------------------------]");

            WriteErrorLog(sb, logDirPath);
        }

        /// <summary>
        /// code is passed to FormatMessage, which fills up to 512 characters of system text in the
        /// default language. For example, code 5 is logged as "[ErrorCode] : 0x00000005". If the
        /// lookup fails, the buffer stays empty and the message line is blank.
        /// </summary>
        public static void WriteErrorLog(int code, string method)
        {
            var logDirPath = CommonUtility.GetCommonDataFolder(LogDirName);

            if (!Directory.Exists(logDirPath))
            {
                Directory.CreateDirectory(logDirPath);
            }

            var sb = new StringBuilder(512);
            FormatMessage(FORMAT_MESSAGE_FROM_SYSTEM,
                          IntPtr.Zero,
                          (uint)code,
                          0,
                          sb, sb.Capacity, IntPtr.Zero);
            var stb = new StringBuilder();
            stb.AppendLine("[ErrorLog ---  start  ---------------------------------]");
            stb.AppendLine("[Date] : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            stb.AppendLine("[Function] : " + method);
            stb.AppendLine("[ErrorCode] : 0x" + code.ToString("X8"));
            stb.AppendLine("[Message] :");
            stb.AppendLine(sb.ToString());
            stb.AppendLine("[ErrorLog ---  end  -----------------------------------]");

            WriteErrorLog(stb, logDirPath);
        }

        /// <summary>
        /// Writes the same block as the single-message overload, but to the caller's folder.
        /// </summary>
        public static void WriteErrorLog(string message, string logDirPath)
        {
            if (!Directory.Exists(logDirPath))
            {
                Directory.CreateDirectory(logDirPath);
            }

            var sb = new StringBuilder();
            sb.AppendLine("[ErrorLog ---  start  ---------------------------------]");
            sb.AppendLine("[Date] : " + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            sb.AppendLine("[Message] :");
            sb.AppendLine(message);
            sb.AppendLine("[ErrorLog ---  end  -----------------------------------]");

            WriteErrorLog(sb, logDirPath);
        }
        
        /// <summary>
        /// Appends using StreamWriter's default UTF-8 encoding; any I/O error, such as a locked
        /// file, is discarded.
        /// </summary>
        private static void WriteErrorLog(StringBuilder sb, string logDirPath)
        {
            try
            {
                using (var sr = new StreamWriter(Path.Combine(logDirPath, LogFileName), true))
                {
                    sr.WriteLine(sb.ToString());
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Returns true when the action threw, after logging the exception through
        /// WriteErrorLog(Exception), and false when it ran to completion; the exception is not
        /// rethrown.
        /// </summary>
        public static bool IgnoreError(Action inAction)
        {
            var retVal = false;

            try
            {
                inAction();
            }
            catch (Exception e)
            {
                retVal = true;
                // うまくいかなかったエラーをログに書く
                WriteErrorLog(e);
            }

            return retVal;
        }
    }
}
