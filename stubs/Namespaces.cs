// Stands in for third-party libraries that src only names in `using` directives: no type of theirs
// is used, but `using X;` compiles only if namespace X exists in a referenced assembly, and a
// namespace exists only through a type declared in it. So each gets one empty marker type here.

namespace AlroliaUnityTool
{
    /// <summary>Marks the namespace (the VR head SDK's Unity tools); BFSwitchComponent.cs imports it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>Marks the namespace (DOTween's path plugin); BFSideLine.cs imports it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace LobLib
{
    /// <summary>Marks the namespace; the detail view actions import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace Mogo.Util
{
    /// <summary>Marks the namespace; Test.cs and VideoPlayerManager.cs import it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace SimpleJSON
{
    /// <summary>Marks the namespace (the SimpleJSON parser); GALVETIXViewManager.cs imports it.</summary>
    internal static class NamespaceMarker
    {
    }
}

namespace MobileMovieLibrary.Actions
{
    /// <summary>Marks the namespace (a movie playback plug-in); VideoPlayerView.cs imports it.</summary>
    internal static class NamespaceMarker
    {
    }
}
