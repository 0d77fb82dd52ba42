/*
 * Holds the app-wide selection state: a company id and location saved through SettingsService
 * under "companyId" and "locationId", and a current date stepped one day at a time. Instance hands
 * out one shared object created on first access. The constructor reads the saved ids back, and
 * SelectCompany and SelectLocation write them.
 */
using System;
using App.Module.UI.Base.Services;
using TalvoNex.Core.Models;
using TalvoNex.Core.Models.Location;

namespace App.Forms
{
    public class CustomerRateState
    {
        private static CustomerRateState _instance;
        private SettingsService _settingsService = new SettingsService();

        public static PlatformType GetPlatform()
        {
            return PlatformType.Backoffice;
        }

        public static CustomerRateState Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CustomerRateState();
                }

                return _instance;
            }
        }

        public CustomerRateState()
        {
            var locationId = _settingsService.Get("locationId");
            if (!string.IsNullOrEmpty(locationId))
            {
                // A saved value that is not a valid int makes Convert.ToInt32 throw, and the
                // exception comes out of Instance.
                LocationId = Convert.ToInt32(locationId);
            }

            var companyId = _settingsService.Get("companyId");
            if (!string.IsNullOrEmpty(companyId))
            {
                CompanyId = Convert.ToInt32(companyId);
            }

            CurrentDate = DateTime.Now;
        }

        public int CompanyId { get; private set; }

        public void SelectCompany(int companyId)
        {
            CompanyId = companyId;
            // Ids are saved as strings, which the constructor parses back on the next start.
            _settingsService.Save("companyId", CompanyId.ToString());
        }

        public int LocationId { get; private set; }

        /// <summary>
        /// Only SelectLocation sets this, so after a restart LocationId is restored while Location
        /// stays null.
        /// </summary>
        public LocationModel Location { get; private set; }

        public void SelectLocation(LocationModel location)
        {
            Location = location;
            LocationId = location.Id;
            _settingsService.Save("locationId", LocationId.ToString());
        }

        public DateTime CurrentDate { get; set; }

        /// <summary>
        /// AddDays crosses month and year ends and keeps the time of day taken from DateTime.Now;
        /// calling Next then Back returns the same value.
        /// </summary>
        public DateTime Next()
        {
            CurrentDate = CurrentDate.AddDays(1);
            return CurrentDate;
        }

        public DateTime Back()
        {
            CurrentDate = CurrentDate.AddDays(-1);
            return CurrentDate;
        }
    }
}
