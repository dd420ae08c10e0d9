using System;
using System.Text.RegularExpressions;

namespace Obdalia.Int.Platform.BSPPlugin
{
    /// <summary>
    /// Provides operations to determine the inclusion of a string document number in a string based RangeFrom and RangeTo document numbers
    /// </summary>
    public class DocumentNumberWithinRangeComparer
    {
        /// <summary>
        /// Retrieve Numeric string and split string into pre and post (numeric) strings
        /// Post is converted to an int for numeric comparissons if feasible.
        /// if numeric conversion not feasible then see if int makes sense,
        ///    then convert from string to int
        /// </summary>
        private Regex IntRegex = new Regex(REGEX_PATTERN, RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private string _sRangeFrom = string.Empty;
        /// <summary>
        /// RangeFrom Document Number
        /// </summary>
        public string RangeFrom 
        {
            get { return _sRangeFrom; }
            set 
            {
                //handle null
                if (string.IsNullOrWhiteSpace(value))
                {
                    // Clearing the range also clears the number and prefix flags, so the bound
                    // no longer applies to comparisons.
                    _sRangeFrom = string.Empty;
                    _iRangeFromNum = null;
                    _bRangeFromNumSet = false;
                    _sRangeFromPrefix = string.Empty;
                    _bRangeFromPrefixSet = false;
                }
                else
                {
                    //handle actual string.  Split out prefix and numeric
                    _sRangeFrom = value;

                    // Only the trailing run of digits becomes the number; for example "INV0042"
                    // gives prefix "INV" and number 42.
                    match = IntRegex.Match(value);
                    if (match.Success)
                    {
                        // A trailing run over 2147483647 leaves the number unset.
                        int iNum;
                        _bRangeFromNumSet = int.TryParse(match.Groups[1].Value, out iNum);
                        _iRangeFromNum = _bRangeFromNumSet ? iNum : (int?)null;
                    }
                    else
                    {
                        _iRangeFromNum = null;
                        _bRangeFromNumSet = false;
                    }

                    // The prefix is everything except the trailing digits, so "12A" has no
                    // trailing number and its whole text is the prefix.
                    var tempString = Regex.Replace(value, REGEX_PATTERN, string.Empty);
                    if (string.IsNullOrWhiteSpace(tempString))
                    {
                        _sRangeFromPrefix = string.Empty;
                        _bRangeFromPrefixSet = false;
                    }
                    else
                    {
                        _sRangeFromPrefix = tempString;
                        _bRangeFromPrefixSet = true;
                    }
                }

                // This must run after both flags are set, since either range end can switch
                // number-only mode on or off.
                updateNumCompareOnly();
            }
        }

        private const string REGEX_PATTERN = @"(\d+)$";

        private string _sRangeFromPrefix;
        private int? _iRangeFromNum = null;
        private bool _bRangeFromPrefixSet = false;
        private bool _bRangeFromNumSet = false;

        private string _sRangeTo = string.Empty;
        /// <summary>
        /// RangeTo Document Number
        /// </summary>
        public string RangeTo
        {
            get { return _sRangeTo; }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    _sRangeTo = string.Empty;
                    _iRangeToNum = null;
                    _bRangeToNumSet = false;
                    _sRangeToPrefix = string.Empty;
                    _bRangeToPrefixSet = false;
                }
                else
                {
                    _sRangeTo = value;

                    match = IntRegex.Match(value);
                    if (match.Success)
                    {
                        int iNum;
                        _bRangeToNumSet = int.TryParse(match.Groups[1].Value, out iNum);
                        _iRangeToNum = _bRangeToNumSet ? iNum : (int?)null;
                    }
                    else
                    {
                        _iRangeToNum = null;
                        _bRangeToNumSet = false;
                    }

                    var tempString = Regex.Replace(value, REGEX_PATTERN, string.Empty);
                    if (string.IsNullOrWhiteSpace(tempString))
                    {
                        _sRangeToPrefix = string.Empty;
                        _bRangeToPrefixSet = false;
                    }
                    else
                    {
                        _sRangeToPrefix = tempString;
                        _bRangeToPrefixSet = true;
                    }
                }

                updateNumCompareOnly();
            }
        }

        private string _sRangeToPrefix;
        private int? _iRangeToNum = null;
        private bool _bRangeToPrefixSet = false;
        private bool _bRangeToNumSet = false;

        /// <summary>
        /// Constructor with initializers
        /// </summary>
        /// <param name="from">string, document number</param>
        /// <param name="to">string, document number</param>
        public DocumentNumberWithinRangeComparer(string from = "", string to = "")
        {
            // RangeFrom is assigned before IntRegex is needed, so the field initializer must run
            // first; it does, because field initializers precede the constructor body.
            RangeFrom = from;
            RangeTo = to;
        }

        //set to true if numberonly comparer is more effective
        private bool _bNumCompareOnly = false;
        private void updateNumCompareOnly()
        {
            // Number-only mode needs purely numeric bounds at both ends, for example From "100"
            // and To "200".
            _bNumCompareOnly = _bRangeFromNumSet && _bRangeToNumSet &&
                !_bRangeFromPrefixSet && !_bRangeToPrefixSet;
        }

        Match match;

