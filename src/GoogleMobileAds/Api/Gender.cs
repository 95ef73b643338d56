/*
 * Declares Gender: Unknown is 0, Male is 1 and Female is 2.
 */
namespace GoogleMobileAds.Api {
    public enum Gender {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
