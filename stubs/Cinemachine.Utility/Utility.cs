// Stand-in for Cinemachine.Utility: its namespace is imported; nothing of it is read.
namespace Cinemachine.Utility
{
    internal static class UnityVectorExtensions { }
}
