/*
 * Provides the abstract base for BSP plugins, which a host loads by reflection from an assembly
 * file and then drives through XML request methods. The static factory loads the assembly, creates
 * the named type and returns it as BSPBasePlugin. The plugin reaches back to its host only through
 * events: the Request/Update helpers raise them with event-args objects that the handlers fill in,
 * and fall back to empty or -1 results when nothing is subscribed. Protected helpers also read the
 * processing mode from a request, turn objects into XML by reflection, and append log text to a
 * per-instance file under the working directory.
 */
#region using
using System;
#region System.XML
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
#endregion
using System.Reflection;
using System.IO;
using Obdalia.Int.Pub.Integration;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
#endregion

namespace Obdalia.Int.Platform.BSPPlugin
{
    /// <summary>
    /// The contract the host uses to call a plugin; BSPBasePlugin implements every member and
    /// leaves only the data operations abstract.
    /// </summary>
    public interface IBSPBasePlugin
    {
        System.Xml.XmlNode GetItemList(System.Xml.XmlNode xmlRequest);
        System.Xml.XmlNode GetAddressList(System.Xml.XmlNode xmlRequest);
        System.Xml.XmlNode GetTransactionList(System.Xml.XmlNode xmlRequest);
        System.Xml.XmlNode GetPartnerList(System.Xml.XmlNode xmlRequest);
        System.Xml.XmlNode GetParameterValues(System.Xml.XmlNode xmlRequest);
        System.Xml.XmlNode ImportTransactions(System.Xml.XmlNode xmlRequest);
        System.Xml.XmlNode ExportTransactions(System.Xml.XmlNode xmlRequest);
        System.Xml.XmlNode Connect(System.Xml.XmlNode xmlRequest);
        void Disconnect();

        void TestConnection();
        Enumerations.CallerContext CallerContext { get; set; }
        event IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnRequestTransactionConfiguration;

        event IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnUpdateTransactionConfiguration;

        event IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnRequestNextDocumentNumber;

        event IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnRequestSessionID;

        event IntegrationPropertyEventArgs.IntegrationPropertyEvtHandler OnRequestProperty;

        event IntegrationPropertyEventArgs.IntegrationPropertyEvtHandler OnUpdateProperty;

        event IntegrationLoggingEventArgs.IntegrationLoggingEvtHandler OnLogMessage;

        bool BatchImportProcessing { get; }

        ImportProcessingMode ProcessingMode { get; set; }

        bool BatchExportProcessing { get; }

        string LogStr { get; set; }

        bool IntegrationCloudLogging { get; set; }

        string RequestTransactionConfiguration(string AccountID, string TransactionFormat);

        string RequestNextDocumentNumber(string AccountID, bool UsePartnerLevelSettings);

        string RequestNextDocumentNumber(string AccountID, bool UsePartnerLevelSettings, string NextDocumentControl);

        int RequestSessionID();

        void UpdateTransactionConfiguration(string AccountID, string TransactionFormat, string Configuration);
    }

    /// <summary>
    /// A three-state flag whose named values start at 1, so a default-initialised field, as in a
    /// new ConfigSetting, holds 0 and matches none of the names.
    /// </summary>
    internal enum UsePartnerLevelSetting
    {
        NotSet = 1,
        True = 2,
        False = 3
    }

    /// <summary>
    /// A value type: copying it copies the fields, but xmlDoc still refers to the same XmlDocument
    /// in both copies.
    /// </summary>
    internal struct ConfigSetting
    {
        public XmlDocument xmlDoc;
        public int FormatConfigID;
        public UsePartnerLevelSetting UsePartnerLevelSettings;
        public string AcctId;
        public string TxnType;
        public bool Updated;
    }

