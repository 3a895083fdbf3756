/*
 * Declares converting an object to a string and loading it back from one.
 */
namespace CysaDex.Core.Database
{
    public interface Serializable
    {
        string Serialize();
        void Deserialize(string serializedObject);
    }
}
