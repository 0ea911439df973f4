/*
 * Column definition that writes its name, caption and data type through UltimaSerializer with the
 * shared context, and reads them back in the same order. The two methods must stay in step: a
 * field added to one has to be added at the same position in the other, or every later value is
 * read into the wrong member.
 */
namespace Ultima
{
    using System;
    using System.IO;

    using Ultima.Serialization;

    /// <summary>
    /// A column of a <see cref="SlimTable"/>: its name, optional caption and value type.
    /// </summary>
    public class SlimColumn : IUltimaSerializable
    {
        public string Name { get; set; }

        public string Caption { get; set; }

        public Type DataType { get; set; }

        public void Serialize(BinaryWriter writer, UltimaSerializationContext context)
        {
            UltimaSerializer.Write(writer, this.Name, context);
            UltimaSerializer.Write(writer, this.Caption, context);
            UltimaSerializer.Write(writer, this.DataType, context);
        }

        public void Deserialize(BinaryReader reader, UltimaSerializationContext context)
        {
            this.Name = UltimaSerializer.Read<string>(reader, context);
            this.Caption = UltimaSerializer.Read<string>(reader, context);
            this.DataType = UltimaSerializer.Read<Type>(reader, context);
        }
    }
}
