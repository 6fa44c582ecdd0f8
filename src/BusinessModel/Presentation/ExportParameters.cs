/*
 * Holds two strings that notify on change. Each setter compares with the stored value, and only
 * when they differ stores it and raises PropertyChanged with the property's name, so bound
 * controls refresh and assigning the same value raises nothing.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    /// <summary>
    /// Defaults for the Generate XBRL dialogs: the output folder and the label language.
    /// </summary>
    public class ExportParameters : NotifierObject
    {
        private string _location;
        private string _language;

        [DataMember]
        public string Location
        {
            get => _location;
            set
            {
                if (value != _location)
                {
                    _location = value;
                    // The string passed must match the property name for bindings to pick up the
                    // change.
                    OnPropertyChanged("Location");
                }
            }
        }

        [DataMember]
        public string Language
        {
            get => _language;
            set
            {
                if (value != _language)
                {
                    _language = value;
                    OnPropertyChanged("Language");
                }
            }
        }
    }
}
