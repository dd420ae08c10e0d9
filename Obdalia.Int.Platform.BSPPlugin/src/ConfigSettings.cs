using System;
using System.Collections.Generic;
using System.Xml;

namespace Obdalia.Int.Platform.BSPPlugin
{
    /// <summary>
    /// Manage the parter, document and company level format settings 
    /// </summary>
    public class ConfigSettings
    {
        //Company level format settings always uses this FormatConfigID value
        private const int COMPANY_FORMAT_CONFIG_ID = -1;

        //Index into the config settings list for the company level config settings (if present)
        private const int COMPANY_INDEX = 0;

        //Specifies if partner level settings will be used
        private const string SETTING_USE_PRTNR_LEVEL = "UsePartnerLevelSettings";

        //Index into the config settings list that will be used by Get\SetValue methods
        private int _iCurrentIndex;

        //Collection of format config settings
        private List<ConfigSetting> _ConfigSettingsList;


        /// <summary>
        /// Default constructor
        /// </summary>
        public ConfigSettings()
        {
            // The list position of an entry is what Get and Set use, so entries are never
            // reordered or removed except by Clear.
            _ConfigSettingsList = new List<ConfigSetting>();
            // A value of -1 or 0 sends every Get and Set to the company level entry at index 0.
            _iCurrentIndex = -1;

        }

        /// <summary>
        /// Property to return the format config settings count  present in this objects config settings list
        /// </summary>
        public int Count
        {
            get { return _ConfigSettingsList.Count; }

        }
        /// <summary>
        /// Return the xml document for the specified format config settings
        /// </summary>
        /// <param name="iIndex">Index into the format config settings list</param>
        /// <returns></returns>
        public XmlNode GetXml(int iIndex)
        {
            XmlNode xNode = null;
            // A negative index is not checked here, so only the upper bound returns null; a
            // negative one throws.
            if (iIndex < _ConfigSettingsList.Count)
                xNode = _ConfigSettingsList[iIndex].xmlDoc.SelectSingleNode(".");
            return xNode;
        }
        /// <summary>
        /// Return the account id for the specified format config settings
        /// </summary>
        /// <param name="iIndex">Index into the format config settings list</param>
        /// <returns></returns>
        public string GetAcctId(int iIndex)
        {
            string sAcctId = string.Empty;
            if (iIndex < _ConfigSettingsList.Count)
                sAcctId = _ConfigSettingsList[iIndex].AcctId;
            return sAcctId;
        }


        /// <summary>
        /// Return the document type for the specified format config settings
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        public string GetTxnType(int iIndex)
        {
            string sTxnType = string.Empty;
            if (iIndex < _ConfigSettingsList.Count)
                sTxnType = _ConfigSettingsList[iIndex].TxnType;
            return sTxnType;
        }

