// Stand-in for the Google Mobile Ads SDK: only the names the game's two event-argument files use.
// A namespace reaches another assembly only through a type, hence the empty internal ones.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}

namespace GoogleMobileAds.Common
{
    internal class Placeholder
    {
    }
}

namespace GoogleMobileAds.Api.Mediation
{
    internal class Placeholder
    {
    }
}
