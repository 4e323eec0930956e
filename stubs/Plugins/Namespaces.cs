// Stand-in for outside libraries whose namespaces only dead `using` lines name (PureMVC, XLua, LuaFramework, Vectrosity, ...): each namespace holds one internal marker class, since a namespace with no type does not reach other assemblies.
namespace PureMVC.Interfaces { internal static class NamespaceMarker { } }
namespace XLua { internal static class NamespaceMarker { } }
namespace LuaFramework { internal static class NamespaceMarker { } }
namespace Vectrosity { internal static class NamespaceMarker { } }
namespace SprotoType { internal static class NamespaceMarker { } }
namespace Nirvana { internal static class NamespaceMarker { } }
namespace Module.HollysWood { internal static class NamespaceMarker { } }
namespace QFsm { internal static class NamespaceMarker { } }
namespace TMSpace { internal static class NamespaceMarker { } }
namespace GODLogin { internal static class NamespaceMarker { } }
namespace GODLogin.Protocol { internal static class NamespaceMarker { } }
namespace ToSimpleWrap { internal static class NamespaceMarker { } }
namespace AssetBundles { internal static class NamespaceMarker { } }
namespace TDGA { internal static class NamespaceMarker { } }
