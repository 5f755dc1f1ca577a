// Stand-in for Unity's engine: namespaces that the app's scripts import and use nothing from. A
// namespace exists in an assembly only through a type, so each holds an internal marker.
namespace UnityEngine.SceneManagement
{
	internal static class Marker
	{
	}
}

namespace UnityEngine.Accessibility
{
	internal static class Marker
	{
	}
}

namespace UnityEngine.Serialization
{
	internal static class Marker
	{
	}
}

namespace UnityEngine.PlayerLoop
{
	internal static class Marker
	{
	}
}

namespace TMPro
{
	internal static class Marker
	{
	}
}
