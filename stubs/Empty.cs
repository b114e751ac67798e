// Empty stand-ins for namespaces the scripts import but use nothing from: Unity's UI, JsonFx and
// DorsaNex. Each holds one placeholder type so that the namespace exists.
namespace UnityEngine.UI {
	internal class Placeholder {}
}

namespace JsonFx.Json {
	internal class Placeholder {}
}

namespace DorsaNex {
	internal class Placeholder {}
}
