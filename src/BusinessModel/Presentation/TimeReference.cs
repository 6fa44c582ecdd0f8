using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Period a coordinate refers to: the start or end instant, moved by Offset periods; written
    /// as the timeReference element of the rendering linkbase.
    /// </summary>
    [DataContract]
    public class TimeReference
    {
        [DataMember]
        public Instant Instant { get; set; }

        [DataMember]
        public int Offset { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Instant, Offset);
        }
    }
}
