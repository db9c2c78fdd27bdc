// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Ribbon). Nothing of the ribbon is used;
// the program only names the namespace, and a namespace reaches other assemblies only through a type in it.
namespace ComponentFactory.Krypton.Ribbon
{
    internal static class RibbonNamespace
    {
    }
}