        /// <summary>
        /// Determines if the specified document number is between the RangeFrom and RangeTo  document numbers
        /// </summary>
        /// <param name="sDocNum"></param>
        /// <returns></returns>
        public bool IncludeInResults(string sDocNum)
        {
            bool bResult = true;
            bool bConverted = false;
            int iDocNum = 0;

            //if number only result faster
            if (_bNumCompareOnly)
            {
                // In this mode a document number with any letters fails int.TryParse and is
                // excluded.
                bResult = CompareNumbers(sDocNum);
            }
            //else, do slower pre\post evaluation
            else
            {
                //capture trailing numbers for type comp.
                match = IntRegex.Match(sDocNum);
                if (match.Success)
                {
                    // TryParse rather than Parse, so a trailing digit run that overflows int skips
                    // the number check instead of throwing.
                    bConverted = int.TryParse(match.Groups[1].Value, out iDocNum);
                }

                string sDocPrefix;
                var tempString = Regex.Replace(sDocNum, REGEX_PATTERN, string.Empty);
                if (string.IsNullOrWhiteSpace(tempString))
                {                   
                    sDocPrefix = string.Empty;
                }
                else
                {
                    sDocPrefix = tempString;
                }

                // Prefixes are compared as strings first; the number bounds apply only when the
                // prefix equals that bound's prefix.
                bResult = CompareStrings(sDocPrefix);

                //if numbers are valid and prefixes are the same, compare numbers
                if (bConverted)
                {
                    // Example: From "INV100" excludes "INV099", but "INVB001" is judged by prefix
                    // alone, because "INVB" sorts after "INV".
                    if ( bResult && sDocPrefix == _sRangeFromPrefix && _bRangeFromNumSet &&
                        iDocNum < _iRangeFromNum )
                    {
                        bResult = false;
                    }

                    if (bResult && sDocPrefix == _sRangeToPrefix && _bRangeToNumSet && 
                        iDocNum > _iRangeToNum )
                    {
                        bResult = false; 
                    }

                }
            }

            return bResult;
            
        }

        //This is crazy shorthand, but functionally does the following
        /// <summary>
        /// Determines if the specifed Document Number is between the RangeFrom and RangeTo document numbers
        /// 
        ///     bool bResult = false;
        ///     if (_bRangeFromNumSet && _bRangeToNumSet)
        ///     {
        ///         if (iLookUp >= _iRangeFromNum && iLookUp <= _iRangeToNum)
        ///             { bResult = true; }
        ///     }
        ///     else if (_bRangeFromNumSet)
        ///     {
        ///         if (iLookUp >= _iRangeFromNum)
        ///             { bResult = true; }
        ///     }
        ///     else if (_bRangeToNumSet)
        ///     {
        ///         if (iLookUp <= _iRangeToNum)
        ///             { bResult = true; }
        ///     }
        ///     else
        ///         { bResult = false; }
        ///     
        ///     return bResult;
        /// </summary>
        /// <param name="sDocNum">Document number</param>
        /// <returns></returns>
        private bool CompareNumbers(string sDocNum)
        {
            bool bResult = true;
            int iLookUp;

            // With no number bound set, any integer document number passes.
            if (int.TryParse(sDocNum, out iLookUp))
            {
                //If both FROM and TO are numbers then the Lookup value is examined in numeric comparisions.                
                //If only FROM Lookup value is >= the FROM document number                 
                //or if only TO then the Lookup value is <= the TO document number
                if (_bRangeFromNumSet && _bRangeToNumSet)
                    bResult = iLookUp >= _iRangeFromNum && iLookUp <= _iRangeToNum;
                else if (_bRangeFromNumSet)
                    bResult = iLookUp >= _iRangeFromNum;
                else if (_bRangeToNumSet)
                    bResult = iLookUp <= _iRangeToNum;
                
            }
            else
                bResult = false;

            return bResult;

        }
        /// <summary>
        /// Determines if the specified Document Prefix is between the Prefix of the RangeFrom and RangeTo document numbers
        /// 
        /// Function achieves the following:
        ///     bool bResult = false;
        ///     if (_bRangeFromPrefixSet && _bRangeToPrefixSet)
        ///     {
        ///         if (string.Compare(sDocPrefix, _sRangeFromPrefix) >= 0 &&
        ///            string.Compare(sDocPrefix, _sRangeToPrefix) <= 0)
        ///             { bResult = true; }
        ///     }
        ///     else if (_bRangeFromPrefixSet)
        ///     {
        ///         if (string.Compare(sDocPrefix, _sRangeFromPrefix) >= 0)
        ///             { bResult = true; }                
        ///     }
        ///     else if (_bRangeToPrefixSet)
        ///     {
        ///         if (string.Compare(sDocPrefix, _sRangeToPrefix) <= 0)
        ///             { bResult = true; }             
        ///     }
        ///     else
        ///         { bResult = false; }
        ///     
        ///     return bResult;
        /// </summary>
        /// <param name="sDocPrefix">Document prefix</param>
        /// <returns></returns>
        private bool CompareStrings(string sDocPrefix)
        {
            bool bResult = true;

            //If both FROM and TO prefixes are specified then the document prefix is examined in alphabetical comparisions.                
            //If only FROM prefix the document prefix is |= the FROM prefix                 
            //or if only TO then the document prefix is <= the TO prefix

            if (_bRangeFromPrefixSet && _bRangeToPrefixSet )
               bResult =    string.Compare(sDocPrefix, _sRangeFromPrefix) >= 0 &&
                            string.Compare(sDocPrefix, _sRangeToPrefix) <= 0;
            else if (_bRangeFromPrefixSet)
                bResult = string.Compare(sDocPrefix, _sRangeFromPrefix) >= 0;
            else if (_bRangeToPrefixSet )
                bResult = string.Compare(sDocPrefix, _sRangeToPrefix) <= 0;

            return bResult;
            
        }

    }

}
