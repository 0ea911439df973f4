// Stand-in for SQL Server Compact and its EF6 provider: the provider manifest, mapping EF's primitive
// types to the PostgreSQL store types of ProviderManifest.xml and back.
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace System.Data.SqlServerCe
{
    public class PostgresProviderManifest : DbXmlEnabledProviderManifest
    {
        public PostgresProviderManifest()
            : base(XmlReader.Create(typeof(PostgresProviderManifest).Assembly.GetManifestResourceStream("System.Data.SqlServerCe.ProviderManifest.xml")))
        {
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information type throws in this stub, unlike the SQL Server Compact provider,
            // which returns its store schema definition and mapping.
            throw new NotSupportedException("No store schema information: " + informationType);
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edmType = StoreTypeNameToEdmPrimitiveType[storeType.EdmType.Name];
            switch (storeType.EdmType.Name)
            {
                case "varchar":
                    return TypeUsage.CreateStringTypeUsage(edmType, true, false, (int)storeType.Facets[MaxLengthFacetName].Value);
                case "text":
                    return TypeUsage.CreateStringTypeUsage(edmType, true, false);
                case "bytea":
                    return TypeUsage.CreateBinaryTypeUsage(edmType, false);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edmType);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var primitive = edmType.EdmType as PrimitiveType;
            switch (primitive?.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Int32:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int4"]);
                case PrimitiveTypeKind.String:
                    Facet maxLength;
                    if (edmType.Facets.TryGetValue(MaxLengthFacetName, false, out maxLength) && !maxLength.IsUnbounded && maxLength.Value != null)
                    {
                        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], true, false, (int)maxLength.Value);
                    }
                    return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["text"], true, false);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["bytea"], false);
                // Other kinds throw here, while the SQL Server Compact provider maps them to store
                // types.
                default:
                    throw new NotSupportedException("No PostgreSQL type for " + edmType.EdmType.Name);
            }
        }
    }
}
