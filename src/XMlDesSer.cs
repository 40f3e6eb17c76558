/*
 * Turns XML text into an object of type T through XmlSerializer; malformed XML makes Deserialize
 * throw an InvalidOperationException.
 */
using System.IO;
using System.Xml.Serialization;

public class XMlDesSer
{
    //把xml文本反序列化成对象
    public static T XmlDeserialize<T>(string xml)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(xml))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
