/*
 * Stores named settings through one repository, and every write method ends with SaveChanges. Key
 * lookups trim and lower-case the key before an exact match on Name, so names stored with
 * upper-case letters are never found. InsertOrUpdate uses that same lookup to decide between
 * updating the existing row and inserting the given one.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelviMex.Services.Configuration
{
    public class SettingService : ISettingService
    {
        private readonly IRepository<Setting> _settingRepository;

        public SettingService(IRepository<Setting> settingRepository)
        {
            this._settingRepository = settingRepository;
        }

        
        public void DeleteSetting(Setting setting)
        {
            _settingRepository.Delete(setting);
            _settingRepository.SaveChanges();
        }

        public void DeleteSettings(IList<Setting> settings)
        {
            _settingRepository.Delete(settings);
            _settingRepository.SaveChanges();
        }
        public Setting GetSetting(string key)
        {
            // A null or empty key returns null without querying.
            if (String.IsNullOrEmpty(key))
                return null;

            // Example: "  Theme " becomes "theme" before comparison.
            key = key.Trim().ToLower();
            var settings = (from x in _settingRepository.AsQueryable() where x.Name == key select x).FirstOrDefault();
            return settings;

        }

        public Setting GetSettingById(int settingId)
        {
            return _settingRepository.GetById(settingId);
        }

        public void InsertOrUpdate(Setting setting)
        {
            // A null Name makes GetSetting return null, so such a setting is always inserted.
            var oldsetting = GetSetting(setting.Name);
            if (oldsetting != null)
            {
                // Only Value is copied onto the stored row; other fields of the passed setting are
                // ignored on update.
                oldsetting.Value = setting.Value;
                _settingRepository.Update(oldsetting);
            }
            else
                _settingRepository.Insert(setting);
            _settingRepository.SaveChanges();

        }
    }
}
