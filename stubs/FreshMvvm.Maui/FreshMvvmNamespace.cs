// Stand-in for the FreshMvvm.Maui library: its assembly also has the namespace FreshMvvm, which app
// files import without using anything from it; this empty type makes that namespace exist.
namespace FreshMvvm
{
    public static class FreshMvvmNamespace
    {
    }
}
