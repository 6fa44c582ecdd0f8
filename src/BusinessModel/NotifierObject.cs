using System.ComponentModel;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel
{
    /// <summary>
    /// Base for the model objects: raises PropertyChanged and keeps the data of unknown members
    /// read from newer files, so they are written back on save.
    /// </summary>
    [DataContract]
    public class NotifierObject : INotifyPropertyChanged, IExtensibleDataObject
    {
        /// <summary>
        /// Unknown data read by the serializer; Clone passes it on by reference.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
