/*
 * Base for statement types that stores the output file name and target namespace of the rendering
 * linkbase. It raises change notifications through the inherited OnPropertyChanged only when a
 * value actually changes.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class Statement : NotifierObject
    {
        private string _targetNamespace;
        /// <summary>
        /// Protected so derived types can set the file name directly, which bypasses the change
        /// notification.
        /// </summary>
        protected string _targetFileName;
        [DataMember]
        [Description("File name for the current statement rendering linkbase")]
        public string TargetFileName
        {
            get => _targetFileName;
            set
            {
                if (value != _targetFileName)
                {
                    _targetFileName = value;
                    OnPropertyChanged("TargetFileName");
                }
            }
        }

        /// <summary>
        /// Not required, so serialized data lacking a target namespace still loads and leaves it
        /// null.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Target namespace for the rendering linkbase this statement will generate.")]
        public string TargetNamespace
        {
            get => _targetNamespace;
            set
            {
                if (value != _targetNamespace)
                {
                    _targetNamespace = value;
                    OnPropertyChanged("TargetNamespace");
                }
            }
        }
    }
}
