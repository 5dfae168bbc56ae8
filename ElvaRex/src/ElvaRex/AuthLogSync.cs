/*
 * Forwards authentication log entries to the server in three stages run by StartSync. First, new
 * entries in authLog.txt are moved to the end of authLogList.txt. Next, the list is parsed and
 * sent run by run. Last, the list is rewritten with only the entries whose send failed.
 * Consecutive failed attempts by one user with the same error factor are folded into a single
 * entry that carries a count. An optional authLogTag.txt names an entry already handled, and every
 * log line up to and including it is removed before the move; resendList is the state shared
 * across the stages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AuthLib;
using AuthMgr.Entity;
using AuthMgr.Entity.Dto;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;

namespace ElvaRex
{
    class AuthLogSync
    {
        private const string logFile = "authLog.txt";
        private const string listFile = "authLogList.txt";
        private const string tagFile = "authLogTag.txt";
        private string logFilePath;
        private string listFilePath;
        private string tagFilePath;
        /// <summary>
        /// Lines from authLogList.txt whose send failed, in file order; UpdateAuthList writes
        /// exactly these back, so a line not added here is gone from the list after a successful
        /// run.
        /// </summary>
        private List<string> resendList = new List<string>();

        public AuthLogSync()
        {
            // All three files live in the same auth data folder.
            logFilePath = Path.Combine(CommonUtility.FOLDER_AUTH_DATA_PATH, logFile);
            listFilePath = Path.Combine(CommonUtility.FOLDER_AUTH_DATA_PATH, listFile);
            tagFilePath = Path.Combine(CommonUtility.FOLDER_AUTH_DATA_PATH, tagFile);
        }

        public bool StartSync()
        {
            // The same instance is reused on each timer tick, so lines queued by an earlier run
            // must be dropped before this run queues its own.
            resendList.Clear();

            // The stages stop at the first failure; if reading fails, UpdateAuthList is not
            // reached and the list file keeps every line for the next run.
            if (!AppendAuthLog())
            {
                return false;
            }
            if (!ReadAuthLog())
            {
                return false;
            }
            if (!UpdateAuthList())
            {
                return false;
            }

            return true;
        }

        private bool AppendAuthLog()
        {
            try
            {
                // No log means nothing to move; any tag file is left in place for a later run.
                if (!File.Exists(logFilePath)) return true;

                // Trimming must come before the move, because after the move the tagged entry is
                // no longer in the log.
                if (File.Exists(tagFilePath)) SkipAuthLog();

                // The log is opened with FileShare.None, so it can be busy when another process
                // holds it; StartFileIO retries the open for that case.
                CommonUtility.StartFileIO(CommonUtility.FILE_IO_RETRY_COUNT, CommonUtility.FILE_IO_INTERVAL, () =>
                {
                    using (FileStream fs = new FileStream(logFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    using (StreamReader r = new StreamReader(fs))
                    {
                        string results = r.ReadToEnd();
                        if (results.Length > 0)
                        {
                            // Appending rather than overwriting keeps lines still waiting for a
                            // resend from earlier runs ahead of the new ones.
                            File.AppendAllText(listFilePath, results);
                            // The log is emptied while still held exclusively, so no other writer
                            // can add a line between the read and the truncation.
                            fs.SetLength(0);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, CredentialSyncService.FOLDER_ERROR_LOG);
                return false;
            }

            return true;
        }

        private bool ReadAuthLog()
        {
            try
            {
                AuthLogData authData1 = null;
                AuthLogData authData2 = null;
                string line1 = null;
                string line2 = null;
                List<string> merge = new List<string>();

                if (!File.Exists(listFilePath)) return true;

                using (StreamReader r = new StreamReader(listFilePath))
                {
                    // Finds the first parseable line as the start of a run; invalid lines before
                    // it are only logged and dropped. If none parses, the reader is at the end,
                    // the second loop never runs and authData1 stays null.
                    while (r.Peek() >= 0)
                    {
                        line1 = r.ReadLine();
                        authData1 = strToAuthData(line1);
                        if (authData1 != null) break;
                        CredentialSyncService._logger.Info("Invalid auth log. {0}", line1);
                    }

                    while (r.Peek() >= 0)
                    {
                        line2 = r.ReadLine();
                        authData2 = strToAuthData(line2);
                        if (authData2 == null)
                        {
                            CredentialSyncService._logger.Info("Invalid auth log. {0}", line2);
                            continue;
                        }
                        // Example: three error lines A, B, C for one user with the same error
                        // factor. B takes A's count 1 and becomes 2 with merge = [A]; C becomes 3
                        // with merge = [A, B]. C's data is what is finally sent, and if that fails
                        // A, B and C are all queued for resend.
                        if (isSingleSession(authData1, authData2))
                        {
                            CredentialSyncService._logger.Info("Merged auth log. {0}", line1);
                            authData2.Count = authData1.Count;
                            authData1 = authData2;
                            authData1.Count++;
                            merge.Add(line1);
                            line1 = line2;
                            continue;
                        }
                        // A non-matching entry ends the current run: the run is sent and the new
                        // entry starts the next one.
                        SyncAuthLog(authData1, line1, merge);
                        authData1 = authData2;
                        line1 = line2;
                        merge.Clear();
                    }

                    // Sends the last open run, which the loop itself never flushes; null here
                    // means the file had no valid line.
                    if (authData1 != null) SyncAuthLog(authData1, line1, merge);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, CredentialSyncService.FOLDER_ERROR_LOG);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Column positions in a comma-separated log line; NUMOFCOLUMNNS is the exact column count
        /// a full line must have.
        /// </summary>
        private enum AuthLogValue
        {
            DATE = 0,
            SID = 1,
            UNIQ = 2,
            RESULT = 3,
            FACTOR = 4,
            ERRORFACTOR = 5,
            SUBTYPE = 6,
            SCORE = 7,
            NUMOFCOLUMNNS = 8,
        };
        /// <summary>
        /// Values allowed in the RESULT column; only ERROR entries are ever merged.
        /// </summary>
        private enum AuthLogResult
        {
            ERROR = 0,
            SUCCEED = 1
        };

        /// <summary>
        /// Entries whose user cannot be resolved are logged and not queued, so they drop out of the
        /// list file.
        /// </summary>
        private void SyncAuthLog(AuthLogData data, string line, List<string> merge)
        {
            UserDTO userDTO = CommonUtility.GetAuthLogUser(data);
            if (userDTO != null)
            {
                SendAuthLog(data, userDTO, line, merge);
                return;
            }
            CredentialSyncService._logger.Info("Invalid auth log user. {0}", line);
        }

        private void SendAuthLog(AuthLogData data, UserDTO userDTO, string line, List<string> merge)
        {
            try
            {
                Dictionary<String, String> response = null;
                // On failure the line and every line merged into it are queued together, so the
                // whole run is retried as one.
                if (CommonUtility.SyncAuthLog(data, userDTO, CredentialSyncService.FOLDER_ERROR_LOG, ref response))
                {
                    CredentialSyncService._logger.Info("Completed send auth log. {0}", line);
                    return;
                }

                CredentialSyncService._logger.Info("Failed send auth log. {0}", line);
                resendList.AddRange(merge);
                resendList.Add(line);
            }
            catch (Exception ex)
            {
                // An exception while sending is only logged; the line is not queued for resend.
                ErrorLogger.WriteErrorLog(ex, CredentialSyncService.FOLDER_ERROR_LOG);
                CredentialSyncService._logger.Info("Invalid auth log. {0}", line);
            }
        }

        private bool isSingleSession(AuthLogData l, AuthLogData r)
        {
            // Both entries must be failures for the same user with an equal error factor; a
            // success entry ends a run.
            return (l.UserID == r.UserID && l.Result == (int)AuthLogResult.ERROR && r.Result == (int)AuthLogResult.ERROR && l.ErrorFactor == r.ErrorFactor);
        }

        private bool UpdateAuthList()
        {
            try
            {
                // With nothing to resend the list file is removed rather than left empty.
                if (resendList.Count <= 0)
                {
                    File.Delete(listFilePath);
                    return true;
                }
                // Opening by path overwrites the file, replacing the whole list with only the
                // failed lines.
                using (StreamWriter sw = new StreamWriter(listFilePath))
                {
                    foreach (string line in resendList)
                    {
                        sw.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, CredentialSyncService.FOLDER_ERROR_LOG);
                return false;
            }

            return true;
        }

        private AuthLogData strToAuthData(string line)
        {
            try
            {
                // An accepted line has eight fields in AuthLogValue order, RESULT 0 or 1, and
                // numeric SUBTYPE and SCORE. A wrong field count, an empty SID or another RESULT
                // gives null, and a parse exception is logged and also gives null.
                string[] res = line.Split(',');
                if (res.Length != (int)AuthLogValue.NUMOFCOLUMNNS) return null;

                AuthLogData data = new AuthLogData();
                data.Date = DateTime.Parse(res[(int)(AuthLogValue.DATE)]);
                data.UserID = res[(int)(AuthLogValue.SID)];
                if (data.UserID.Length <= 0) return null;
                data.Uniq = res[(int)(AuthLogValue.UNIQ)];
                // Each raw entry counts as one attempt; ReadAuthLog adds to this when merging.
                data.Count = 1;
                data.Result = int.Parse(res[(int)(AuthLogValue.RESULT)]);
                if (data.Result != (int)AuthLogResult.SUCCEED && data.Result != (int)AuthLogResult.ERROR) return null;
                data.Factor = res[(int)(AuthLogValue.FACTOR)];
                data.ErrorFactor = res[(int)(AuthLogValue.ERRORFACTOR)];
                data.Subtype = int.Parse(res[(int)(AuthLogValue.SUBTYPE)]);
                data.Score = double.Parse(res[(int)(AuthLogValue.SCORE)]);

                return data;
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, CredentialSyncService.FOLDER_ERROR_LOG);
                return null;
            }
        }

        /// <summary>
        /// Removes from the log every line up to and including the first one matching the tag entry
        /// by date, uniq and SID, and keeps the rest. If no line matches, the log is left as it
        /// was.
        /// </summary>
        private void SkipAuthLog()
        {
            try
            {
                List<string> sendLine = new List<string>();
                bool skip = true;
                CredentialSyncService._logger.Info("Start update compatible.");
                string line;
                using (StreamReader tr = new StreamReader(tagFilePath))
                {
                    // Only the first line of the tag file is used.
                    line = tr.ReadLine();
                }
                AuthLogData tagData = strToAuthDataTag(line);
                // A tag that cannot be parsed leaves the log untouched; the finally block still
                // deletes the tag file.
                if (tagData == null) return;
                CommonUtility.StartFileIO(CommonUtility.FILE_IO_RETRY_COUNT, CommonUtility.FILE_IO_INTERVAL, () =>
                {
                    using (FileStream fs = new FileStream(logFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    using (StreamReader r = new StreamReader(fs))
                    {
                        while (r.Peek() >= 0)
                        {
                            string logline = r.ReadLine();
                            // Once the tag entry is passed, lines are kept verbatim without
                            // parsing.
                            if (skip == false)
                            {
                                sendLine.Add(logline);
                                continue;
                            }
                            AuthLogData authData = strToAuthData(logline);
                            if (authData == null)
                            {
                                CredentialSyncService._logger.Info("Invalid auth log. {0}", logline);
                                continue;
                            }
                            if (tagData.Date == authData.Date && tagData.Uniq == authData.Uniq && tagData.UserID == authData.UserID)
                            {
                                skip = false;
                            }
                        }
                        // Rewriting happens only when the tag was found, so an unmatched tag never
                        // empties the log.
                        if (skip == false)
                        {
                            fs.SetLength(0);
                            fs.Flush();
                            using (StreamWriter sw = new StreamWriter(fs))
                            {
                                foreach (string result in sendLine)
                                {
                                    sw.WriteLine(result);
                                }
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, CredentialSyncService.FOLDER_ERROR_LOG);
                return;
            }
            finally
            {
                // The tag is consumed on every path, success or failure, so it is applied at most
                // once.
                File.Delete(tagFilePath);
            }
        }

        /// <summary>
        /// Reads only the date, SID and uniq columns and does not check the column count; too few
        /// fields or a null line throw, are caught and give null.
        /// </summary>
        private AuthLogData strToAuthDataTag(string line)
        {
            try
            {
                string[] res = line.Split(',');

                AuthLogData data = new AuthLogData();
                data.Date = DateTime.Parse(res[(int)(AuthLogValue.DATE)]);
                data.UserID = res[(int)(AuthLogValue.SID)];
                if (data.UserID.Length <= 0) return null;
                data.Uniq = res[(int)(AuthLogValue.UNIQ)];

                return data;
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, CredentialSyncService.FOLDER_ERROR_LOG);
                return null;
            }
        }
    }
}