    public abstract class BSPBasePlugin : IBSPBasePlugin
    {
        /// <summary>
        /// Looks for the plugin assembly in the folder of the assembly this code runs from.
        /// CodeBase is a file URI, so it is converted to a local path before its directory is
        /// taken.
        /// </summary>
        public static BSPBasePlugin GetBSPPluginInstance(string assemblyName, string
                objectType)
        {
            BSPBasePlugin _plugIn = null;
            String codebase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
            Uri uri = new Uri(codebase);
            codebase = System.IO.Path.GetDirectoryName(uri.LocalPath);
            _plugIn = BSPBasePlugin.GetBSPPluginInstance(codebase, assemblyName, objectType);
            return _plugIn;
        }
        /// <summary>
        /// Loads assemblyName from assemblyPath and creates objectType through its public
        /// parameterless constructor. objectType must be the full type name. If that type is not
        /// found, GetType returns null and CreateInstance throws ArgumentNullException. If the type
        /// does not derive from BSPBasePlugin, the result is null. Load failures reach the caller.
        /// </summary>
        public static BSPBasePlugin GetBSPPluginInstance(string assemblyPath, string assemblyName, string objectType)
        {
            BSPBasePlugin _plugIn = null;

            //Load the assembly and type
            string _sAssemblyLocation = Path.Combine(assemblyPath, assemblyName);
            Assembly _assemPlugin;

            try
            {
                _assemPlugin = Assembly.LoadFrom(_sAssemblyLocation);
            }
            catch (Exception)
            {
                throw;
            }

            Type type = _assemPlugin.GetType(objectType);
            _plugIn = Activator.CreateInstance(type) as BSPBasePlugin;
            return _plugIn;
        }

        
        public event Obdalia.Int.Pub.Integration.IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnRequestTransactionConfiguration;

        public event Obdalia.Int.Pub.Integration.IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnUpdateTransactionConfiguration;

        public event Obdalia.Int.Pub.Integration.IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnRequestNextDocumentNumber;

        public event Obdalia.Int.Pub.Integration.IntegrationConfigurationEventArgs.IntegrationConfigurationEvtHandler OnRequestSessionID;

        public event Obdalia.Int.Pub.Integration.IntegrationPropertyEventArgs.IntegrationPropertyEvtHandler OnRequestProperty;

        public event Obdalia.Int.Pub.Integration.IntegrationPropertyEventArgs.IntegrationPropertyEvtHandler OnUpdateProperty;

        public event Obdalia.Int.Pub.Integration.IntegrationLoggingEventArgs.IntegrationLoggingEvtHandler OnLogMessage;

        /// <summary>
        /// Raises OnRequestProperty for one account and transaction format; nothing happens when no
        /// handler is attached.
        /// </summary>
        protected virtual void RequestProperty(string AccountID, string TransactionFormat, string PropertyName)
        {
            if (this.OnRequestProperty != null)
            {
                this.OnRequestProperty(this, new IntegrationPropertyEventArgs(AccountID, TransactionFormat, PropertyName));
            }
        }

        /// <summary>
        /// Raises the same event with an empty account and format, for properties not tied to a
        /// transaction.
        /// </summary>
        protected virtual void RequestProperty(string PropertyName)
        {
            if (this.OnRequestProperty != null) 
            {
                this.OnRequestProperty(this, new IntegrationPropertyEventArgs(string.Empty, string.Empty, PropertyName));
            }
        }

        /// <summary>
        /// Raises OnUpdateProperty; like RequestProperty, it does nothing when there is no
        /// subscriber.
        /// </summary>
        protected virtual void UpdateProperty(string AccountID, string TransactionFormat, string PropertyName)
        {
            if (this.OnUpdateProperty != null)
            {
                this.OnUpdateProperty(this, new IntegrationPropertyEventArgs(AccountID, TransactionFormat, PropertyName));
            }
        }

        protected virtual void UpdateProperty(string PropertyName)
        {
            if (this.OnUpdateProperty != null)
            {
                this.OnUpdateProperty(this, new IntegrationPropertyEventArgs(string.Empty, string.Empty, PropertyName));
            }
        }

        /// <summary>
        /// Every logging overload ends here. The args are passed unchanged in the event args, and
        /// without a subscriber the message is dropped.
        /// </summary>
        protected virtual void LogMessage(System.Diagnostics.TraceEventType eventType, params Object[] args)
        {
            if(this.OnLogMessage != null)
            {
                this.OnLogMessage(this, new IntegrationLoggingEventArgs(eventType, args));
            }
        }

        /// <summary>
        /// Defaults to Information severity.
        /// </summary>
        protected virtual void LogMessage(params Object[] args)
        {
            this.LogMessage(TraceEventType.Information, args);
        }

        /// <summary>
        /// Convenience overload for an exception. This will cause the error to be logged using a severe message type
        /// </summary>
        /// <param name="exc"></param>
        protected virtual void LogException(Exception exc)
        {
            this.LogMessage(TraceEventType.Critical, exc);
        }

