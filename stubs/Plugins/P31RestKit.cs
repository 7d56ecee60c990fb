// Stand-in for the Prime31 P31RestKit namespace: the game imports it but uses nothing from it.
namespace P31RestKit
{
    // Keeps namespace P31RestKit in existence.
    internal static class NamespaceMarker { }
}
