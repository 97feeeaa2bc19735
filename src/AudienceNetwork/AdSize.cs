/*
 * Ad view sizes; each name gives the format and its height.
 */
namespace AudienceNetwork
{
    public enum AdSize {

        // Banner Sizes
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250
    }
}