        /// <summary>
        /// Start and Stop severities mark the beginning and end of a method's work in the log.
        /// </summary>
        protected virtual void LogMethodStarted(params Object[] args)
        {
            this.LogMessage(TraceEventType.Start, args);
        }

        protected virtual void LogMessageEnded(params Object[] args)
        {
            this.LogMessage(TraceEventType.Stop, args);
        }

        
        private Enumerations.CallerContext _CallerContext = Enumerations.CallerContext.Default;
        public Enumerations.CallerContext CallerContext
        {
            get
            {
                return this._CallerContext;
            }
            set
            {
                this._CallerContext = value;
            }
        }

        private bool _bIntegrationCloudLogging = false;
        /// <summary>
        /// Always false here; a subclass must override it to report batch support.
        /// </summary>
        public virtual bool BatchImportProcessing
        {
            get { return false; }
        }


        /// <summary>
        /// Starts as TransactionImport. GetProcessingMode reads a value from a request but does not
        /// store it here.
        /// </summary>
        private ImportProcessingMode _eProcessingMode = ImportProcessingMode.TransactionImport;
        public virtual ImportProcessingMode ProcessingMode
        {
            get 
            {
                return this._eProcessingMode;
            }
            set
            {
                this._eProcessingMode = value;
            }
        }

        private string _sLogStr;

        /// <summary>
        /// Setting writes the text to the log file and then clears the field, so after any set the
        /// getter returns an empty string; before the first set it returns null.
        /// </summary>
        public virtual string LogStr
        {
            get { return _sLogStr; }
            set
            {
                _sLogStr = value;
                WriteFile(_sLogStr);
                _sLogStr = string.Empty;
            }
        }

        public virtual bool IntegrationCloudLogging
        {
            get { return _bIntegrationCloudLogging; }
            set { _bIntegrationCloudLogging = value; }
        }


        private string _sLogFileName = string.Empty;
        /// <summary>
        /// On first read, builds &lt;working dir&gt;\Log\Cloud.&lt;new GUID&gt;.log and creates the
        /// Log folder if needed, so each instance gets its own file unless a name is assigned.
        /// Assigning null or empty makes the next read generate a new name.
        /// </summary>
        public virtual string LogFileName
        {
            get
            {
                if (string.IsNullOrEmpty(_sLogFileName))
                {
                    string _sLogDir = Path.Combine(BSPBasePlugin.GetWorkingDir(), "Log");
                    DirectoryBuilder(_sLogDir);
                    _sLogFileName = Path.Combine(_sLogDir, string.Format("Cloud.{0}.log", Guid.NewGuid()));
                }
                return _sLogFileName;
            }
            set { _sLogFileName = value; }
        }

        public virtual bool BatchExportProcessing
        {
            get { return false; }
        }

        /// <summary>
        /// The XPath starts with //, so it searches the whole document that owns xmlRequest for the
        /// first Parameter named ProcessingMode under any Parameters element. The TryParseEnum
        /// result is ignored: an unparseable value leaves default(ImportProcessingMode), which is 0
        /// (TransactionImport), and a missing parameter also yields TransactionImport.
        /// </summary>
        protected ImportProcessingMode GetProcessingMode(XmlNode xmlRequest)
        {
            ImportProcessingMode _eProcessingMode = ImportProcessingMode.TransactionImport;
            XmlNode _oParamenterValue = xmlRequest.SelectSingleNode(string.Format("//{0}/{1}[@{2}='{3}']", "Parameters", "Parameter", "Name", "ProcessingMode"));
            if (_oParamenterValue != null)
            {
                TryParseEnum<ImportProcessingMode>(_oParamenterValue.InnerText, out _eProcessingMode);
            }
            
            return _eProcessingMode;
        }

        private object GetObjectParamValue(object providedObject, string sParamName)
        {
            Type type = providedObject.GetType();
            Object _oProviderTypeObject = Convert.ChangeType(providedObject, type);
            PropertyInfo piInstance = type.GetProperty(sParamName);
            object _oValue = piInstance.GetValue(_oProviderTypeObject, null);
            return _oValue;
        }

