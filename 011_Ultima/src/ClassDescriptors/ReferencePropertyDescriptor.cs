/*
 * Describes a property that refers to another class descriptor and writes C# initializer code that
 * rebuilds it. The target is fetched through the GetClassDescriptor delegate each time
 * ClassDescriptor is read, so equality checks and code generation both call that delegate.
 * Equality compares texts plus the target's Guid and Name.
 */
using System;
using System.Collections.Generic;
using Ultima.Entities;

namespace Ultima.ClassDescriptors
{
    [Serializable]
    public class ReferencePropertyDescriptor : BaseDescriptor, IReferencePropertyDescriptor
    {
        public string Type { get; set; }
        public string ThisKey { get; set; }
        public bool IsAssociation
        {
            get
            {
                // Null, empty or whitespace-only keys give false.
                return !string.IsNullOrWhiteSpace(this.ThisKey);
            }
        }

        public IClassDescriptor ClassDescriptor
        {
            get
            {
                // Returns null when no delegate has been set.
                return this.GetClassDescriptor?.Invoke();
            }
        }
        
        public Func<IClassDescriptor> GetClassDescriptor { get; set; }

        public override int GetHashCode()
        {
            var cmp = EqualityComparer<string>.Default;
            int hash = 36984440;
            // The default comparer gives 0 for a null string, which leaves the hash unchanged.
            // Hashing only fields that Equals also compares keeps equal objects on equal hashes.
            hash ^= cmp.GetHashCode(Type);
            hash ^= cmp.GetHashCode(Name);
            hash ^= cmp.GetHashCode(ThisKey);
            return hash;
        }

        public override bool Equals(object obj)
        {
            ReferencePropertyDescriptor other = obj as ReferencePropertyDescriptor;
            if (other == null)
                return false;
            if (other.Name != this.Name || other.Caption != this.Caption || other.Comments != this.Comments)
                return false;
            if (other.Type != this.Type || other.ThisKey != this.ThisKey)
                return false;
            // Both targets must be null or both non-null; only then can their Guid and Name be
            // compared below.
            if (!(this.ClassDescriptor == null == (other.ClassDescriptor == null)))
                return false;
            if (this.ClassDescriptor != null)
            {
                if (other.ClassDescriptor.Guid != this.ClassDescriptor.Guid ||
                    other.ClassDescriptor.Name != this.ClassDescriptor.Name)
                    return false;
            }
            return true;
        }

        public override void GenerateInitializerCode(CodeGenerationHelper gen)
        {
            // The emitted lambda names the target type's StaticClassDescriptor, so the target is
            // looked up only when the delegate runs.
            var getClassDescriptorExpression = this.ClassDescriptor == null ? "null" : this.ClassDescriptor.Name + ".StaticClassDescriptor";

            gen.AppendLine("new ReferencePropertyDescriptor")
                .AppendLine("{{")
                .Indent()
                .AppendLine("Name = {0},", gen.WrapString(this.Name))
                .AppendLine("Caption = {0},", gen.WrapLocalizedString(this.Caption, this.Name))
                .AppendLine("Type = {0},", gen.WrapString(this.Type))
                .AppendLine("ThisKey = {0},", gen.WrapString(this.ThisKey))
                .AppendLine("Comments = {0},", gen.WrapString(this.Comments))
                .AppendLine("GetClassDescriptor = () => {0},", getClassDescriptorExpression)
                .Dedent()
                .AppendLine("}},");
        }
    }
}
