/*
 * Settable name, visibility, pin and priority values for one category.
 */
namespace KillerService
{
    public interface ICategoryInfo
    {
        string Name { get; set; }
        bool Hidden { get; set; }
        bool Pinned { get; set; }
        int Priority { get; set; }
    };
}