        private bool SetDynamicPropertyValue(Object destinationObject, PropertyInfo propertyInfo, string sValue)
        {
            bool _b_Result = false;
            try
            {
                object temp = Convert.ChangeType(sValue, propertyInfo.PropertyType);
                propertyInfo.SetValue(destinationObject, temp, null);
            }
            catch (Exception)
            {
                _b_Result = false;
            }
            return _b_Result;
        }

        /// <summary>
        /// Tries three spellings, all case-insensitive: the text as given, then the text with
        /// spaces removed, then that text with a leading underscore. For example, "Transaction
        /// Import" fails the first try and parses as TransactionImport on the second. Enum.TryParse
        /// also accepts numeric text, so "-2" gives PackAndShipWarehouseShippingDetailed. If all
        /// three fail, EnumObject is default(TEnum) and the method returns false. A null sValue
        /// fails the first parse and then throws on Replace.
        /// </summary>
        private bool TryParseEnum<TEnum>(string sValue, out TEnum EnumObject) where TEnum : struct
        {
            string _EnumStr = sValue;
            bool _b_Result = true;
            EnumObject = default(TEnum);
            

            // Handle Normal Value
            if (!Enum.TryParse<TEnum>(_EnumStr, true, out EnumObject))
            {
                // Handle String with no spaces in 
                _EnumStr = _EnumStr.Replace(" ", "");
                if (!Enum.TryParse<TEnum>(_EnumStr, true, out EnumObject))
                {
                    // Handle Non-Valid C# Characters
                    _EnumStr = "_" + _EnumStr;
                    _b_Result = Enum.TryParse<TEnum>(_EnumStr, true, out EnumObject);
                }
            }

            return _b_Result;
        }

        /// <summary>
        /// Builds the element with ObjectToXElement and re-parses its text into a new XmlDocument.
        /// The returned root node belongs to that document, so a caller must ImportNode it before
        /// appending it to another document.
        /// </summary>
        private XmlNode ObjectToXmlNode(string nodeName, object providedObject, List<string> nameSpaces, bool bWriteEmptyNodes = false)
        {
            XElement _tempXml = ObjectToXElement(nodeName, providedObject, nameSpaces, bWriteEmptyNodes);

            XmlDocument _Xmldoc = new XmlDocument();
            _Xmldoc.LoadXml(_tempXml.ToString());

            XmlNode _xNode = _Xmldoc.FirstChild;
            return _xNode;
        }

        

