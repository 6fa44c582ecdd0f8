/*
 * Groups the entry and export parameter objects in one notifying holder. Each setter compares
 * references and raises PropertyChanged only when a different object is assigned.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    public class Parameters : NotifierObject
    {
        private EntryParameters _entryParameters;
        private ExportParameters _exportParameters;

        /// <summary>
        /// Replacing the object notifies listeners, but edits made inside the current
        /// EntryParameters never reach this holder.
        /// </summary>
        [DataMember]
        public EntryParameters EntryParameters
        {
            get
            {
                return _entryParameters;
            }
            set
            {
                if (value != _entryParameters)
                {
                    _entryParameters = value;
                    OnPropertyChanged("EntryParameters");
                }
            }
        }

        [DataMember]
        public ExportParameters ExportParameters
        {
            get
            {
                return _exportParameters;
            }
            set
            {
                if (value != _exportParameters)
                {
                    _exportParameters = value;
                    OnPropertyChanged("ExportParameters");
                }
            }
        }
    }
}
