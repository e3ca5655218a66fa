// Stand-in for MaterialDesignThemes.Wpf (not served here): the icon kinds that the program names.
namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        TableTreeRemove
    }
}