        /// <summary>
        /// Serialises an object's public properties into an XElement named nodeName, with one child
        /// per property. A failure on a single property is collected and the other properties are
        /// still written. If any failures occurred, the whole call throws one Exception that lists
        /// them one per line.
        /// </summary>
        private XElement ObjectToXElement(string nodeName, object providedObject, List<string> nameSpaces, bool bWriteEmptyNodes = false)
        {
            XElement _returnXml = new XElement(nodeName);
            List<string> Exceptions = new List<string>();
            if (providedObject != null)
            {
                try
                {
                    Type type = providedObject.GetType();
                    Object c = Convert.ChangeType(providedObject, type);

                    //PropInfo is all props in the type including all specified... 
                    List<PropertyInfo> PropInfo = new List<PropertyInfo>();
                    PropInfo.AddRange(type.GetProperties());

                    object providedValue = null;
                    Type providedType = null;
                    string val = string.Empty;
                    string providedName = string.Empty;
                    bool specifiedValue = true;
                    PropertyInfo specPropVal;
                    //select out only the Specified fields. 
                    Dictionary<string, PropertyInfo> PropSpecifiedInfo = PropInfo.Where(field => field.Name.EndsWith("Specified")).ToDictionary(x => x.Name);
                    //loop thru all props in type. 
                    foreach (PropertyInfo pi in PropInfo)
                    {
                        try
                        {
                            ///assume we do want to write out the prop
                            specifiedValue = true;
                            providedName = pi.Name;

                            //Skip the cases where the Name already ends in Specified as this is a special case
                            if (providedName.EndsWith("Specified"))
                            {
                                continue;
                            }
                            
                            //Update the specified field 
                            if (PropSpecifiedInfo.TryGetValue(providedName + "Specified",out specPropVal )) 
                                specifiedValue = (bool)(specPropVal.GetValue(c, null));

                            //get the value of the property 
                            val = string.Empty;
                            providedValue = pi.GetValue(c, null);
                            // A null value and a false companion both count as absent.
                            if (providedValue != null & specifiedValue)
                            {
                                //test the type
                                providedType = providedValue.GetType();
                                // An array becomes repeated sibling elements named after the
                                // property; for example, Lines = [a, b] gives two <Lines>
                                // children, each serialised recursively. A null item throws inside
                                // the recursion and is reported as this property's error.
                                if (providedType.IsArray)
                                {
                                    foreach (object o in providedValue as System.Collections.IEnumerable)
                                    {
                                        _returnXml.Add(ObjectToXElement(providedName, o, nameSpaces, false));
                                    }
                                }
                                else if (providedType.IsEnum)
                                {
                                    // Enums are written by member name. A value with no defined
                                    // name gives null, so no element is added.
                                    AddStringToXElement(_returnXml, providedName, Enum.GetName(providedType, providedValue), false);
                                }
                                else if (nameSpaces.Contains(providedType.Namespace))
                                {
                                    _returnXml.Add(ObjectToXElement(providedName, providedValue, nameSpaces, false));
                                }
                                else
                                {
                                    AddStringToXElement(_returnXml, providedName, providedValue.ToString(), false);
                                }


                            }
                            else
                            {
                                // Absent values produce an empty element only at the top level,
                                // because recursive calls always pass false for bWriteEmptyNodes.
                                if (bWriteEmptyNodes) 
                                { 
                                    AddStringToXElement(_returnXml, providedName, string.Empty, bWriteEmptyNodes);
                                }

                            }
                        }
                        catch (Exception pe)
                        {
                            Exceptions.Add(string.Format("Exception occurred when attempting to parse object <{0}> with param <{1}>. {2}", type.ToString(), providedName, pe.Message));
                        }
                    }
                }
                catch (Exception e)
                {
                    Exceptions.Add(string.Format("Exception occurred when attempting to parse object <{0}>. {1}", providedObject.GetType().ToString(), e.Message));
                }
            }
            else
            {
                // A null object is rejected rather than written as an empty element. For array
                // items, this shows up as a collected per-property error.
                throw new NullReferenceException("Null Object provided to Function ObjectToXElement.");
            }


            if (Exceptions.Count > 0)
            {
                string msg = string.Empty;
                // Each message is prefixed with a line break, so the text starts with an empty
                // line.
                foreach (string i in Exceptions) msg = string.Format("{0}\r\n{1}", msg, i);
                throw new Exception(msg);
            }
            

            return _returnXml;
        }

        /// <summary>
        /// Skips null or empty values unless bAddEmptyStrings is set, in which case an empty
        /// element is added.
        /// </summary>
        private void AddStringToXElement(XElement xElement, string sElementName, string sValue, bool bAddEmptyStrings = false)
        {
            if (!string.IsNullOrEmpty(sValue))
                xElement.Add(new XElement(sElementName, sValue));
            else if (bAddEmptyStrings) 
                xElement.Add(new XElement(sElementName, string.Empty));
        }

