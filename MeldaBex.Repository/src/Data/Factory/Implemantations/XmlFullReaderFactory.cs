/*
 * Hands out a whole-file XML reader bound to the given path, so a directory repository can build
 * one reader for each file it touches.
 */
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Repository.Data.Xml.Implemantations;
using MeldaBex.Repository.Data.Xml.Interfaces;

namespace MeldaBex.Repository.Data.Factory.Implemantations
{
    public class XmlFullReaderFactory<T> : IFactory<IXmlReader<T>, string>
        where T : class
    {
        public IXmlReader<T> Construct(string repositoryPath)
        {
            return new XmlFullReader<T>(repositoryPath);
        }
    }
}
