/*
 * Holds the process-wide user model (configuration, parameters, statements, formulas, domains and
 * the workbook selection handler) as a singleton that is saved to and loaded from a
 * gzip-compressed DataContract file. Load installs a freshly deserialized object as the singleton,
 * and its OnDeserialized hook fills any members missing from the file with empty defaults and
 * re-subscribes the domain and cell-selection handlers. GenerateXBRL runs the domain list,
 * rendering linkbase and entry generators into a target folder and combines their success flags
 * into one result. Changes to the domain collection are relayed through the static DomainsChanged
 * event. Workbook cell selections are resolved to the nearest row-axis and column-axis coordinates
 * and raised as AxisCoordinatesSelected.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using ExcelXBRLGen.Tools;
using System.IO;
using System.Windows.Forms;
using ExcelXBRLGen.BusinessModel.Presentation;
using ExcelXBRLGen.BusinessModel.Formula;
using System.Collections.ObjectModel;
using ExcelXBRLGen.ViewModel;
using System.IO.Compression;
using ExcelXBRLGen.BusinessModel.FileWrappers;


namespace ExcelXBRLGen.BusinessModel.Presentation
{
  #region DataModelManager

  /// <summary>
  /// Stores all the user data to be serialized to a file, and publishes
  /// events whenever the Domains collection changes.
  /// </summary>
  [DataContract]
  public
  class
  DataModelManager
  {
    #region constants

    #endregion  // constants

    #region fields

    /// <summary>
    /// Created eagerly by the static initializer through the private constructor; Load reassigns
    /// it, so Instance can return a different object after a successful load.
    /// </summary>
    static
    DataModelManager
      _instance =
        new DataModelManager();

    /// <summary>
    /// Kept as a field so the same delegate can be both added to and removed from domain
    /// collections in initializeDomains; it must be set before initializeDomains runs, otherwise
    /// null would be subscribed.
    /// </summary>
    NotifyCollectionChangedEventHandler
      _handleDomainsCollectionChanged;

    CommonConfig
      _commonConfig;

    Parameters
      _parameters;

    List<StatementTable>
      _statementsTable;

    List<StatementExtLinkRole>
      _statementsHypercube;

    List<Formula.Formula>
      _formulas;

    DomainSpecification
      _domainSpec;

    ObservableCollection<Domain>
      _availableDomains;

    WorkbookSelectionHandler
      _workbookSelectionHandler;

    string
      _fileName;

    string
      _targetFolder;

    #endregion  // fields

    #region properties

    /// <summary>
    /// Callers that cached the earlier reference keep pointing at the replaced object after Load,
    /// because only the static field changes.
    /// </summary>
    public
    static
    DataModelManager
    Instance
    {
      get
      {
        return _instance;
      }
    }

    /// <summary>
    /// Gets or sets the common configuration object.
    /// </summary>
    [DataMember]
    public
    CommonConfig
    CommonConfig
    {
      get
      {
        return _commonConfig;
      }

      set
      {
        _commonConfig =
          value;
      }
    }

    /// <summary>
    /// Gets or sets the generation parameters object.
    /// </summary>
    [DataMember]
    public
    Parameters
    Parameters
    {
      get
      {
        return _parameters;
      }

      set
      {
        _parameters =
          value;
      }
    }


    /// <summary>
    /// Gets or sets the file name of the current DataModelManager.
    /// </summary>
    public
    string
    FileName
    {
      get
      {
        return _fileName;
      }
      set
      {
        if(value != _fileName)
        {
          _fileName = value;
        }
      }
    }

    [DataMember]
    public
    List<StatementTable>
    StatementsTable
    {
      get
      {
        return _statementsTable;
      }
      set
      {
        _statementsTable =
          value;
      }
    }

    [DataMember]
    public
    List<StatementExtLinkRole>
    StatementsHypercube
    {
      get
      {
        return _statementsHypercube;
      }
      set
      {
        _statementsHypercube =
          value;
      }
    }

    /// <summary>
    /// Not required when reading, so files without formulas still load; OnDeserialized then
    /// supplies an empty list.
    /// </summary>
    [DataMember(IsRequired = false)]
    public
    List<Formula.Formula>
    Formulas
    {
      get
      {
        return _formulas;
      }
      set
      {
        _formulas =
          value;
      }
    }


    [DataMember]
    public
    ObservableCollection<Domain>
    AvailableDomains
    {
      get
      {
        return _availableDomains;
      }
      // Goes through initializeDomains so the change subscription moves from the old collection to
      // the new one instead of staying on the old.
      set
      {
        initializeDomains(value);
      }
    }

    [DataMember]
    public
    DomainSpecification
    DomainSpecification
    {
      get
      {
        return _domainSpec;
      }
      set
      {
        _domainSpec =
          value;
      }
    }

    [DataMember]
    public
    WorkbookSelectionHandler
    WorkbookSelectionHandler
    {
      get
      {
        return _workbookSelectionHandler;
      }
      set
      {
        _workbookSelectionHandler =
          value;
      }
    }


    [DataMember]
    public
    string
    TargetFolder
    {
      get
      {
        return _targetFolder;
      }
      set
      {
        if(value != _targetFolder)
        {
          _targetFolder = value;
        }
      }
    }


    /// <summary>
    /// Gets or sets the collection of types accessible by name.
    /// </summary>
    [DataMember(IsRequired = false)]
    public
    Dictionary<string, XbrlDataType>
    TypesByName
    {
      // Forwards to the static XbrlDataType.TypesByName, so saving captures the shared table and
      // loading overwrites it for the whole process, not just for this instance.
      get
      {
        return XbrlDataType.TypesByName;
      }
      set
      {
        XbrlDataType.TypesByName =
          value;
      }
    }


    #endregion  // properties

    #region events

    /// <summary>
    /// Raised when the collection of available domains is modified.
    /// </summary>
    public
    static
    event
    EventHandler
    DomainsChanged;

    /// <summary>
    /// Raised when the row and column coordinates of a selected cell are located.
    /// </summary>
    public
    static
    event
    EventHandler<AxisCoordinateSelectedEventArgs>
    AxisCoordinatesSelected;

    #endregion  // events

    #region methods

    /// <summary>
    /// Serializes this object, which is not necessarily the current Instance, as DataContract XML
    /// through a gzip stream, then records the file name.
    /// </summary>
    public
    void
    Save(
      string
        fileName)
    {
      // Any existing file is truncated; if serialization throws, the streams are closed but the
      // partial file stays behind.
      using(
        FileStream
          fStream =
            new
            FileStream(
              fileName,
              FileMode.Create,
              FileAccess.Write))
      {
        // The leaveOpen flag keeps fStream usable after the gzip stream closes, so the compressed
        // data is completed first and the file is closed afterwards.
        using(
          GZipStream
            zStream =
              new
              GZipStream(
                fStream,
                System.IO.Compression.CompressionMode.Compress,
                true))
        {
          DataContractSerializer
            serializer = getSerializer();

          serializer.WriteObject(zStream, this);

          zStream.Flush();
          zStream.Close();
        }

        fStream.Close();
        fStream.Dispose();
      }

      // Reached only when writing succeeded; an exception skips it and leaves FileName unchanged.
      FileName =
        fileName;
    }

    /// <summary>
    /// Returns false on any exception, including one thrown after the new instance has already been
    /// installed as the singleton.
    /// </summary>
    public
    bool
    Load(
      string
        fileName)
    {
      try
      {
        using(
          FileStream
            fStream =
              new
              FileStream(
                fileName,
                FileMode.Open,
                FileAccess.Read))
        {
          DataContractSerializer
            serializer =
              getSerializer();

          // getFileStream accepts both gzip-compressed files and uncompressed ones, falling back
          // to the raw stream from its start.
          _instance =
            (DataModelManager)
              serializer.ReadObject(
                getFileStream(fStream));

          // DomainsChanged is static, so its subscribers survive the replacement of the instance
          // and are told to reload the domains of the new model.
          _instance.OnDomainsChanged();

          _instance.FileName =
            fileName;

          fStream.Close();
        }

        // This is the handler field of the object Load was called on, not of the newly loaded
        // instance.
        _workbookSelectionHandler.DetachExcel();
        UserControlManager.Instance.XbrlPresentationTree.AttachItemSelection();

        return
          true;
      }
      catch
      {
        return
          false;
      }
    }

    /// <summary>
    /// The result is the domain list result ANDed with each statement's rendering result; any
    /// exception is passed to the ExceptionHandler and makes the result false.
    /// </summary>
    public
    bool
    GenerateXBRL(
      string
        targetFolder,
      string
        language,
      IWin32Window
        owner)
    {
      bool
        result = true;

      _targetFolder = targetFolder;


      try
      {

        // Defaults are applied to Instance, which after a Load may be a different object than
        // this.
        if(Instance.Parameters == null)
        {
          Instance.Parameters =
            new Parameters();
        }
        if(Instance.Parameters.EntryParameters == null)
        {
          Instance.Parameters.EntryParameters =
            new EntryParameters
            {
              Prefix = "eur",
              TargetFile = "eu/entry.xsd",
              TargetName = "http://www.eurofiling.info/entry"
            };
        }
        // Reset on every run so entries recorded by a previous generation do not carry over.
        Instance.Parameters.EntryParameters.CreatedFiles = new Dictionary<string, string>();



        DomainListGenerator
          domainListGenerator =
            new
            DomainListGenerator();

        // Stored in a static field, so every generator shares this owner until the next run
        // replaces it.
        BaseGenerator.owner = owner;

        domainListGenerator.TargetFolder = targetFolder;

        result =
          domainListGenerator.Generate(language);

        foreach(StatementTable statement in
          StatementsTable)
        {
          RenderingLinkbaseGenerator renderingLinkbaseGenerator =
            new RenderingLinkbaseGenerator();

          renderingLinkbaseGenerator.StatementTable =
            statement;
          renderingLinkbaseGenerator.TargetFolder =
            targetFolder;



          // The & operator does not short-circuit, so every statement is still generated after a
          // failure; for example, true & false & true leaves false.
          result &= renderingLinkbaseGenerator.Generate(language);
        }

        // Generate Hypercubes
        HypercubeXMLGenerator hypercubeXMLGenerator = new HypercubeXMLGenerator(targetFolder, language);

        // Runs last and uses the entry parameters that were defaulted at the start of the method.
        EntryGenerator.Generate(
          Instance.Parameters.EntryParameters.TargetFile,
          Instance.Parameters.EntryParameters.TargetName,
          Instance.Parameters.EntryParameters.Prefix,
          targetFolder);
        



      }
      catch(Exception ex)
      {
        ExceptionHandler
        .getInstance()
          .HandleException(
            ex,
            owner);

        result =
          false;
      }

      return
        result;
    }

    #endregion  // methods

    #region construction

    /// <summary>
    /// DataContractSerializer does not call this constructor, which is why OnDeserialized repeats
    /// its setup.
    /// </summary>
    private
    DataModelManager()
    {
      // Must precede initializeDomains, or the empty collection would be subscribed with a null
      // handler.
      initChangesHandler();
      _commonConfig =
        new
        CommonConfig();
      _statementsTable =
        new
        List<StatementTable>();
      _statementsHypercube =
        new
        List<StatementExtLinkRole>();
      _formulas =
        new
        List<Formula.Formula>();
      _domainSpec =
        new
        DomainSpecification();
      initializeDomains(new ObservableCollection<Domain>());
      _workbookSelectionHandler =
        new WorkbookSelectionHandler();
      initSelectionHandler();
    }

    /// <summary>
    /// Rebuilds what the skipped constructor would have set up: the handler delegate, empty
    /// defaults for members absent from the file, the domain subscription and the cell-selection
    /// subscription.
    /// </summary>
    [OnDeserialized]
    void
    OnDeserialized(
      StreamingContext
        context)
    {
      initChangesHandler();

      if(_commonConfig == null)
      {
        _commonConfig =
          new CommonConfig();
      }
      if(_statementsTable == null)
      {
        _statementsTable =
          new List<StatementTable>();
      }
      if(_statementsHypercube == null)
      {
        _statementsHypercube =
          new List<StatementExtLinkRole>();
      }
      if(_formulas == null)
      {
        _formulas =
          new List<Formula.Formula>();
      }
      if(_domainSpec == null)
      {
        _domainSpec =
        new DomainSpecification();
      }
      // The property setter ran before the handler existed, so the loaded domains are subscribed
      // here; when the file holds none, an empty collection is created.
      initializeDomains(_availableDomains ?? new ObservableCollection<Domain>());
      if(_workbookSelectionHandler == null)
      {
        _workbookSelectionHandler =
        new WorkbookSelectionHandler();
      }

      // Any folder read from the file is discarded, so a loaded model starts without a target
      // folder.
      TargetFolder =
        null;

      initSelectionHandler();
    }

    private
    void
    initChangesHandler()
    {
      // The null check makes repeated calls keep the first delegate, which is the one
      // initializeDomains has to remove later.
      if(_handleDomainsCollectionChanged == null)
      {
        _handleDomainsCollectionChanged =
          _availableDomains_CollectionChanged;
      }
    }

    private
    void
    initSelectionHandler()
    {
      // Not guarded, so each call adds one more subscription; it is called once per construction
      // or deserialization.
      _workbookSelectionHandler.CellSelected +=
        _workbookSelectionHandler_CellSelected;
    }

    /// <summary>
    /// Decompresses the whole input into a MemoryStream positioned at 0 and disposes the file
    /// stream; if decompression throws, it rewinds the file stream and returns it unchanged, so
    /// plain XML files load too.
    /// </summary>
    Stream
    getFileStream(
      Stream
        fileStream)
    {
      Stream
        stream =
          null;

      try
      {
        GZipStream
          zStream =
            new
            GZipStream(
              fileStream,
              CompressionMode.Decompress);

        MemoryStream
          memStream =
            new
            MemoryStream();

        byte[]
          buffer =
            new byte[1024];

        int
          i = -1;

        // The loop is entered because i starts at -1 and ends when Read returns 0; for 2500
        // decompressed bytes the reads could return 1024, 1024, 452 and then 0, and the final
        // zero-length write is harmless.
        while(i != 0)
        {
          i =
            zStream.Read(
              buffer,
              0,
              1024);

          memStream.Write(
            buffer,
            0,
            i);
          memStream.Flush();
        }
        memStream.Position =
          0;

        stream = memStream;

        zStream.Close();

        zStream.Dispose();
     
        fileStream.Dispose();
      }
      catch(Exception)
      {
        // The failed attempt to read the gzip header has moved the position, so the stream is
        // rewound before the serializer reads it.
        fileStream.Position = 0;
        stream =
          fileStream;
      }

      return
        stream;
    }


    /// <summary>
    /// Save and Load must build the serializer with the same settings. The known types cover
    /// objects whose runtime type differs from the declared member type, int.MaxValue lifts the
    /// object-graph limit, and preserving object references writes shared and cyclic objects, such
    /// as parent links, once and restores them as the same instance.
    /// </summary>
    DataContractSerializer
    getSerializer()
    {
      return
          new
          DataContractSerializer(
            this.GetType(),
            new Type[]
            {
              typeof(TableDefinition),
              typeof(AxisDefinition),
              typeof(AxisCoordinate),
              typeof(HypercubeDefinition),
              typeof(DomainDefinition),
              typeof(DimensionItem)
            },
            int.MaxValue,
            false,
            true,
            null);
    }

    #endregion  // construction

    /// <summary>
    /// Accepts null, which leaves no subscription; it does not raise DomainsChanged by itself.
    /// </summary>
    void
    initializeDomains(
      ObservableCollection<Domain>
        value)
    {
      if(_availableDomains != null)
      {
        _availableDomains.CollectionChanged -=
          _handleDomainsCollectionChanged;
      }

      _availableDomains =
        value;

      if(_availableDomains != null)
      {
        _availableDomains.CollectionChanged +=
          _handleDomainsCollectionChanged;
      }
    }

    void
    _availableDomains_CollectionChanged(
      object
        sender,
      NotifyCollectionChangedEventArgs
        e)
    {
      OnDomainsChanged();
    }

    void
    OnDomainsChanged()
    {
      // Copying the delegate to a local means an unsubscribe between the check and the call cannot
      // leave a null to invoke.
      EventHandler
        handler = DomainsChanged;

      if(handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    void
    _workbookSelectionHandler_CellSelected(
      object
        sender,
      CellSelectedEventArgs
        e)
    {
      // The row scan starts at the selected cell and moves left within its row; the column scan
      // starts at the selected cell and moves up within its column. For a selection at row 5,
      // column 4, columns 4, 3, 2 and 1 are tried in row 5, and the scan stops once a match is
      // found or the index would reach 0.
      int
        currentRow =
          e.Target.Row,
        currentCol =
          e.Target.Column;

      AxisCoordinate
        rowCoord = null,
        colCoord = null;

      // Locate Row
      while(rowCoord == null
            && currentCol > 0)
      {
        rowCoord =
          _workbookSelectionHandler.GetItemFromLocation(
            e.Book,
            e.Sheet,
            e.Target.Row,
            currentCol)
            as
            AxisCoordinate;

        // A coordinate that belongs to a column axis is discarded here, and the scan continues
        // with the next cell to the left.
        if(rowCoord != null
           && getAxisDef(rowCoord).AxisType != AxisType.Row)
        {
          rowCoord =
            null;
        }

        currentCol--;
      }

      while(colCoord == null
            && currentRow > 0)
      {
        colCoord =
          _workbookSelectionHandler.GetItemFromLocation(
            e.Book,
            e.Sheet,
            currentRow,
            e.Target.Column)
            as
            AxisCoordinate;

        if(colCoord != null
           && getAxisDef(colCoord).AxisType != AxisType.Column)
        {
          colCoord =
            null;
        }

        currentRow--;
      }

      // Raised even when neither scan finds a coordinate, in which case both arguments are null.
      OnAxisCoordinatesSelected(
        rowCoord,
        colCoord);
    }

    /// <summary>
    /// Walks up the Parent chain from the coordinate until it reaches an AxisDefinition; it returns
    /// null if the chain ends first.
    /// </summary>
    AxisDefinition getAxisDef(
      AxisCoordinate
        coord)
    {
      AxisDefinition
        axisDef = null;

      IAxisCoordinateParent
        parent = coord;

      while(axisDef == null
            &&
             parent != null)
      {
        axisDef =
          parent as AxisDefinition;

        if(axisDef == null)
        {
          parent =
            (parent as AxisCoordinate).Parent;
        }
      }

      return
        axisDef;
    }

    void
    OnAxisCoordinatesSelected(
      AxisCoordinate
        rowCoord,
      AxisCoordinate
        colCoord)
    {
      EventHandler<AxisCoordinateSelectedEventArgs>
        handler =
          AxisCoordinatesSelected;

      if(handler != null)
      {
        handler(
          this,
          new AxisCoordinateSelectedEventArgs(
            rowCoord,
            colCoord));
      }
    }
  }

  #endregion  // DataModelManager
}