        public virtual void DirectoryBuilder(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Null or empty text is a no-op; otherwise the text is appended to LogFileName, and the
        /// file is created on the first write. Returns true in both cases; I/O errors surface as
        /// exceptions.
        /// </summary>
        public virtual bool WriteFile(string fileContents)
        {
            if (string.IsNullOrEmpty(fileContents))
            {
                return true;
            }
            File.AppendAllText(LogFileName, fileContents);

            return true;
        }

        /// <summary>
        /// A non-empty TMWorkingDir app setting takes precedence and is returned with a trailing
        /// backslash. Otherwise the folder of the entry assembly is used, or of this assembly when
        /// there is no entry assembly, with bin folders stripped. For example, C:\App\bin\Host.exe
        /// gives C:\App\, and C:\Site\TcWebServices\bin\ gives C:\Site\. Every \bin\ segment in the
        /// path is removed, not just the last one.
        /// </summary>
        public static string GetWorkingDir()
        {
            string _workingDir;
            if (System.Configuration.ConfigurationManager.AppSettings["TMWorkingDir"] != null)
            {
                _workingDir = System.Configuration.ConfigurationManager.AppSettings["TMWorkingDir"].ToString();
                if (!string.IsNullOrEmpty(_workingDir))
                {
                    if (!_workingDir.EndsWith(@"\"))
                    {
                        _workingDir += "\\";
                    }
                    return _workingDir;
                }
            }

            Assembly oAssembly = null;

            oAssembly = System.Reflection.Assembly.GetEntryAssembly();

            if (oAssembly == null)
            {
                oAssembly = Assembly.GetExecutingAssembly();
            }
            _workingDir = oAssembly.CodeBase;

            Uri uri = new Uri(_workingDir);
            _workingDir = uri.LocalPath.Substring(0, uri.LocalPath.LastIndexOf('\\') + 1);
            _workingDir = _workingDir.Replace("TcWebServices\\bin\\","");
            _workingDir = _workingDir.Replace("\\bin\\","\\");
            return _workingDir;
        }

        /// <summary>
        /// The handler is expected to fill args.Configuration; with no subscriber, the result is an
        /// empty string.
        /// </summary>
        public virtual string RequestTransactionConfiguration(string AccountID, string TransactionFormat)
        {
            if (this.OnRequestTransactionConfiguration != null)
            {
                IntegrationConfigurationEventArgs args = new IntegrationConfigurationEventArgs(AccountID, TransactionFormat, false);
                this.OnRequestTransactionConfiguration(this, args);
                return args.Configuration;
            }
            else return string.Empty;
                        
        }

        /// <summary>
        /// Passes a null NextDocumentControl.
        /// </summary>
        public virtual string RequestNextDocumentNumber(string AccountID, bool UsePartnerLevelSettings)
        {
            return RequestNextDocumentNumber(AccountID, UsePartnerLevelSettings, null);
        }

        /// <summary>
        /// Returns whatever the handler put in NextDocumentNumber, or an empty string when nothing
        /// is subscribed.
        /// </summary>
        public virtual string RequestNextDocumentNumber(string AccountID, bool UsePartnerLevelSettings, string NextDocumentControl)
        {
            if (this.OnRequestNextDocumentNumber != null)
            {
                IntegrationConfigurationEventArgs args = new IntegrationConfigurationEventArgs();
                args.PartnerLevelSettings = UsePartnerLevelSettings;
                args.NextDocumentControl = NextDocumentControl;
                this.OnRequestNextDocumentNumber(this, args);
                return args.NextDocumentNumber;
            }
            else return string.Empty;
            
        }

        /// <summary>
        /// Returns -1 when no handler is attached; otherwise it returns the SessionID the handler
        /// left in the args.
        /// </summary>
        public virtual int RequestSessionID()
        {
            if (this.OnRequestSessionID != null)
            {
                IntegrationConfigurationEventArgs args = new IntegrationConfigurationEventArgs();
                this.OnRequestSessionID(this, args);
                return args.SessionID;
            }
            else return -1;
            
        }

        /// <summary>
        /// Hands the configuration text to the host; does nothing when there is no subscriber.
        /// </summary>
        public virtual void UpdateTransactionConfiguration(string AccountID, string TransactionFormat, string Configuration)
        {
            if (this.OnUpdateTransactionConfiguration != null)
            {
                IntegrationConfigurationEventArgs args = new IntegrationConfigurationEventArgs(AccountID, TransactionFormat, Configuration, false);
                this.OnUpdateTransactionConfiguration(this, args);
            }
        }

        
        /// <summary>
        /// Each data operation takes an XML request and returns an XML node, and every concrete
        /// plugin must implement them.
        /// </summary>
        public abstract System.Xml.XmlNode GetItemList(System.Xml.XmlNode xmlRequest);
        public abstract System.Xml.XmlNode GetAddressList(System.Xml.XmlNode xmlRequest);
        public abstract System.Xml.XmlNode GetTransactionList(System.Xml.XmlNode xmlRequest);
        public abstract System.Xml.XmlNode GetPartnerList(System.Xml.XmlNode xmlRequest);
        public abstract System.Xml.XmlNode GetParameterValues(System.Xml.XmlNode xmlRequest);
        public abstract System.Xml.XmlNode ImportTransactions(System.Xml.XmlNode xmlRequest);
        public abstract System.Xml.XmlNode ExportTransactions(System.Xml.XmlNode xmlRequest);
        public abstract System.Xml.XmlNode Connect(System.Xml.XmlNode xmlRequest);
        public abstract void Disconnect();
        /// <summary>
        /// The default does nothing, so a plugin that does not override it always passes.
        /// </summary>
        public virtual void TestConnection() { }
    }
}