        /// <summary>
        /// Adds the speciied config setting to the list that this object will manage
        /// </summary>
        /// <param name="sConfigSettings">Config settings xml</param>
        /// <param name="sAcctId">Partner (Account Id) associated with these config settings</param>
        /// <param name="sTxnType">Document (Transaction Code) associated with these config settings</param>
        public void Add (string sConfigSettings, string sAcctId, string sTxnType)
        {
            // Every early return below still calls SetIndex, so a rejected Add always leaves the
            // current index pointing at an existing entry or at -1.
            int iFormatConfigID;            
            ConfigSetting oCS = new ConfigSetting();
            
            // Stays -1 unless the root carries a parsable FormatConfigID, so an entry without one
            // can only be the company level entry.
            oCS.FormatConfigID = COMPANY_FORMAT_CONFIG_ID;
            oCS.AcctId = sAcctId;           
            oCS.TxnType = sTxnType;
           

            //Load the xml config setting
            oCS.xmlDoc = new XmlDocument();
            try
            {
                oCS.xmlDoc.LoadXml(sConfigSettings);
            }
            catch
            {
                // Unparsable XML is silently dropped; the index falls back to the company entry,
                // or to -1 when the list is empty.
                SetIndex(COMPANY_FORMAT_CONFIG_ID);
                return;
            }          

            //Drop the xml declaration so the root element is the first child
            if (oCS.xmlDoc.FirstChild is XmlDeclaration)
                oCS.xmlDoc.RemoveChild(oCS.xmlDoc.FirstChild);

            //If for what ever reason there are no settings nodes defined then don't add 
            if (oCS.xmlDoc.SelectSingleNode(".").FirstChild.ChildNodes.Count == 0)
            {
                SetIndex(COMPANY_FORMAT_CONFIG_ID);
                return;
            }

            //Determine the format config id, the company level settings will have "-1" as the format config id
            iFormatConfigID = COMPANY_FORMAT_CONFIG_ID;
            XmlNode xNode = oCS.xmlDoc.SelectSingleNode(".").FirstChild;
            if (xNode.Attributes["FormatConfigID"] != null)
            {
                // A non-numeric FormatConfigID is treated the same as a missing one, that is as
                // company level.
                if (!int.TryParse(xNode.Attributes["FormatConfigID"].Value, out iFormatConfigID))
                    iFormatConfigID = COMPANY_FORMAT_CONFIG_ID;
            }

            //If we don't have a valid format config id (-1 or duplicate) then don't add
            if (iFormatConfigID == COMPANY_FORMAT_CONFIG_ID)
            {
                // Only the very first entry may be company level. A later entry with no id is not
                // added, which keeps the company settings at index 0.
                if (_ConfigSettingsList.Count > 0)
                {
                    SetIndex(COMPANY_FORMAT_CONFIG_ID);
                    return;
                }
            }
            else
            {
                //If we already found settings for this format config id then set the index
                if (IsDuplicateFormatConfigID(iFormatConfigID))
                {
                    // A repeated FormatConfigID keeps the first entry's XML; the new XML is
                    // discarded, and the index moves to the existing entry.
                    SetIndex(iFormatConfigID);
                    return;
                }
                else
                    oCS.FormatConfigID = iFormatConfigID;
            }

            //See if we should use partner level settings
            oCS.UsePartnerLevelSettings = GetUsePartnerLevelSetting(oCS.xmlDoc.SelectSingleNode(".").FirstChild.ChildNodes);

            //Add 
            _ConfigSettingsList.Add(oCS);

            //Set the index
            SetIndex(iFormatConfigID);

        }
        /// <summary>
        /// Clears all of the config settings
        /// </summary>
        public void Clear()
        {
            // The current index is not reset here, so call Add or SetIndex before using Get or Set
            // again.
            _ConfigSettingsList.Clear();

        }
        /// <summary>
        /// Specifies if the format config settings have been updated
        /// </summary>
        /// <param name="iIndex">Index of the format config settings</param>
        /// <returns></returns>
        public bool IsUpdated(int iIndex)
        {
            if (iIndex >= _ConfigSettingsList.Count)
                return false;
            return _ConfigSettingsList[iIndex].Updated;
        }
        /// <summary>
        /// Sets the current index at the specified account id and document type
        /// </summary>
        /// <param name="sAcctId">Account id</param>
        /// <param name="sDocument">Document (transaction codes) type</param>
        public void SetIndex(string sAcctId, string sDocument)
        {

            for (int i = 0; i < _ConfigSettingsList.Count; i++)
            {
                // A non-short-circuit & is used, so both comparisons always run. The first match
                // wins, and if nothing matches the current index is left unchanged.
                if (_ConfigSettingsList[i].AcctId == sAcctId &
                     _ConfigSettingsList[i].TxnType == sDocument)
                {
                    _iCurrentIndex = i;


                    return;
                }
            }
        }
        /// <summary>
        /// Returns the value for the specied setting name (Double)
        /// Note: Based on the format config settings selected for processing and the settings from the specified partner the appropriate value 
        /// will be determined and returned
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="dDefault">Returned if value is not found</param>
        /// <returns></returns>
        public double GetDoubleValue(string sName, double dDefault)
        {
            string sValue = GetValue(sName);
            double dValue;
            // TryParse uses the current culture, so a setting such as "1.5" may fail to parse
            // under a comma decimal culture and return dDefault.
            if (!double.TryParse(sValue, out dValue))
                dValue = dDefault;
            return dValue;
        }
        /// <summary>
        /// Returns the value for the specied setting name from partner or company level settings (Double)
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="dDefault">Returned if value is not found</param>
        /// <param name="bFromPartner">If true, return the partner level value, if not the company level value</param>
        /// <returns></returns>
        public double GetDoubleValue(string sName, double dDefault, bool bFromPartner)
        {
            double dValue;
            // If the company entry lacks the name, sValue stays empty and the parse falls back to
            // dDefault.
            string sValue = ""; ;
            if (bFromPartner)
                sValue = GetValue(sName);
            else
                GetValue(sName, 0, out sValue);            

            if (!double.TryParse(sValue, out dValue))
                dValue = dDefault;
            return dValue;
        }
        /// <summary>
        /// Returns the value for the specied setting name (Bool)
        /// Note: Based on the format config settings selected for processing and the settings from the specified partner the appropriate value 
        /// will be determined and returned
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="bDefault">Returned if value is not found</param>
        /// <returns></returns>
        public bool GetBoolValue(string sName, bool bDefault)
        {
            string sValue = GetValue(sName);
            bool bValue;
            // bool.TryParse accepts only "True" or "False", ignoring case and surrounding
            // whitespace; "1" or "yes" returns bDefault.
            if (!bool.TryParse(sValue, out bValue))
                bValue = bDefault;
            return bValue;
        }
        /// <summary>
        /// Returns the value for the specied setting name from partner or company level settings (Bool)
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="bDefault">Returned if value is not found</param>
        /// <param name="bFromPartner">If true, return the partner level value, if not the company level value</param>
        /// <returns></returns>
        public bool GetBoolValue(string sName, bool bDefault, bool bFromPartner)
        {
            string sValue = "";
            bool bValue;
            if (bFromPartner)
                sValue = GetValue(sName);
            else
                GetValue(sName, 0, out sValue);
            
            if (!bool.TryParse(sValue, out bValue))
                bValue = bDefault;
            return bValue;
        }
        /// <summary>
        /// Returns the setting value for the specified name
        /// Note: Based on the format config settings selected for processing and the settings from the specified partner the appropriate value 
        /// will be determined and returned
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <returns></returns>
        public string GetValue(string sName)
        {
            return GetValue(sName, string.Empty);
        }
        /// <summary>
        /// Returns the value for the specied setting name 
        /// Note: Based on the format config settings selected for processing and the settings from the specified partner the appropriate value 
        /// will be determined and returned
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="sDefault">Returned if value is not found</param>
        /// <returns></returns>
        public string GetValue(string sName, string sDefault)
        {
            string sValue = string.Empty;

            // With no partner entry selected, only the company entry is read.
            if (_iCurrentIndex <= COMPANY_INDEX)
            {
                if (!GetValue(sName, COMPANY_INDEX, out sValue))
                    sValue = sDefault;

            }
            else
            {
                // The partner's own UsePartnerLevelSettings takes precedence; the company value
                // decides only when the partner's is NotSet.
                UsePartnerLevelSetting eUseCoPSettings = _ConfigSettingsList[_iCurrentIndex].UsePartnerLevelSettings;
                UsePartnerLevelSetting eCoPrefs = _ConfigSettingsList[COMPANY_INDEX].UsePartnerLevelSettings;

                // If both are NotSet, partner first is the default. A partner value found here
                // wins and company is the fallback.
                if ((eUseCoPSettings == UsePartnerLevelSetting.True) ||
                    (eUseCoPSettings == UsePartnerLevelSetting.NotSet && eCoPrefs == UsePartnerLevelSetting.True) ||
                    (eUseCoPSettings == UsePartnerLevelSetting.NotSet && eCoPrefs == UsePartnerLevelSetting.NotSet))
                {
                    if (!GetValue(sName, _iCurrentIndex, out sValue))
                    {
                        if (!GetValue(sName, COMPANY_INDEX, out sValue))
                            sValue = sDefault;
                    }
                }
                else if ((eUseCoPSettings == UsePartnerLevelSetting.False) ||
                           (eUseCoPSettings == UsePartnerLevelSetting.NotSet && eCoPrefs == UsePartnerLevelSetting.False))
                {

                    if (!GetValue(sName, COMPANY_INDEX, out sValue))
                    {
                        if (!GetValue(sName, _iCurrentIndex, out sValue))
                            sValue = sDefault;

                    }
                }
                else
                    sValue = sDefault;

            }
            return sValue;
        }
        /// <summary>
        /// Returns the value for the specied setting name from partner or company level settings 
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="sDefault">Returned if value is not found</param>
        /// <param name="bFromPartner">If true, return the partner level value, if not the company level value</param>
        /// <returns></returns>
        public string GetValue(string sName, string sDefault, bool bFromPartner)
        {

            string sValue = "";
            if (bFromPartner)
                sValue = GetValue(sName, sDefault);
            else if (!GetValue(sName, COMPANY_INDEX, out sValue))
                sValue = sDefault;

            return sValue;
        }
        /// <summary>
        /// Returns the value for the specied setting name for the specified format config settings list item
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="iSettingsIndex">Format settings list index</param>
        /// <param name="sValue">Returned value</param>
        /// <returns></returns>
        private bool GetValue(string sName, int iSettingsIndex, out string sValue)
        {

            sValue = string.Empty;
            if (iSettingsIndex >= _ConfigSettingsList.Count)
                return false;
            XmlNode xNode;
            // Every child of the root must have a Name attribute, or the lookup throws
            // NullReferenceException; comment or text nodes would also fail here.
            XmlNodeList xNodeList = _ConfigSettingsList[iSettingsIndex].xmlDoc.SelectSingleNode(".").FirstChild.ChildNodes;
            for (int i = 0; i < xNodeList.Count; i++)
            {
                xNode = (XmlNode)xNodeList[i];
                // Names match case-insensitively using the current culture's ToUpper; the first
                // matching element wins.
                if (xNode.Attributes["Name"].Value.ToUpper() == sName.ToUpper())
                {
                    sValue = xNode.InnerText;
                    return true;
                }

            }
            return false;

        }
        /// <summary>
        /// Sets the value for the specified setting name
        /// Note: Based on the format config settings selected for processing and the settings from the specified partner the appropriate value 
        /// will be determined and set
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="sValue">Value to set the setting element to</param>
        public void SetValue(string sName, string sValue)
        {
            // SetValue mirrors the GetValue precedence so a written value is the one later reads
            // return.
            if (_iCurrentIndex <= COMPANY_INDEX)
            {
                SetValue(sName, COMPANY_INDEX, sValue);

            }
            else
            {
                UsePartnerLevelSetting eUseCoPSettings = _ConfigSettingsList[_iCurrentIndex].UsePartnerLevelSettings;
                UsePartnerLevelSetting eCoPrefs = _ConfigSettingsList[COMPANY_INDEX].UsePartnerLevelSettings;
                if ((eUseCoPSettings == UsePartnerLevelSetting.True) ||
                   (eUseCoPSettings == UsePartnerLevelSetting.NotSet && eCoPrefs == UsePartnerLevelSetting.True) ||
                   (eUseCoPSettings == UsePartnerLevelSetting.NotSet && eCoPrefs == UsePartnerLevelSetting.NotSet))
                {
                    // A name missing at both levels is not created; the call does nothing.
                    if (!SetValue(sName, _iCurrentIndex, sValue))
                        SetValue(sName, COMPANY_INDEX, sValue);
                }
                else if ((eUseCoPSettings == UsePartnerLevelSetting.False) ||
                          (eUseCoPSettings == UsePartnerLevelSetting.NotSet && eCoPrefs == UsePartnerLevelSetting.False))
                {
                    if (!SetValue(sName, COMPANY_INDEX, sValue))
                        SetValue(sName, _iCurrentIndex, sValue);
                }

            }
        }
        /// <summary>
        /// Sets the value for the specified setting name and is to be set for the partner or company level settings
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="sValue">Value to set the setting element to</param>
        /// <param name="bToPartner">If true, set the partner level setting, if not set the company level value</param>
        public void SetValue(string sName, string sValue, bool bToPartner)
        {
            if (bToPartner)
                SetValue(sName, sValue);
            else
                SetValue(sName, COMPANY_INDEX, sValue);
        }
        /// <summary>
        /// Sets the value for the specified setting name at the specified format config list position
        /// </summary>
        /// <param name="sName">Setting element Name attribute value</param>
        /// <param name="iSettingsIndex">Format settings list index</param>
        /// <param name="sValue">Value to set the setting element to</param>
        /// <returns></returns>
        private bool SetValue(string sName, int iSettingsIndex, string sValue)
        {
            if (iSettingsIndex >= _ConfigSettingsList.Count)
                return false;

            XmlNode xNode;
            XmlNodeList xNodeList = _ConfigSettingsList[iSettingsIndex].xmlDoc.SelectSingleNode(".").FirstChild.ChildNodes;
            for (int i = 0; i < xNodeList.Count; i++)
            {

                xNode = (XmlNode)xNodeList[i];
                if (xNode.Attributes["Name"].Value.ToUpper() == sName.ToUpper())
                {
                    // Only the in-memory XML changes. Callers use IsUpdated and GetXml to find and
                    // persist changed entries.
                    xNode.InnerText = sValue;
                    // ConfigSetting is copied out, changed and stored back, which suggests it is a
                    // struct; setting Updated on the list element directly would not compile for a
                    // struct.
                    ConfigSetting cs = _ConfigSettingsList[iSettingsIndex];
                    cs.Updated = true;
                    _ConfigSettingsList[iSettingsIndex] = cs;


                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns how the partner level setting will be used
        /// </summary>
        /// <param name="xmlNodeList">Xml node list to search</param>
        /// <returns></returns>
        private UsePartnerLevelSetting GetUsePartnerLevelSetting(XmlNodeList xmlNodeList)
        {
            UsePartnerLevelSetting eResult = UsePartnerLevelSetting.NotSet;
            bool bResult;
            XmlNode xNode;
            int i = 0;
            bool bFound = false;
            while (!bFound && i < xmlNodeList.Count)
            {
                xNode = (XmlNode)xmlNodeList[i];
                if (xNode.Attributes["Name"].Value.ToUpper() == SETTING_USE_PRTNR_LEVEL.ToUpper())
                {
                    // A value that is neither true nor false leaves NotSet, yet still ends the
                    // search, so a later duplicate is ignored.
                    if (bool.TryParse(xNode.InnerText, out bResult))
                    {
                        if (bResult)
                            eResult = UsePartnerLevelSetting.True;
                        else
                            eResult = UsePartnerLevelSetting.False;

                    }
                    bFound = true;
                }
                else
                    i++;

            }

            return eResult;
        }

        /// <summary>
        /// Set the index to the specified format settings list item
        /// </summary>
        /// <param name="iFormatConfigID">Format config setting id</param>
        private void SetIndex(int iFormatConfigID)
        {
            // An id with no entry leaves the index at -1, which GetValue treats as company level.
            _iCurrentIndex = -1;

            bool bFound = false;
            int i =0;
            while (!bFound && i < _ConfigSettingsList.Count)
            {
                if (_ConfigSettingsList[i].FormatConfigID == iFormatConfigID)
                {
                    _iCurrentIndex = i;
                    bFound = true;
                }
                else
                    i++;
            }
        }

        /// <summary>
        /// Determines if the specifed Format Config ID is present in the settings list
        /// </summary>
        /// <param name="iFormatConfigID">Format config id</param>
        /// <returns></returns>
        private bool IsDuplicateFormatConfigID(int iFormatConfigID)
        {
            int j = 0;
            while (j <= _ConfigSettingsList.Count - 1)
            {

                if (_ConfigSettingsList[j].FormatConfigID == iFormatConfigID)
                    return true;

                j += 1;
            }
            return false;
        }
    }
}
