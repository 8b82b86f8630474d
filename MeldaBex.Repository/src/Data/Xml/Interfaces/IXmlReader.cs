/*
 * Contract for reading and writing one T at a location bound beforehand.
 */
namespace MeldaBex.Repository.Data.Xml.Interfaces
{
    public interface IXmlReader<T>
    {
        T DeserializeItem();
        bool SerializeItem(T item);
    }
}
