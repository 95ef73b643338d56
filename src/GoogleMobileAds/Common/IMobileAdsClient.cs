/*
 * Declares a client that takes an app id on initialization and sets volume, mute and iOS
 * background pause.
 */
namespace GoogleMobileAds.Common {
    public interface IMobileAdsClient {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
