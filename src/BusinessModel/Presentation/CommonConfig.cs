/*
 * Holds seven string settings as a serializable data contract: a workbook, a worksheet, a
 * data-types worksheet, two Dim schema file names, a Dim namespace and a Dim prefix. Every
 * property follows the same pattern. The getter returns its backing field. The setter stores a new
 * value and calls OnPropertyChanged with the property name, skipping both when the value is equal.
 * No setting is checked or given a default.
 */
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel.Presentation
{
    [DataContract]
    public class CommonConfig : NotifierObject
    {
        /// <summary>
        /// All backing fields start null, and the empty constructor assigns nothing, so an unset
        /// setting reads as null.
        /// </summary>
        string _workbook = null;
        string _worksheet = null;
        string _dimPrefix = null;
        string _dimNamespace = null;
        string _dimSchemaFilename = null;
        string _dimCommonSchemaFilename = null;
        string _dataTypesSheet = null;

        /// <summary>
        /// Because DataMember is on the property, deserialization assigns through the setter, so a
        /// value read back also calls OnPropertyChanged when it differs from null.
        /// </summary>
        [DataMember()]
        public string Workbook
        {
            get
            {
                return _workbook;
            }
            set
            {
                // String != compares content, not reference, so an equal string from another
                // source raises nothing, and null to null is skipped too.
                if (value != _workbook)
                {
                    _workbook = value;
                    OnPropertyChanged(nameof(Workbook));
                }
            }
        }

        [DataMember()]
        public string Worksheet
        {
            get
            {
                return _worksheet;
            }
            set
            {
                if (value != _worksheet)
                {
                    _worksheet = value;
                    OnPropertyChanged(nameof(Worksheet));
                }
            }
        }

        /// <summary>
        /// IsRequired = false matches the DataMember default, so a missing element deserializes
        /// without error and leaves the value null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string DataTypesWorksheet
        {
            get
            {
                return _dataTypesSheet;
            }
            set
            {
                if (value != _dataTypesSheet)
                {
                    _dataTypesSheet = value;
                    OnPropertyChanged(nameof(DataTypesWorksheet));
                }
            }
        }

        [DataMember()]
        public string DimCommonSchemaFilename
        {
            get
            {
                return _dimCommonSchemaFilename;
            }
            set
            {
                if (value != _dimCommonSchemaFilename)
                {
                    _dimCommonSchemaFilename = value;
                    OnPropertyChanged(nameof(DimCommonSchemaFilename));
                }
            }
        }

        [DataMember()]
        public string DimSchemaFilename
        {
            get
            {
                return _dimSchemaFilename;
            }
            set
            {
                if (value != _dimSchemaFilename)
                {
                    _dimSchemaFilename = value;
                    OnPropertyChanged(nameof(DimSchemaFilename));
                }
            }
        }

        [DataMember()]
        public string DimNamespace
        {
            get
            {
                return _dimNamespace;
            }
            set
            {
                if (value != _dimNamespace)
                {
                    _dimNamespace = value;
                    OnPropertyChanged(nameof(DimNamespace));
                }
            }
        }

        [DataMember()]
        public string DimPrefix
        {
            get
            {
                return _dimPrefix;
            }
            set
            {
                if (value != _dimPrefix)
                {
                    _dimPrefix = value;
                    OnPropertyChanged(nameof(DimPrefix));
                }
            }
        }

        /// <summary>
        /// DataContractSerializer does not call this constructor when reading, which changes
        /// nothing here because it sets nothing.
        /// </summary>
        public CommonConfig()
        {
        }
    }
}
