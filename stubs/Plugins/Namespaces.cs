// Stand-in: namespaces that the game's files name in a `using` line but take nothing from.
// Their plug-ins are not part of this project; each holds one internal placeholder, since a namespace with no type does not reach another assembly, so that the `using` lines resolve.
namespace referrence { internal static class referrenceNamespace { } }
namespace SEH_NOAH { internal static class SEH_NOAHNamespace { } }
namespace Brinolia { internal static class BrinoliaNamespace { } }
namespace Ambition { internal static class AmbitionNamespace { } }
namespace SGameEnum { internal static class SGameEnumNamespace { } }
