/*
 * Declares NativeAdType, whose only member, CustomTemplate, equals 0.
 */
namespace GoogleMobileAds.Api {
    public enum NativeAdType {
        CustomTemplate = 0,
    }
}
