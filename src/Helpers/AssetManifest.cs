/*
 * Read-only lookup over a string-to-string dictionary supplied at construction.
 */
using System.Collections.Generic;

namespace MobileHealthFund.Web.Helpers
{
    public class AssetManifest
    {
        private Dictionary<string, string> Manifest { get; }

        public AssetManifest(Dictionary<string, string> manifest)
        {
            Manifest = manifest;
        }
        public string Get(string key)
        {
            // A null key yields null; a missing key throws KeyNotFoundException.
            return key == null ? null : Manifest[key];
        }
    }
}
