// Stand-in for the Facepunch.Steamworks namespace, which two scripts import but use nothing from.
namespace Facepunch.Steamworks
{
    internal static class Imported { }
}
