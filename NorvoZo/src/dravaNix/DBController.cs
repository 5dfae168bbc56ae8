/*
 * Keeps the list of Name/Value service settings in one XML file under the common data folder, read
 * and replaced as a whole. Both methods hold a static lock, so within this process a read never
 * overlaps a write from any instance.
 */
using DeskTopTimerecorder.Utility;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace dravaNix
{
    /// <summary>
    /// サービス設定のローカル保存先(共通データフォルダの db/ServiceSetting.xml)
    /// </summary>
    public class DBController
    {
        /// <summary>
        /// 保存ファイルの排他用
        /// </summary>
        private static readonly object fileLock = new object();
        /// <summary>
        /// 設定一覧の XML シリアライザ
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<ServiceSetting>));
        /// <summary>
        /// 保存ファイルのパス
        /// </summary>
        private readonly string filePath = Path.Combine(CommonUtility.GetCommonDataFolder("db"), "ServiceSetting.xml");

        /// <summary>
        /// 保存されている設定を返す。保存が無ければ空の一覧
        /// </summary>
        public List<ServiceSetting> getServiceSetting()
        {
            lock (fileLock)
            {
                // A missing file yields an empty list and creates nothing; the file first appears
                // on the first overwrite.
                if (!File.Exists(filePath))
                {
                    return new List<ServiceSetting>();
                }
                using (var stream = File.OpenRead(filePath))
                {
                    return (List<ServiceSetting>)serializer.Deserialize(stream);
                }
            }
        }

        /// <summary>
        /// 保存されている設定を置き換える
        /// </summary>
        public void overwriteServiceSetting(List<ServiceSetting> serviceSettings)
        {
            lock (fileLock)
            {
                // File.Create truncates any existing file, so the list passed in becomes the
                // entire stored content; settings left out of it are lost.
                using (var stream = File.Create(filePath))
                {
                    serializer.Serialize(stream, serviceSettings);
                }
            }
        }
    }

    /// <summary>
    /// サービス設定の項目
    /// </summary>
    public class ServiceSetting
    {
        /// <summary>
        /// 設定名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 設定値
        /// </summary>
        public string Value { get; set; }
    }
}
