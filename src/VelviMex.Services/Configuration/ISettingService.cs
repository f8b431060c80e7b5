/*
 * Contract for reading settings by id or key, deleting one or several, and saving one by name.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.Configuration
{
    public interface ISettingService
    {
        Setting GetSettingById(int settingId);
        void DeleteSetting(Setting setting);
        void DeleteSettings(IList<Setting> settings);
        Setting GetSetting(string key);
        void InsertOrUpdate(Setting setting);
    }
}
