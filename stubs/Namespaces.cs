// Stand-in: namespaces that the scripts name only in `using` lines (Spine, DDebug, Manager,
// Game Framework, Doozy events); nothing in them is called.
namespace Spine.Unity { }
namespace DDebug { }
namespace Manager { }
namespace GameFramework.Event { }
namespace Doozy.Engine.Events { }
namespace UnityGameFramework.Runtime { }
