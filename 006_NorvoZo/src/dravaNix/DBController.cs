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
        private static readonly object fileLock = new object();
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<ServiceSetting>));
        private readonly string filePath = Path.Combine(CommonUtility.GetCommonDataFolder("db"), "ServiceSetting.xml");

        public List<ServiceSetting> getServiceSetting()
        {
            lock (fileLock)
            {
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
                using (var stream = File.Create(filePath))
                {
                    serializer.Serialize(stream, serviceSettings);
                }
            }
        }
    }

    public class ServiceSetting
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
