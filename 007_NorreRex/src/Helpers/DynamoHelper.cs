/*
 * DynamoDB property converters for the object persistence model: one stores bools, and the other
 * round-trips a List<T> through Json.NET and DynamoDB documents.
 */
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.DocumentModel;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NorreRex.Helpers
{
    public static class DynamoHelper
    {
        public class BoolConverter : IPropertyConverter
        {
            public DynamoDBEntry ToEntry(object value)
            {
                // Any value that is not a bool, null included, is stored as false.
                bool dest = false;
                if(value is bool)
                {
                    dest = (bool) value;
                }
                DynamoDBEntry bo = new DynamoDBBool(dest);
                return bo;
            }

            public object FromEntry(DynamoDBEntry entry)
            {
                return entry.AsBoolean();
            }
        }

        public class ListConverter<T> : IPropertyConverter
        {
            public DynamoDBEntry ToEntry(object value)
            {
                List<T> list = value as List<T>;
                if (list == null)
                {
                    // Input that is not a List<T> yields null rather than an empty DynamoDB list.
                    return null;
                }
                DynamoDBList resultList = new DynamoDBList();
                foreach (var item in list)
                {
                    // Each item is serialized with Json.NET's default settings and then parsed
                    // into a Document, so items are stored as maps.
                    resultList.Add((DynamoDBEntry)Document.FromJson(JsonConvert.SerializeObject(item)));
                }
                return resultList;
            }
            public object FromEntry(DynamoDBEntry _entry)
            {
                DynamoDBList entry = _entry as DynamoDBList;
                if (entry == null)
                {
                    // An entry that is not a DynamoDB list reads back as null.
                    return null;
                }
                List<T> list = new List<T>();
                foreach (Document dec in entry.AsListOfDocument())
                {
                    // This mirrors ToEntry: each document goes back to JSON and Json.NET rebuilds
                    // a T from it.
                    list.Add(JsonConvert.DeserializeObject<T>(dec.ToJson()));
                }
                return list;
            }
        }
    }
}
