using System.ComponentModel;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel
{
    /// <summary>
    /// Model object with a typed parent. The parent is saved with the object, so values that only
    /// the serializer restores still know their owner after a load.
    /// </summary>
    [DataContract]
    public class ObjectWithParent<P> : NotifierObject, IObjectWithParent<P>, IParentTester
    {
        private P _parent;

        [DataMember(IsRequired = false)]
        [Browsable(false)]
        public P Parent
        {
            get => _parent;
            set
            {
                if (!Equals(value, _parent))
                {
                    _parent = value;
                    OnPropertyChanged("Parent");
                }
            }
        }

        /// <summary>
        /// Drag and drop asks this before an object is moved under a new parent.
        /// </summary>
        public bool CanBeParent(object possibleParent)
        {
            return possibleParent is P;
        }
    }
}
