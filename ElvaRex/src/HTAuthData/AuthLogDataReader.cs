/*
 * Turns comma-separated authentication log lines into records, resumes reading after a bookmark
 * line, and merges consecutive lines that belong to one session. readTag reads the bookmark, which
 * is a date, a user ID and a unique ID. readData then skips the log past the last line that
 * matches the bookmark, or reads from the start if no line matches, and merges runs of lines into
 * single records. truncAuthLog takes the last record of a list and writes it as the new bookmark,
 * but only after it finds that record again in the log. The bookmark's date keeps milliseconds, so
 * match can compare it exactly with parsed log dates.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using AuthLib;

namespace HTAuthData
{
    /// <summary>
    /// 認証ログ読み込みプログラム
    /// </summary>
    public class AuthLogDataReader
    {
        #region 全件取得
        /// <summary>
        /// 全件取得
        /// </summary>
        /// <param name="sr">ログファイルの読み込みストリーム</param>
        /// <param name="tagItem">タグ（前回取得最終データ）</param>
        /// <returns>認証ログリスト</returns>
        public List<AuthLib.AuthLogData> readData(StreamReader sr, AuthLib.AuthLogData tagItem)
        {
            // Each branch below leaves line holding the first log line to process, or null when
            // there is nothing left to read.
            string line;

            // タグ（前回取得最終データ）が渡ってきた場合
            if (tagItem != null)
            {
                // タグと同じではない場合次の行に進む
                while ((line = sr.ReadLine()) != null)
                {
                    // ログを1行取得
                    AuthLib.AuthLogData item = strToAuthData(line);

                    // 比較して同じ場合は、ネクスト行を取得してジャンプする
                    if (match(tagItem, item))
                    {
                        // Breaking here leaves line on the matching line; if no line matches, the
                        // loop ends with line set to null.
                        break;
                    }
                }

                // タグと同じデータまでジャンプしていたら
                if (line != null)
                {
                    // Lines right after the bookmark that repeat the same date, unique ID and user
                    // are also skipped. The first line that differs stays in line and becomes the
                    // first record read.
                    while ((line = sr.ReadLine()) != null)
                    {
                        AuthLib.AuthLogData item = strToAuthData(line);

                        if (!match(item, tagItem))
                        {
                            // タグと異なる最初のデータの位置にスキップできた。
                            break;
                        }
                    }
                }
                else
                {
                    // タグデータがなかった場合初めから読み込み直す
                    sr.BaseStream.Seek(0,SeekOrigin.Begin);
                    // The bookmark was not found, so every line is read again from the start; the
                    // reader's buffer is dropped after the seek so that this begins at the top.
                    sr.DiscardBufferedData();
                    line = sr.ReadLine();
                }
            }
            else
            {
                // With no bookmark, reading starts at the first line of the log.
                line = sr.ReadLine();
            }

            List<AuthLib.AuthLogData> list = new List<AuthLib.AuthLogData>();
            // lastLine changes only when a record is added, so once the list is non-empty,
            // lastLine is always the list's last element.
            AuthLib.AuthLogData lastLine = new AuthLib.AuthLogData();
            // 読み込んだ結果、nullを参照するまで繰り返す
            while (line != null)
            {
                // ログを1行取得
                AuthLib.AuthLogData item = strToAuthData(line);

                // セッションが同じ場合圧縮対象
                if (isSingleSession(lastLine, item))
                {
                    // Each record starts with Count 1 from strToAuthData. For example, three
                    // consecutive lines with the same user, unique ID and error factor become one
                    // record with Count 3. That record takes the third line's Date and keeps the
                    // first line's other fields.
                    list.Last<AuthLib.AuthLogData>().Count += 1;
                    list.Last<AuthLib.AuthLogData>().Date = item.Date;
                }
                else
                {
                    // 別のセッションだった場合は次のリストに格納する
                    list.Add(item);
                    lastLine = item;
                }

                // 次の行へ
                line = sr.ReadLine();
            }
           
            return list;
        }

        /// <summary>
        /// セッションが同じが判定
        /// </summary>
        private static bool isSingleSession(AuthLib.AuthLogData l, AuthLib.AuthLogData r)
        {
            // The string == operator compares content. Date, Result, Factor, Subtype and Score are
            // ignored, so lines that differ only in those fields are merged.
            return (l.UserID == r.UserID && l.Uniq == r.Uniq && l.ErrorFactor == r.ErrorFactor);
        }

        /// <summary>
        /// 時刻・ユニークID・ユーザーIDが同じかどうか判定
        /// </summary>
        private static bool match(AuthLib.AuthLogData l, AuthLib.AuthLogData r)
        {
            // Dates must be equal to the tick, so a bookmark whose text was cut to milliseconds
            // matches only log dates with no finer part.
            return (l.Date == r.Date && l.Uniq == r.Uniq && l.UserID == r.UserID);
        }

        /// <summary>
        /// 認証ログ1行のデータを分解して、認証ログデータに格納する
        /// </summary>
        private AuthLib.AuthLogData strToAuthData(string line)
        {
            // Eight fields are read in order: date, user ID, unique ID, result, factor, error
            // factor, subtype and score. With fewer fields an IndexOutOfRangeException is thrown,
            // a bad number or date causes a FormatException, and a comma inside a value shifts the
            // fields that follow it.
            string[] arrline = line.Split(',');

            return new AuthLib.AuthLogData() {
                Date = DateTime.Parse(arrline[0]),
                UserID = arrline[1],
                Uniq = arrline[2],
                Count = 1,
                Result = int.Parse(arrline[3]),
                Factor = arrline[4],
                ErrorFactor = arrline[5],
                Subtype = int.Parse(arrline[6]),
                Score = double.Parse(arrline[7])
            };
        }

        /// <summary>
        /// 最終データをタグとして書き込む
        /// </summary>
        internal void truncAuthLog(List<AuthLib.AuthLogData> list, StreamReader sr, StreamWriter sw)
        {
            // 参照書き込みのストリームがnullじゃない
            if (sw != null)
            {
                bool IsSuccess = false;

                // データの一番うしろを取得
                AuthLib.AuthLogData item = list.Last<AuthLib.AuthLogData>();

                // 一度ストリームを戻す
                sr.BaseStream.Seek(0, SeekOrigin.Begin);

                // 最終データと同じ行を見つける
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // ログを1行取得
                    AuthLib.AuthLogData readItem = strToAuthData(line);

                    // 比較して同じ場合抜ける
                    if (match(item, readItem) == true)
                    {
                        IsSuccess = true;
                        break;
                    }
                }

                // The bookmark is written only when the last record's date, unique ID and user
                // occur in the log; otherwise the writer is left untouched.
                if (IsSuccess == true)
                {
                    // 一度ストリームを戻す
                    sw.BaseStream.Seek(0, SeekOrigin.Begin);
                    // The bookmark goes at the start of the writer's stream, which is where
                    // readTag reads its single line.
                    sw.WriteLine(tagDataToStr(item));
                    sw.Flush();
                }
            }
        }

        /// <summary>
        /// タグ1行のデータを分解して、認証ログデータに格納する
        /// </summary>
        private AuthLib.AuthLogData strToTagData(string line)
        {
            string[] arrline = line.Split(',');

            return new AuthLib.AuthLogData()
            {
                Date = DateTime.Parse(arrline[0]),
                UserID = arrline[1],
                Uniq = arrline[2],
            };
        }

        /// <summary>
        /// 認証ログデータをタグ1行の文字列に変換する
        /// </summary>
        private string tagDataToStr(AuthLib.AuthLogData item)
        {
            // The format is year/month/day, then hours:minutes:seconds with milliseconds, followed
            // by the user ID and unique ID. These are the three fields that strToTagData parses
            // and match compares.
            return item.Date.ToString("yyyy/MM/dd HH:mm:ss.fff") + "," + item.UserID + "," + item.Uniq;
        }

        /// <summary>
        /// タグの1行取得
        /// </summary>
        internal AuthLib.AuthLogData readTag(StreamReader sr)
        {

            // Only the first line is used. An empty stream gives null, and a null bookmark makes
            // readData read the log from the start.
            string line = sr.ReadLine();
            if( line != null )
            {
                // ログを1行取得
                return strToTagData(line);
            }
            return null;
        }
        #endregion
    }
}
