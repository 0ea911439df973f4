/*
 * Walks one Language entity through change tracking, edit rollback, binary serialization, its
 * class descriptor and SQL generation, printing each result. The steps build on each other: the
 * query takes its table name from the descriptor and one of its IDs from the entity.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Ultima.ClassDescriptors;
using Ultima.Collections;
using Ultima.Metadata;
using Ultima.Reporting;
using Ultima.Reporting.SqlGenerating;

namespace Ultima.Example
{
    /// <summary>
    /// Creates and edits a metadata entity, rolls an edit back, round-trips the entity through
    /// serialization, prints its descriptor's caption and renders a SQL query over its table.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var language = new Language { ID = 3, Name = "German", Caption = "Deutsch" };
            language.AcceptChanges();
            // The handler is attached after the object initializer has run, so only the
            // assignments below are printed.
            language.PropertyChanged += (sender, e) => Console.WriteLine("  changed: " + e.PropertyName);
            Console.WriteLine("Created:     {0} (ID {1}, caption {2})", language, language.ID, language.Caption);

            language.Caption = "German language";
            Console.WriteLine("Edited:      caption {0}, changed {1}", language.Caption, language.IsChanged);

            // Name is changed between BeginEdit and CancelEdit, so the next line shows the name as
            // it stands after the edit is cancelled.
            language.BeginEdit();
            language.Name = "Deutsch";
            language.CancelEdit();
            Console.WriteLine("Rolled back: name {0} (edit cancelled)", language.Name);

            var formatter = new BinaryFormatter();
            Language copy;
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, language);
                Console.WriteLine("Serialized:  {0} bytes", stream.Length);
                // Serialize leaves the stream at its end, and Deserialize reads from the current
                // position, so the stream is rewound first.
                stream.Position = 0;
                copy = (Language)formatter.Deserialize(stream);
            }
            Console.WriteLine("Round trip:  {0}, caption {1}, equal {2}, changed {3}", copy, copy.Caption, copy.Equals(language), copy.IsCaptionChanged);

            // The descriptor is obtained from the type alone, not from an instance, and its
            // TableName feeds the FROM expression below.
            var descriptor = ClassDescriptor.For<Language>();
            Console.WriteLine("Descriptor:  caption \"{0}\", table {1}", descriptor.Caption, descriptor.TableName);

            var query = new SqlQuery
            {
                FromExpression = new FromExpression { TableName = descriptor.TableName },
                FromAlias = "l",
            };
            query.SelectColumnExpressions.Add(new SelectExpression { TableAlias = "l", Column = "ID" });
            query.SelectColumnExpressions.Add(new SelectExpression { TableAlias = "l", Column = "CAPTION", ColumnAlias = "Caption" });
            // The ID list holds the language's ID, 3, and the value 5.
            query.AddWhereExpression("l", "ID", ValueCondition.InList, new IDList(new long[] { language.ID, 5 }));
            // This overload takes no value, since the condition needs none.
            query.AddWhereExpression("l", "ICON", ValueCondition.IsNotNull);
            query.OrderByExpressions.Add(new OrderExpression { TableAlias = "l", Column = "NAME" });
            Console.WriteLine("Query:");
            // WriteLine(object) prints the query through its ToString.
            Console.WriteLine(query);
            foreach (var parameter in query.Parameters)
                Console.WriteLine("  :{0} = {1}", parameter.ParameterName, parameter.Value);
        }
    }
}
