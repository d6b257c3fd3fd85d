// Stand-in for Unity namespaces that the game's code names only in a `using`: each needs a type to exist.
namespace UnityEngine.Networking { internal class NamespacePlaceholder { } }
namespace UnityEngine.EventSystems { internal class NamespacePlaceholder { } }
namespace UnityEngineInternal { internal class NamespacePlaceholder { } }
namespace UnityStandardAssets.ImageEffects { internal class NamespacePlaceholder { } }
