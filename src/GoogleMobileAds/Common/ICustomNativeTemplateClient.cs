/*
 * Declares a custom native template client that exposes the template id, asset names, text and
 * image bytes by key, and click and impression reporting.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common {
    public interface ICustomNativeTemplateClient {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
