// Stand-in of the ExtendingAPI namespace that the scripts name and use nothing of. A namespace with no type is not seen from another assembly, so it holds an empty internal class.
namespace ExtendingAPI { internal static class Vacio { } }
