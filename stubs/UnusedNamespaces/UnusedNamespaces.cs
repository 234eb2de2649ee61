// Stand-in for the outside namespaces that 002_Ships/src imports with `using` and never uses (asset
// packages absent from the sources, and UnityEngine sub-namespaces no other stand-in declares): no
// symbol of any of them is referenced, but `using` needs the namespace to exist, and a namespace
// exists in an assembly only through a type, so each holds one internal, empty placeholder.

namespace strange.extensions.command.impl
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.context.api
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.mediation.impl
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.pool.api
{
	internal static class NamespaceMarker
	{
	}
}

namespace strange.extensions.signal.impl
{
	internal static class NamespaceMarker
	{
	}
}

namespace DamageNumbersPro
{
	internal static class NamespaceMarker
	{
	}
}

namespace DarkTonic.MasterAudio
{
	internal static class NamespaceMarker
	{
	}
}

namespace I2.Loc
{
	internal static class NamespaceMarker
	{
	}
}

namespace SimpleSRP
{
	internal static class NamespaceMarker
	{
	}
}

namespace KVNVisualNovel
{
	internal static class NamespaceMarker
	{
	}
}

namespace com.ootii.Messages
{
	internal static class NamespaceMarker
	{
	}
}

namespace Zenject
{
	internal static class NamespaceMarker
	{
	}
}

namespace ModestTree
{
	internal static class NamespaceMarker
	{
	}
}

namespace ModestTree.Util
{
	internal static class NamespaceMarker
	{
	}
}

namespace ZUIP.Singletons
{
	internal static class NamespaceMarker
	{
	}
}

namespace Lean.Pool
{
	internal static class NamespaceMarker
	{
	}
}

namespace MPUIKIT
{
	internal static class NamespaceMarker
	{
	}
}

namespace SgLib
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Serialization
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Scripting
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Networking
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.Playables
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.PostProcessing
{
	internal static class NamespaceMarker
	{
	}
}
