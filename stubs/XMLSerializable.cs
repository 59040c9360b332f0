// Stand-in for the shared utility library's XML base type, written from this program's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Solvimex.Utility.BaseType
{
    /// <summary>
    /// Saves and loads T as XML. KnownTypes lists the derived types that may stand in T's members.
    /// </summary>
    public abstract class XMLSerializable<T>
    {
        public static readonly List<Type> KnownTypes = new List<Type>();

        private static XmlSerializer Serializer
        {
            get { return new XmlSerializer(typeof(T), KnownTypes.ToArray()); }
        }

        public static T LoadFromXMLFile(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (T)Serializer.Deserialize(stream);
            }
        }

        public void SaveToXMLFile(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                Serializer.Serialize(stream, this);
            }
        }
    }
}
