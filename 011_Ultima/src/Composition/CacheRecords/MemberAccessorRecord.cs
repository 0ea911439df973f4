/*
 * Captures a reflected member's kind and name as XML attributes, so the member can be stored
 * without its MemberInfo.
 */
using System.Reflection;
using System.Xml.Serialization;
namespace Ultima.Composition.CacheRecords
{
    [System.Serializable]
    public class MemberAccessorRecord
    {
        private MemberTypes memberType;
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the record before it sets
        /// the properties.
        /// </summary>
        public MemberAccessorRecord()
        {
        }

        public MemberAccessorRecord(MemberInfo mi)
        {
            MemberType = mi.MemberType;
            Name = mi.Name;
        }

        [XmlAttribute]
        public MemberTypes MemberType
        {
            get {return memberType;}
            set {memberType = value;}
        }

        private string name;
        [XmlAttribute]
        public string Name
        {
            get {return name;}
            set {name = value;}
        }
    }
}
