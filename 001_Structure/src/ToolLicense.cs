// The licence check of the tools. The scheme of the licence keys (how a key names its licensee,
// its features and its languages) is not part of this code, so no key can be read: every key,
// and no key, grants no feature, names no licensee and allows no extra language. There is no key
// and no way around the check here.
using System.Collections.Generic;

namespace Structure
{
    public static class ToolLicense
    {
        public static bool HasLicenseFeature(string licenseKey, LicenseFeatures1 feature)
        {
            return false;
        }

        /// <summary>
        /// The licensee named by the key; empty when there is none.
        /// </summary>
        public static string GetLicensee(string licenseKey)
        {
            return string.Empty;
        }

        /// <summary>
        /// The ids of the languages the key allows besides the default.
        /// </summary>
        public static List<int> GetLicenseLanguages(string licenseKey)
        {
            return new List<int>();
        }
    }
}
