/*
 * Contract for writing an object to a file path and reading a typed object back from one.
 */
namespace SaveGameFree
{
    /// <summary>
    /// Serializable Interface
    /// </summary>
    public interface ISerializer
    {
        void Serialize(object obj, string filePath);
        T Deserialize<T>(string filePath);
    }
}
