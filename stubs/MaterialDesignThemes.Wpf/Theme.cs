// Stand-in for the MaterialDesignThemes.Wpf / MaterialDesignColors packages (not served here): the type
// MaterialDesignThemes.Wpf.Theme and the namespaces MaterialDesignColors.Recommended and
// MaterialDesignColors.ColorManipulation, which the code imports without using anything from them.
namespace MaterialDesignThemes.Wpf
{
    public static class Theme
    {
    }
}

namespace MaterialDesignColors.Recommended
{
    internal static class NamespaceMarker
    {
    }
}

namespace MaterialDesignColors.ColorManipulation
{
    internal static class NamespaceMarker
    {
    }
}
