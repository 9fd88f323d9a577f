/*
 * Converts between JSON text and objects with DataContractJsonSerializer, passing UTF-8 bytes
 * through a memory stream both ways. parse takes the target type as a type argument. stringify
 * picks its serializer from the object's runtime type.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;

namespace com.calmenex.syririo.client.Common
{
    class JSONSerializer
    {
        public static T parse<T> (string jsonString)
        {
            using (MemoryStream inputStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString))) 
            {
                DataContractJsonSerializer djr = new DataContractJsonSerializer(typeof(T));
                Object obj = djr.ReadObject(inputStream);
                return (T)obj;
            }
        }

        public static string stringify(object jsonObject)
        {
            using (MemoryStream outputStream = new MemoryStream()) 
            {
                new DataContractJsonSerializer(jsonObject.GetType()).WriteObject(outputStream, jsonObject);
                return Encoding.UTF8.GetString(outputStream.ToArray());
            }
        }
    }
}
