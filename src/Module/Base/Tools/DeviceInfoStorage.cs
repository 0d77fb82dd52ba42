/*
 * Gives each install a persistent device id kept as deviceinfo.xml in the personal folder. The
 * shared instance loads the file on first use; if nothing loads, it creates a new GUID id, saves
 * it and marks this run as the first visit.
 */
using System;
using System.IO;
using App.Tools;

namespace App.Module.Base.Tools
{
    public class DeviceInfo
    {
        public string Id { get; set; }
    }

    public class DeviceInfoStorage
    {
        private static DeviceInfoStorage _instance;
        public DeviceInfo DeviceInfo { get; }
        public bool FirstVisit { get; }

        public DeviceInfoStorage()
        {
            var info = Load();
            // A null load is treated as a first run, so a new id is generated and saved at once.
            if (info == null)
            {
                info = new DeviceInfo { Id = Guid.NewGuid().ToString()};
                Save(info);
                // Stays false on later runs, once the saved file loads.
                FirstVisit = true;
            }

            DeviceInfo = info;
        }

        private DeviceInfo Load()
        {
            // Load and Save must build the same path so the id stays stable across runs.
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var file = Path.Combine(folder, "deviceinfo.xml");
            return new FileStorage().DeSerializeObject<DeviceInfo>(file);
        }

        private void Save(DeviceInfo info)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var file = Path.Combine(folder, "deviceinfo.xml");
            new FileStorage().SerializeObject(info, file);
        }

        public static DeviceInfoStorage Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DeviceInfoStorage();
                }
                return _instance;
            }
        }
    }
}
