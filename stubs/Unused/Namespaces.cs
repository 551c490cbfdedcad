// Stand-ins for DOTween (DG.Tweening), HOTween (Holoville.HOTween) and the DYApiForUnity ad SDK:
// the scripts only import their namespaces and use nothing in them. A namespace exists in a
// referenced assembly only through a type, so each holds one empty internal class.
namespace DG.Tweening { internal static class Unused { } }
namespace Holoville.HOTween { internal static class Unused { } }
namespace DYApiForUnity { internal static class Unused { } }
namespace DYApiForUnity.InterstitialInterface { internal static class Unused { } }
namespace DYApiForUnity.MediaMovieInterface { internal static class Unused { } }
namespace DYApiForUnity.MediaOfferInterface { internal static class Unused { } }
namespace DYApiForUnity.MovieInterface { internal static class Unused { } }
