// Stand-in for the Scut network client library: namespaces the game's files import but take nothing
// from. Each holds one namespace marker type so that the using directives resolve.
namespace ZyGames.Framework.Common.Security
{
    // Namespace marker.
    internal static class NamespaceMarker { }
}

namespace ZyGames.Framework.Game.Contract
{
    // Namespace marker.
    internal static class NamespaceMarker { }
}

namespace Message
{
    // Namespace marker.
    internal static class NamespaceMarker { }
}

namespace Request
{
    // Namespace marker.
    internal static class NamespaceMarker { }
}
