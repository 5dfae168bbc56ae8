/*
 * Holds Proxy and Update settings, each starting as a new instance, which Settings.getConfig
 * copies into the SettingDTO.
 */
using System.Xml.Serialization;
using DeskTopTimerecorder.Entity;

namespace AuthLib
{
    public class UserConfig
    {

        public ProxySetting Proxy = new ProxySetting();
        public UpdateSetting Update = new UpdateSetting();

    }
}
