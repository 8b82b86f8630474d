/*
 * Serializes an object to XML, either into a file or into a returned string. Each method first
 * builds an XmlSerializer, and only if that succeeds passes the object and serializer to the
 * shared SerializationUtils serializer. If building the serializer fails, the failure is recorded
 * with GlobalErrorHandler and a localized error is shown, and nothing is written.
 */
using System.Text;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Runtime.InteropServices;
using MeldaBex.Utilities.SerializationUtils;
using Ac;
using Autodesk.Revit.UI;
using Ac.Mui;

namespace MeldaBex.Revit.Extentions.Utilities
{
	public class Serializer
	{
        public static void SerializeXml(object oSerializationObject, string sFileName)
        {
            XmlSerializer oXmlSerializer = null;
            try
            {
                // The serializer is built for the runtime type, so a derived object is mapped by
                // its own type. A null object throws NullReferenceException here, which the filter
                // below does not catch.
                oXmlSerializer = new XmlSerializer(oSerializationObject.GetType());
            }
            catch (System.Exception eSerializer) when (eSerializer is ExternalException || eSerializer is System.InvalidOperationException)
            {
                GlobalErrorHandler.SetLastSerializationError();
                MessageBoxUtilities.ShowTextError(Localization.GetString("message055"));
                // Returning here skips the file write entirely.
                return;
            }
            MeldaBex.Utilities.SerializationUtils.Serializer.SerializeXMLToFile(oSerializationObject, sFileName, oXmlSerializer);
        }

        public static string SerializeXml(object oSerializationObject)
        {
            XmlSerializer oXmlSerializer = null;
            try
            {
                oXmlSerializer = new XmlSerializer(oSerializationObject.GetType());
            }
            catch (System.Exception eSerializer) when (eSerializer is ExternalException || eSerializer is System.InvalidOperationException)
            {
                GlobalErrorHandler.SetLastSerializationError();
                MessageBoxUtilities.ShowTextError(Localization.GetString("message055"));
                // No exception reaches the caller, so an empty string is the only sign of failure.
                return string.Empty;
            }
            return MeldaBex.Utilities.SerializationUtils.Serializer.SerializeXmlToString(oSerializationObject, oXmlSerializer);
        }
        public static string SerializeXml<T>(object oSerializationObject)
        {
            XmlSerializer oXmlSerializer = null;
            try
            {
                // This overload builds the serializer from T rather than the object's runtime
                // type, so the argument is written with T's mapping.
                oXmlSerializer = new XmlSerializer(typeof(T));
            }
            catch (System.Exception eSerializer) when (eSerializer is ExternalException || eSerializer is System.InvalidOperationException)
            {
                GlobalErrorHandler.SetLastSerializationError();
                MessageBoxUtilities.ShowTextError(Localization.GetString("message055"));
                return string.Empty;
            }
            return MeldaBex.Utilities.SerializationUtils.Serializer.SerializeXmlToString(oSerializationObject, oXmlSerializer);
        }
	}	
}
