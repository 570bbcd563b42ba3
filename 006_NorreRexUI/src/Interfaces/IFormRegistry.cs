/*
 * Pairs loading and saving of a form's size and location.
 */
namespace NorreRex.UI.Interfaces
{
    public interface IFormRegistry
    {
        void LoadFormSizeLocation();
        void SaveFormSizeLocation();
    }
}
