// Stand-in for NEST 2.x's mapping attributes (ElasticsearchType, String, Date, Boolean, Number, Nested) and FieldIndexOption.
namespace Nest
{
    using System;

    public enum FieldIndexOption
    {
        Analyzed,
        NotAnalyzed,
        No
    }

    /// <summary>The document type's name and the property that gives each document's id.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
    public class ElasticsearchTypeAttribute : Attribute
    {
        public string Name { get; set; }

        public string IdProperty { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public abstract class ElasticsearchPropertyAttribute : Attribute
    {
        protected ElasticsearchPropertyAttribute(string _type)
        {
            Type = _type;
        }

        /// <summary>The Elasticsearch field type this attribute maps to.</summary>
        public string Type { get; private set; }

        /// <summary>Left out of the mapping and of the indexed document.</summary>
        public bool Ignore { get; set; }
    }

    public class StringAttribute : ElasticsearchPropertyAttribute
    {
        public StringAttribute() : base("string") { Index = FieldIndexOption.Analyzed; }

        public FieldIndexOption Index { get; set; }
    }

    public class DateAttribute : ElasticsearchPropertyAttribute
    {
        public DateAttribute() : base("date") { }
    }

    public class BooleanAttribute : ElasticsearchPropertyAttribute
    {
        public BooleanAttribute() : base("boolean") { }
    }

    public class NumberAttribute : ElasticsearchPropertyAttribute
    {
        public NumberAttribute() : base("double") { }
    }

    public class NestedAttribute : ElasticsearchPropertyAttribute
    {
        public NestedAttribute() : base("nested") { }

        public bool IncludeInAll { get; set; }
    }
}
