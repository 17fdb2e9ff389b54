// Stand-ins that only let `using UnityEngine.Assertions;` and `using GoogleMobileAds.Common;` resolve (nothing in them is called).
namespace UnityEngine.Assertions
{
    public static class Assert { }
}

namespace GoogleMobileAds.Common
{
    public static class Utils { }
}
