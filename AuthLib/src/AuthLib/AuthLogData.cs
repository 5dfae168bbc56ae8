/*
 * Carries one authentication log record in settable properties. GetCredentialTypeName maps Factor
 * through AuthSetter.GetCredentialTypeList, so any Factor other than the three AuthKey strings
 * throws KeyNotFoundException.
 */
using DeskTopTimerecorder.Entity;
using System;

namespace AuthLib
{
    public class AuthLogData
    {
        public DateTime Date { get; set; }
        public string UserID { get; set; }
        public string Factor { get; set; }
        public string ErrorFactor { get; set; }
        public int Subtype { get; set; }
        public int Count { get; set; }
        public double Score { get; set; }
        public string Uniq { get; set; }
        public int Result { get; set; }

        /// <summary>
        /// 認証方法を文字列で返す
        /// </summary>
        /// <returns></returns>
        public string GetCredentialTypeName()
        {
            return AuthSetter.GetCredentialTypeName(Factor);
        }

    }
}
