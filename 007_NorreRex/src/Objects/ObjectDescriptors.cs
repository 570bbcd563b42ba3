using System;

namespace NorreRex.Objects
{
    /// <summary>
    /// What a list shows for an object: up to eight descriptor strings taken from its answers,
    /// its primary and secondary image and its place in the order.
    /// </summary>
    [Serializable]
    public class ObjectDescriptors
    {
        public Guid? ImageGuid { get; set; }
        public Guid? SecondaryImageGuid { get; set; }
        public string ObjectDescriptor1 { get; set; }
        public string ObjectDescriptor2 { get; set; }
        public string ObjectDescriptor3 { get; set; }
        public string ObjectDescriptor4 { get; set; }
        public string ObjectDescriptor5 { get; set; }
        public string ObjectDescriptor6 { get; set; }
        public string ObjectDescriptor7 { get; set; }
        public string ObjectDescriptor8 { get; set; }
        public int? SequenceNumber { get; set; }
    }
}
