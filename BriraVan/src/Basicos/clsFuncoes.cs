/*
 * Static helpers with no shared state: UTF-8 text to Base64, picking a free file path, and turning
 * an XML string into an object of a chosen type.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace BriraVan.Basicos
{
    public class clsFuncoes
    {
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Returns the path unchanged if no file exists there. Otherwise it tries name(1).ext,
        /// name(2).ext and so on in the same folder until one is free; with report.xml and
        /// report(1).xml taken, it returns report(2).xml.
        /// </summary>
        public static string RetornaNomeArquivoSemSobrescrever(string path)
        {
            var pasta = Path.GetDirectoryName(path);
            var nomefile = Path.GetFileNameWithoutExtension(path);
            var extFile = Path.GetExtension(path);
            var counter = 1;
            while (true)
            {
                if (!System.IO.File.Exists(path))
                {
                     return path;
                }
                path = Path.Combine(pasta, string.Format("{0}({1}){2}", nomefile, counter, extFile));
                counter++;
            }
        }

        public static T ParseXmlToObject<T>(string xml)
        {
            var objout = default(T);

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the text is
            // loaded.
            xmlDoc.XmlResolver = null;
            xmlDoc.PreserveWhitespace = false;
            xmlDoc.LoadXml(xml);

            using (TextReader reader = new StringReader(xmlDoc.InnerXml))
            {
                try
                {
                    // Mismatches from XmlSerializer raise InvalidOperationException, which is
                    // swallowed here, so the result is default(T) (null for classes). Malformed
                    // XML still throws from LoadXml.
                    objout = (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
                }
                catch (InvalidOperationException)
                {
                }
            }

            return objout;
        }
    }
}
