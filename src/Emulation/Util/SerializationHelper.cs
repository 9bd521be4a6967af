using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Drarevan.Emulation.Util
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Creates a deep copy of the specified object.
        /// </summary>
        /// <remarks>
        /// Do not user the target type as your template, you *MUST* use object as your template,
        /// no matter what type of object you will be cloning.
        /// </remarks>
        /// <param name="obj">The object to copy.</param>
        public static object Clone(object obj)
        {
            if (!obj.GetType().IsSerializable) 
            {
                throw new Exception();
            }
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();

                bf.Serialize(ms, obj);
                // Serialize leaves the stream at its end. Rewinding lets Deserialize read the data
                // back from the start.
                ms.Seek(0, SeekOrigin.Begin);
                obj = bf.Deserialize(ms);
            }

            return obj;
        }
    }
}
