// Stand-in of Unity's namespaces that the scripts name and use nothing of. A namespace with no type is not seen from another assembly, so each holds an empty internal class.
namespace UnityEngine.UI { internal static class Vacio { } }
namespace UnityEngine.Events { internal static class Vacio { } }
namespace UnityEngine.Networking { internal static class Vacio { } }
namespace UnityEngine.SceneManagement { internal static class Vacio { } }
