// Stand-ins for TV platform SDK namespaces that game files import but use nothing from
// (CyberCloud and CyberCloud.UI in Platform.cs; CyberCloud.ApplicationEntry and com.ralvimex.proxy in
// GoldMainUITarget.cs and GoldManager.Data.cs; DordeTro.AlbeNo in MainLogic.cs). A C# namespace exists only
// while it holds a type, so each gets one empty internal marker class and nothing more.
namespace CyberCloud { internal static class NamespaceMarker { } }
namespace CyberCloud.UI { internal static class NamespaceMarker { } }
namespace CyberCloud.ApplicationEntry { internal static class NamespaceMarker { } }
namespace com.ralvimex.proxy { internal static class NamespaceMarker { } }
namespace DordeTro.AlbeNo { internal static class NamespaceMarker { } }
