using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BattleTech.Common.Utility
{
    /// <summary>
    /// A country and the numeric region code that names its matchmaking channel.
    /// </summary>
    public class CountryInfo
    {
        public string Name { get; set; }
        public string IsoCode { get; set; }
        public string RegionCode { get; set; }

        private static List<CountryInfo> _countries;

        /// <summary>
        /// The countries the runtime knows, each with the region's GeoId as its code.
        /// </summary>
        public static List<CountryInfo> GetCountryInfo()
        {
            if (_countries == null)
            {
                _countries = new List<CountryInfo>();
                foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                {
                    RegionInfo region;
                    try { region = new RegionInfo(culture.Name); }
                    catch (System.ArgumentException) { continue; }
                    if (_countries.Any(c => c.IsoCode == region.TwoLetterISORegionName))
                        continue;
                    _countries.Add(new CountryInfo { Name = region.EnglishName, IsoCode = region.TwoLetterISORegionName, RegionCode = region.GeoId.ToString() });
                }
            }
            return _countries;
        }
    }
}
