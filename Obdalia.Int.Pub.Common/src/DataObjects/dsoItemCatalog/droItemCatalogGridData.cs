/*
 * Holds one row of item catalog grid data as a data-contract object: an integer identifier, four
 * named text columns and 120 numbered text columns, ItemField1 through ItemField120. Every
 * property setter passes its backing field by reference, the new value and the property's own name
 * to UpdateField, inherited from droBaseDataRow, so all writes through the public API go through
 * that one base method. Two output paths read the same state: DataContractSerializer works through
 * the DataMember-marked properties, while the ToXml override reads the backing fields directly and
 * writes them in declaration order. No call order is required between members.
 */
namespace Obdalia.Int.Pub.Common.DataObjects.dsoItemCatalog
{
    /// <summary>
    /// Data contracts are opt-in, so only the members marked with DataMemberAttribute below are
    /// serialized and the private backing fields are never written on their own. With no Name or
    /// Namespace given, the contract takes the class name and a namespace built from the CLR
    /// namespace, so renaming or moving the class changes the contract that peers see.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute()]
    public class droItemCatalogGridData : Obdalia.Int.Pub.Common.DataObjects.droBaseDataRow
    {
        /// <summary>
        /// ItemCatDataID is the only non-string data member. With no Order set,
        /// DataContractSerializer emits this class's members in ordinal name order: CostOfSales,
        /// Expense, Income, ItemCatDataID, the numbered fields, then ItemTranslation. ItemCatDataID
        /// is therefore fourth in that stream but first in ToXml.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ItemCatDataID
        {
            // Returns the stored field as is. Reading a property never calls UpdateField and
            // touches no other state, so every getter in this class is free of side effects and
            // can be called in any order.
            get { return _iItemCatDataID; }
            // The field is passed by ref so that any assignment happens inside UpdateField, which
            // also receives the literal name. The compiler does not check that string, so renaming
            // the property without changing it leaves UpdateField receiving the old name.
            set { UpdateField(ref this._iItemCatDataID, value, "ItemCatDataID"); }
        }
        /// <summary>
        /// A row built with new starts at 0. DataContractSerializer does not run field initializers
        /// when it creates an instance, but an int field defaults to 0 anyway, so an ItemCatDataID
        /// missing from the payload reads 0 on both paths.
        /// </summary>
        private int _iItemCatDataID = 0;

        /// <summary>
        /// ItemTranslation sorts after every ItemField name because 'T' follows 'F' in ordinal
        /// comparison. That makes it the 125th and last member DataContractSerializer writes for
        /// this class, while ToXml writes it second.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemTranslation
        {
            get { return _sItemTranslation; }
            // As with every setter here, this class applies no null, length or format check before
            // handing the value to UpdateField; whatever checking happens, if any, is inside the
            // base method.
            set { UpdateField(ref this._sItemTranslation, value, "ItemTranslation"); }
        }
        /// <summary>
        /// The string.Empty initializer only applies to rows created with new. A row created by
        /// DataContractSerializer skips initializers, so a string member missing from the incoming
        /// data stays null rather than empty, and code reading these properties after
        /// deserialization must allow for null.
        /// </summary>
        private string _sItemTranslation = string.Empty;

        /// <summary>
        /// Income, Expense and CostOfSales are held as text, not numbers. This class parses,
        /// formats and validates nothing, so converting them to amounts, and any culture-dependent
        /// handling of separators, happens wherever the values are produced or consumed.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Income
        {
            get { return _sIncome; }
            // Setting Income twice with the same string still calls UpdateField twice; whether an
            // equal value counts as a change is decided in the base method, not in this setter.
            set { UpdateField(ref this._sIncome, value, "Income"); }
        }
        private string _sIncome = string.Empty;

        /// <summary>
        /// Expense falls between CostOfSales and Income in the serializer's ordinal order because
        /// 'C' &lt; 'E' &lt; 'I', so it is second in the data-contract stream and fourth in ToXml.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Expense
        {
            get { return _sExpense; }
            set { UpdateField(ref this._sExpense, value, "Expense"); }
        }
        /// <summary>
        /// Each backing field is written only by its setter's UpdateField call.
        /// DataContractSerializer also goes through that setter because the attribute is on the
        /// property, so deserialization runs UpdateField once for each member present in the
        /// payload.
        /// </summary>
        private string _sExpense = string.Empty;

        /// <summary>
        /// CostOfSales comes first in the serialized contract, since 'C' is the lowest leading
        /// letter among all 125 member names, yet it is the fifth value written by ToXml.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CostOfSales
        {
            get { return _sCostOfSales; }
            set { UpdateField(ref this._sCostOfSales, value, "CostOfSales"); }
        }
        /// <summary>
        /// Like the other text fields, an unset CostOfSales is an empty string on a new row.
        /// Nothing in the class distinguishes a value never set from one deliberately set to empty.
        /// </summary>
        private string _sCostOfSales = string.Empty;

        /// <summary>
        /// ItemField1 opens a run of 120 members that share one shape: a DataMember string property
        /// whose setter calls UpdateField with its own name, backed by a private field initialized
        /// to string.Empty. Each member's number appears in the property name, the field name, the
        /// setter's literal and the ToXml call, and all of them must agree.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField1
        {
            // Worked mapping for one member: reading ItemField1 returns _sItemField1, and
            // assigning it passes ref _sItemField1, the new value and the string "ItemField1" to
            // UpdateField.
            get { return _sItemField1; }
            set { UpdateField(ref this._sItemField1, value, "ItemField1"); }
        }
        private string _sItemField1 = string.Empty;

        /// <summary>
        /// In the serializer's ordinal order, ItemField2 does not follow ItemField1. "ItemField1"
        /// is a prefix of ItemField10 to ItemField19 and ItemField100 to ItemField120, so all 32 of
        /// those sort between them. ItemField2 ends up 33rd among the numbered members and 37th
        /// overall, after the four named members that sort before the numbered run. ToXml writes it
        /// straight after ItemField1.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField2
        {
            get { return _sItemField2; }
            set { UpdateField(ref this._sItemField2, value, "ItemField2"); }
        }
        private string _sItemField2 = string.Empty;

        /// <summary>
        /// The class keeps no relationship between numbered fields: any subset may be empty, and
        /// two fields may hold identical text, since no duplicate or cross-field check exists here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField3
        {
            get { return _sItemField3; }
            set { UpdateField(ref this._sItemField3, value, "ItemField3"); }
        }
        private string _sItemField3 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField4
        {
            get { return _sItemField4; }
            set { UpdateField(ref this._sItemField4, value, "ItemField4"); }
        }
        private string _sItemField4 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField5
        {
            get { return _sItemField5; }
            set { UpdateField(ref this._sItemField5, value, "ItemField5"); }
        }
        private string _sItemField5 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField6
        {
            get { return _sItemField6; }
            set { UpdateField(ref this._sItemField6, value, "ItemField6"); }
        }
        private string _sItemField6 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField7
        {
            get { return _sItemField7; }
            set { UpdateField(ref this._sItemField7, value, "ItemField7"); }
        }
        private string _sItemField7 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField8
        {
            get { return _sItemField8; }
            // A property cannot be passed by ref in C#, which is why each setter hands UpdateField
            // the backing field rather than the property itself.
            set { UpdateField(ref this._sItemField8, value, "ItemField8"); }
        }
        private string _sItemField8 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField9
        {
            get { return _sItemField9; }
            set { UpdateField(ref this._sItemField9, value, "ItemField9"); }
        }
        private string _sItemField9 = string.Empty;

        /// <summary>
        /// ItemField10 is where ordinal and numeric order part ways. The serializer writes
        /// ItemField10, then ItemField100 to ItemField109, and only then ItemField11, so
        /// ItemField100 appears right after ItemField10 in the data-contract stream.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField10
        {
            get { return _sItemField10; }
            set { UpdateField(ref this._sItemField10, value, "ItemField10"); }
        }
        private string _sItemField10 = string.Empty;

        /// <summary>
        /// DataContractSerializer reads elements in the order it expects and leaves members that
        /// arrive out of that order unset. A payload written in plain numeric order, with
        /// ItemField11 before ItemField100, would therefore leave some members unset, and for
        /// strings here that means null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField11
        {
            get { return _sItemField11; }
            set { UpdateField(ref this._sItemField11, value, "ItemField11"); }
        }
        private string _sItemField11 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField12
        {
            get { return _sItemField12; }
            set { UpdateField(ref this._sItemField12, value, "ItemField12"); }
        }
        private string _sItemField12 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField13
        {
            get { return _sItemField13; }
            set { UpdateField(ref this._sItemField13, value, "ItemField13"); }
        }
        private string _sItemField13 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField14
        {
            get { return _sItemField14; }
            set { UpdateField(ref this._sItemField14, value, "ItemField14"); }
        }
        private string _sItemField14 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField15
        {
            get { return _sItemField15; }
            set { UpdateField(ref this._sItemField15, value, "ItemField15"); }
        }
        private string _sItemField15 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField16
        {
            get { return _sItemField16; }
            // Any exception raised by UpdateField propagates out of the setter unchanged. That
            // includes a setter called by the serializer while filling a row, which ends that
            // deserialization.
            set { UpdateField(ref this._sItemField16, value, "ItemField16"); }
        }
        private string _sItemField16 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField17
        {
            get { return _sItemField17; }
            set { UpdateField(ref this._sItemField17, value, "ItemField17"); }
        }
        private string _sItemField17 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField18
        {
            get { return _sItemField18; }
            set { UpdateField(ref this._sItemField18, value, "ItemField18"); }
        }
        private string _sItemField18 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField19
        {
            get { return _sItemField19; }
            set { UpdateField(ref this._sItemField19, value, "ItemField19"); }
        }
        private string _sItemField19 = string.Empty;

        /// <summary>
        /// "ItemField2" is a prefix of ItemField20 to ItemField29, so in the serializer's order
        /// ItemField20 comes right after ItemField2 and before ItemField21, and ItemField3 only
        /// follows ItemField29.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField20
        {
            get { return _sItemField20; }
            set { UpdateField(ref this._sItemField20, value, "ItemField20"); }
        }
        private string _sItemField20 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField21
        {
            get { return _sItemField21; }
            set { UpdateField(ref this._sItemField21, value, "ItemField21"); }
        }
        private string _sItemField21 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField22
        {
            get { return _sItemField22; }
            set { UpdateField(ref this._sItemField22, value, "ItemField22"); }
        }
        private string _sItemField22 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField23
        {
            get { return _sItemField23; }
            set { UpdateField(ref this._sItemField23, value, "ItemField23"); }
        }
        private string _sItemField23 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField24
        {
            get { return _sItemField24; }
            set { UpdateField(ref this._sItemField24, value, "ItemField24"); }
        }
        private string _sItemField24 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField25
        {
            get { return _sItemField25; }
            set { UpdateField(ref this._sItemField25, value, "ItemField25"); }
        }
        private string _sItemField25 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField26
        {
            get { return _sItemField26; }
            set { UpdateField(ref this._sItemField26, value, "ItemField26"); }
        }
        private string _sItemField26 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField27
        {
            get { return _sItemField27; }
            set { UpdateField(ref this._sItemField27, value, "ItemField27"); }
        }
        private string _sItemField27 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField28
        {
            get { return _sItemField28; }
            set { UpdateField(ref this._sItemField28, value, "ItemField28"); }
        }
        private string _sItemField28 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField29
        {
            get { return _sItemField29; }
            set { UpdateField(ref this._sItemField29, value, "ItemField29"); }
        }
        private string _sItemField29 = string.Empty;

        /// <summary>
        /// Because every numbered setter uses the same UpdateField call shape, a change to
        /// UpdateField in droBaseDataRow reaches all 125 setters of this row at once, this one
        /// included.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField30
        {
            get { return _sItemField30; }
            set { UpdateField(ref this._sItemField30, value, "ItemField30"); }
        }
        private string _sItemField30 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField31
        {
            get { return _sItemField31; }
            set { UpdateField(ref this._sItemField31, value, "ItemField31"); }
        }
        private string _sItemField31 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField32
        {
            get { return _sItemField32; }
            set { UpdateField(ref this._sItemField32, value, "ItemField32"); }
        }
        private string _sItemField32 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField33
        {
            get { return _sItemField33; }
            set { UpdateField(ref this._sItemField33, value, "ItemField33"); }
        }
        private string _sItemField33 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField34
        {
            get { return _sItemField34; }
            set { UpdateField(ref this._sItemField34, value, "ItemField34"); }
        }
        private string _sItemField34 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField35
        {
            get { return _sItemField35; }
            set { UpdateField(ref this._sItemField35, value, "ItemField35"); }
        }
        private string _sItemField35 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField36
        {
            get { return _sItemField36; }
            set { UpdateField(ref this._sItemField36, value, "ItemField36"); }
        }
        private string _sItemField36 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField37
        {
            get { return _sItemField37; }
            set { UpdateField(ref this._sItemField37, value, "ItemField37"); }
        }
        private string _sItemField37 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField38
        {
            get { return _sItemField38; }
            set { UpdateField(ref this._sItemField38, value, "ItemField38"); }
        }
        private string _sItemField38 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField39
        {
            get { return _sItemField39; }
            set { UpdateField(ref this._sItemField39, value, "ItemField39"); }
        }
        private string _sItemField39 = string.Empty;

        /// <summary>
        /// A freshly created row has 124 string members equal to string.Empty and ItemCatDataID 0.
        /// ToXml writes those values out as they are, so an untouched row still produces output for
        /// all 125 members.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField40
        {
            get { return _sItemField40; }
            set { UpdateField(ref this._sItemField40, value, "ItemField40"); }
        }
        private string _sItemField40 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField41
        {
            get { return _sItemField41; }
            // This class takes no lock. Concurrent writes to the same property from several
            // threads each call UpdateField on their own, and the outcome depends on the base
            // method.
            set { UpdateField(ref this._sItemField41, value, "ItemField41"); }
        }
        private string _sItemField41 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField42
        {
            get { return _sItemField42; }
            set { UpdateField(ref this._sItemField42, value, "ItemField42"); }
        }
        private string _sItemField42 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField43
        {
            get { return _sItemField43; }
            set { UpdateField(ref this._sItemField43, value, "ItemField43"); }
        }
        private string _sItemField43 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField44
        {
            get { return _sItemField44; }
            set { UpdateField(ref this._sItemField44, value, "ItemField44"); }
        }
        private string _sItemField44 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField45
        {
            get { return _sItemField45; }
            set { UpdateField(ref this._sItemField45, value, "ItemField45"); }
        }
        private string _sItemField45 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField46
        {
            get { return _sItemField46; }
            set { UpdateField(ref this._sItemField46, value, "ItemField46"); }
        }
        private string _sItemField46 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField47
        {
            get { return _sItemField47; }
            set { UpdateField(ref this._sItemField47, value, "ItemField47"); }
        }
        private string _sItemField47 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField48
        {
            get { return _sItemField48; }
            set { UpdateField(ref this._sItemField48, value, "ItemField48"); }
        }
        private string _sItemField48 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField49
        {
            get { return _sItemField49; }
            set { UpdateField(ref this._sItemField49, value, "ItemField49"); }
        }
        private string _sItemField49 = string.Empty;

        /// <summary>
        /// Members 1 to 50 and 51 to 120 differ only in their digits. A text search for
        /// "ItemField5" also matches ItemField50 to ItemField59, so editing one member needs a
        /// whole-word match.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField50
        {
            get { return _sItemField50; }
            set { UpdateField(ref this._sItemField50, value, "ItemField50"); }
        }
        private string _sItemField50 = string.Empty;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField51
        {
            get { return _sItemField51; }
            set { UpdateField(ref this._sItemField51, value, "ItemField51"); }
        }
        private string _sItemField51 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField52
        {
            get { return _sItemField52; }
            set { UpdateField(ref this._sItemField52, value, "ItemField52"); }
        }
        private string _sItemField52 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField53
        {
            get { return _sItemField53; }
            set { UpdateField(ref this._sItemField53, value, "ItemField53"); }
        }
        private string _sItemField53 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField54
        {
            get { return _sItemField54; }
            set { UpdateField(ref this._sItemField54, value, "ItemField54"); }
        }
        private string _sItemField54 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField55
        {
            get { return _sItemField55; }
            set { UpdateField(ref this._sItemField55, value, "ItemField55"); }
        }
        private string _sItemField55 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField56
        {
            get { return _sItemField56; }
            set { UpdateField(ref this._sItemField56, value, "ItemField56"); }
        }
        private string _sItemField56 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField57
        {
            get { return _sItemField57; }
            set { UpdateField(ref this._sItemField57, value, "ItemField57"); }
        }
        private string _sItemField57 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField58
        {
            get { return _sItemField58; }
            set { UpdateField(ref this._sItemField58, value, "ItemField58"); }
        }
        private string _sItemField58 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField59
        {
            get { return _sItemField59; }
            set { UpdateField(ref this._sItemField59, value, "ItemField59"); }
        }
        private string _sItemField59 = string.Empty;

        /// <summary>
        /// With no Name on the attribute, the wire name is the property name itself, so ItemField60
        /// travels as ItemField60. Renaming the property changes the name that peers must send and
        /// expect.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField60
        {
            get { return _sItemField60; }
            set { UpdateField(ref this._sItemField60, value, "ItemField60"); }
        }
        private string _sItemField60 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField61
        {
            get { return _sItemField61; }
            set { UpdateField(ref this._sItemField61, value, "ItemField61"); }
        }
        private string _sItemField61 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField62
        {
            get { return _sItemField62; }
            set { UpdateField(ref this._sItemField62, value, "ItemField62"); }
        }
        private string _sItemField62 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField63
        {
            get { return _sItemField63; }
            set { UpdateField(ref this._sItemField63, value, "ItemField63"); }
        }
        private string _sItemField63 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField64
        {
            get { return _sItemField64; }
            set { UpdateField(ref this._sItemField64, value, "ItemField64"); }
        }
        private string _sItemField64 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField65
        {
            get { return _sItemField65; }
            set { UpdateField(ref this._sItemField65, value, "ItemField65"); }
        }
        private string _sItemField65 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField66
        {
            get { return _sItemField66; }
            set { UpdateField(ref this._sItemField66, value, "ItemField66"); }
        }
        private string _sItemField66 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField67
        {
            get { return _sItemField67; }
            set { UpdateField(ref this._sItemField67, value, "ItemField67"); }
        }
        private string _sItemField67 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField68
        {
            get { return _sItemField68; }
            set { UpdateField(ref this._sItemField68, value, "ItemField68"); }
        }
        private string _sItemField68 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField69
        {
            get { return _sItemField69; }
            set { UpdateField(ref this._sItemField69, value, "ItemField69"); }
        }
        private string _sItemField69 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField70
        {
            get { return _sItemField70; }
            set { UpdateField(ref this._sItemField70, value, "ItemField70"); }
        }
        private string _sItemField70 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField71
        {
            get { return _sItemField71; }
            set { UpdateField(ref this._sItemField71, value, "ItemField71"); }
        }
        private string _sItemField71 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField72
        {
            get { return _sItemField72; }
            set { UpdateField(ref this._sItemField72, value, "ItemField72"); }
        }
        private string _sItemField72 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField73
        {
            get { return _sItemField73; }
            set { UpdateField(ref this._sItemField73, value, "ItemField73"); }
        }
        private string _sItemField73 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField74
        {
            get { return _sItemField74; }
            set { UpdateField(ref this._sItemField74, value, "ItemField74"); }
        }
        private string _sItemField74 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField75
        {
            get { return _sItemField75; }
            set { UpdateField(ref this._sItemField75, value, "ItemField75"); }
        }
        private string _sItemField75 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField76
        {
            get { return _sItemField76; }
            set { UpdateField(ref this._sItemField76, value, "ItemField76"); }
        }
        private string _sItemField76 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField77
        {
            get { return _sItemField77; }
            set { UpdateField(ref this._sItemField77, value, "ItemField77"); }
        }
        private string _sItemField77 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField78
        {
            get { return _sItemField78; }
            set { UpdateField(ref this._sItemField78, value, "ItemField78"); }
        }
        private string _sItemField78 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField79
        {
            get { return _sItemField79; }
            set { UpdateField(ref this._sItemField79, value, "ItemField79"); }
        }
        private string _sItemField79 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField80
        {
            get { return _sItemField80; }
            set { UpdateField(ref this._sItemField80, value, "ItemField80"); }
        }
        private string _sItemField80 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField81
        {
            get { return _sItemField81; }
            set { UpdateField(ref this._sItemField81, value, "ItemField81"); }
        }
        private string _sItemField81 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField82
        {
            get { return _sItemField82; }
            set { UpdateField(ref this._sItemField82, value, "ItemField82"); }
        }
        private string _sItemField82 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField83
        {
            get { return _sItemField83; }
            set { UpdateField(ref this._sItemField83, value, "ItemField83"); }
        }
        private string _sItemField83 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField84
        {
            get { return _sItemField84; }
            set { UpdateField(ref this._sItemField84, value, "ItemField84"); }
        }
        private string _sItemField84 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField85
        {
            get { return _sItemField85; }
            set { UpdateField(ref this._sItemField85, value, "ItemField85"); }
        }
        private string _sItemField85 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField86
        {
            get { return _sItemField86; }
            set { UpdateField(ref this._sItemField86, value, "ItemField86"); }
        }
        private string _sItemField86 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField87
        {
            get { return _sItemField87; }
            set { UpdateField(ref this._sItemField87, value, "ItemField87"); }
        }
        private string _sItemField87 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField88
        {
            get { return _sItemField88; }
            set { UpdateField(ref this._sItemField88, value, "ItemField88"); }
        }
        private string _sItemField88 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField89
        {
            get { return _sItemField89; }
            set { UpdateField(ref this._sItemField89, value, "ItemField89"); }
        }
        private string _sItemField89 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField90
        {
            get { return _sItemField90; }
            set { UpdateField(ref this._sItemField90, value, "ItemField90"); }
        }
        private string _sItemField90 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField91
        {
            get { return _sItemField91; }
            set { UpdateField(ref this._sItemField91, value, "ItemField91"); }
        }
        private string _sItemField91 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField92
        {
            get { return _sItemField92; }
            set { UpdateField(ref this._sItemField92, value, "ItemField92"); }
        }
        private string _sItemField92 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField93
        {
            get { return _sItemField93; }
            set { UpdateField(ref this._sItemField93, value, "ItemField93"); }
        }
        private string _sItemField93 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField94
        {
            get { return _sItemField94; }
            set { UpdateField(ref this._sItemField94, value, "ItemField94"); }
        }
        private string _sItemField94 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField95
        {
            get { return _sItemField95; }
            set { UpdateField(ref this._sItemField95, value, "ItemField95"); }
        }
        private string _sItemField95 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField96
        {
            get { return _sItemField96; }
            set { UpdateField(ref this._sItemField96, value, "ItemField96"); }
        }
        private string _sItemField96 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField97
        {
            get { return _sItemField97; }
            set { UpdateField(ref this._sItemField97, value, "ItemField97"); }
        }
        private string _sItemField97 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField98
        {
            get { return _sItemField98; }
            set { UpdateField(ref this._sItemField98, value, "ItemField98"); }
        }
        private string _sItemField98 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField99
        {
            get { return _sItemField99; }
            set { UpdateField(ref this._sItemField99, value, "ItemField99"); }
        }
        private string _sItemField99 = string.Empty;

        /// <summary>
        /// ItemField100 is the first three-digit name. In ordinal order it is third among the
        /// numbered members, straight after ItemField10, and far from ItemField99, which is the
        /// last numbered member before ItemTranslation.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField100
        {
            get { return _sItemField100; }
            set { UpdateField(ref this._sItemField100, value, "ItemField100"); }
        }
        private string _sItemField100 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField101
        {
            get { return _sItemField101; }
            set { UpdateField(ref this._sItemField101, value, "ItemField101"); }
        }
        private string _sItemField101 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField102
        {
            get { return _sItemField102; }
            set { UpdateField(ref this._sItemField102, value, "ItemField102"); }
        }
        private string _sItemField102 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField103
        {
            get { return _sItemField103; }
            set { UpdateField(ref this._sItemField103, value, "ItemField103"); }
        }
        private string _sItemField103 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField104
        {
            get { return _sItemField104; }
            set { UpdateField(ref this._sItemField104, value, "ItemField104"); }
        }
        private string _sItemField104 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField105
        {
            get { return _sItemField105; }
            set { UpdateField(ref this._sItemField105, value, "ItemField105"); }
        }
        private string _sItemField105 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField106
        {
            get { return _sItemField106; }
            set { UpdateField(ref this._sItemField106, value, "ItemField106"); }
        }
        private string _sItemField106 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField107
        {
            get { return _sItemField107; }
            set { UpdateField(ref this._sItemField107, value, "ItemField107"); }
        }
        private string _sItemField107 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField108
        {
            get { return _sItemField108; }
            set { UpdateField(ref this._sItemField108, value, "ItemField108"); }
        }
        private string _sItemField108 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField109
        {
            get { return _sItemField109; }
            set { UpdateField(ref this._sItemField109, value, "ItemField109"); }
        }
        private string _sItemField109 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField110
        {
            get { return _sItemField110; }
            set { UpdateField(ref this._sItemField110, value, "ItemField110"); }
        }
        private string _sItemField110 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField111
        {
            get { return _sItemField111; }
            set { UpdateField(ref this._sItemField111, value, "ItemField111"); }
        }
        private string _sItemField111 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField112
        {
            get { return _sItemField112; }
            set { UpdateField(ref this._sItemField112, value, "ItemField112"); }
        }
        private string _sItemField112 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField113
        {
            get { return _sItemField113; }
            set { UpdateField(ref this._sItemField113, value, "ItemField113"); }
        }
        private string _sItemField113 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField114
        {
            get { return _sItemField114; }
            set { UpdateField(ref this._sItemField114, value, "ItemField114"); }
        }
        private string _sItemField114 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField115
        {
            get { return _sItemField115; }
            set { UpdateField(ref this._sItemField115, value, "ItemField115"); }
        }
        private string _sItemField115 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField116
        {
            get { return _sItemField116; }
            set { UpdateField(ref this._sItemField116, value, "ItemField116"); }
        }
        private string _sItemField116 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField117
        {
            get { return _sItemField117; }
            set { UpdateField(ref this._sItemField117, value, "ItemField117"); }
        }
        private string _sItemField117 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField118
        {
            get { return _sItemField118; }
            set { UpdateField(ref this._sItemField118, value, "ItemField118"); }
        }
        private string _sItemField118 = string.Empty;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField119
        {
            get { return _sItemField119; }
            set { UpdateField(ref this._sItemField119, value, "ItemField119"); }
        }
        private string _sItemField119 = string.Empty;

        /// <summary>
        /// ItemField120 is the highest numbered member. Adding ItemField121 takes a DataMember
        /// property, a backing field with the same default, and a matching ToXml call after the
        /// ItemField120 one. Without that call the member would appear in data-contract output but
        /// not in ToXml output.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemField120
        {
            get { return _sItemField120; }
            set { UpdateField(ref this._sItemField120, value, "ItemField120"); }
        }
        /// <summary>
        /// The last backing field. Its value reaches output only through the ItemField120 data
        /// member and the final ToXml call.
        /// </summary>
        private string _sItemField120 = string.Empty;

        /// <summary>
        /// Overrides the base row's XML writer. It calls the inherited ToXml overloads once per
        /// member, 125 times, passing the writer, the WriteAsAttributes flag, the backing field,
        /// the member's name and the same trailing "o" argument every time. It reads fields rather
        /// than properties, so no getter runs. It makes no direct calls on output itself, leaving
        /// the writer's position to the caller and the base overloads.
        /// </summary>
        public override void ToXml(global::System.Xml.XmlWriter output, bool WriteAsAttributes)
        {
            // ItemCatDataID goes out first. It is the only call here that passes an int rather
            // than a string.
            ToXml(output, WriteAsAttributes, this._iItemCatDataID, "ItemCatDataID", "o");
            // ItemTranslation, Income, Expense and CostOfSales follow in declaration order, which
            // differs from the serializer's ordinal order. Output from ToXml and from
            // DataContractSerializer will not list members in the same sequence.
            ToXml(output, WriteAsAttributes, this._sItemTranslation, "ItemTranslation", "o");
            ToXml(output, WriteAsAttributes, this._sIncome, "Income", "o");
            ToXml(output, WriteAsAttributes, this._sExpense, "Expense", "o");
            ToXml(output, WriteAsAttributes, this._sCostOfSales, "CostOfSales", "o");
            // The numbered fields are written in numeric order, one line per field. Each line's
            // field and literal carry the same number. A mismatch, such as _sItemField12 written
            // with "ItemField21", would still compile and would emit one column's value under
            // another column's name.
            ToXml(output, WriteAsAttributes, this._sItemField1, "ItemField1", "o");
            ToXml(output, WriteAsAttributes, this._sItemField2, "ItemField2", "o");
            ToXml(output, WriteAsAttributes, this._sItemField3, "ItemField3", "o");
            ToXml(output, WriteAsAttributes, this._sItemField4, "ItemField4", "o");
            ToXml(output, WriteAsAttributes, this._sItemField5, "ItemField5", "o");
            ToXml(output, WriteAsAttributes, this._sItemField6, "ItemField6", "o");
            ToXml(output, WriteAsAttributes, this._sItemField7, "ItemField7", "o");
            ToXml(output, WriteAsAttributes, this._sItemField8, "ItemField8", "o");
            ToXml(output, WriteAsAttributes, this._sItemField9, "ItemField9", "o");
            // Here ItemField10 directly follows ItemField9, whereas in the data-contract stream it
            // comes right after ItemField1.
            ToXml(output, WriteAsAttributes, this._sItemField10, "ItemField10", "o");
            ToXml(output, WriteAsAttributes, this._sItemField11, "ItemField11", "o");
            ToXml(output, WriteAsAttributes, this._sItemField12, "ItemField12", "o");
            ToXml(output, WriteAsAttributes, this._sItemField13, "ItemField13", "o");
            ToXml(output, WriteAsAttributes, this._sItemField14, "ItemField14", "o");
            ToXml(output, WriteAsAttributes, this._sItemField15, "ItemField15", "o");
            ToXml(output, WriteAsAttributes, this._sItemField16, "ItemField16", "o");
            ToXml(output, WriteAsAttributes, this._sItemField17, "ItemField17", "o");
            ToXml(output, WriteAsAttributes, this._sItemField18, "ItemField18", "o");
            ToXml(output, WriteAsAttributes, this._sItemField19, "ItemField19", "o");
            ToXml(output, WriteAsAttributes, this._sItemField20, "ItemField20", "o");
            ToXml(output, WriteAsAttributes, this._sItemField21, "ItemField21", "o");
            ToXml(output, WriteAsAttributes, this._sItemField22, "ItemField22", "o");
            ToXml(output, WriteAsAttributes, this._sItemField23, "ItemField23", "o");
            ToXml(output, WriteAsAttributes, this._sItemField24, "ItemField24", "o");
            ToXml(output, WriteAsAttributes, this._sItemField25, "ItemField25", "o");
            ToXml(output, WriteAsAttributes, this._sItemField26, "ItemField26", "o");
            ToXml(output, WriteAsAttributes, this._sItemField27, "ItemField27", "o");
            ToXml(output, WriteAsAttributes, this._sItemField28, "ItemField28", "o");
            ToXml(output, WriteAsAttributes, this._sItemField29, "ItemField29", "o");
            // The order of these calls fixes the order of the output, so moving a line changes
            // where that value appears in the written XML.
            ToXml(output, WriteAsAttributes, this._sItemField30, "ItemField30", "o");
            ToXml(output, WriteAsAttributes, this._sItemField31, "ItemField31", "o");
            ToXml(output, WriteAsAttributes, this._sItemField32, "ItemField32", "o");
            ToXml(output, WriteAsAttributes, this._sItemField33, "ItemField33", "o");
            ToXml(output, WriteAsAttributes, this._sItemField34, "ItemField34", "o");
            ToXml(output, WriteAsAttributes, this._sItemField35, "ItemField35", "o");
            ToXml(output, WriteAsAttributes, this._sItemField36, "ItemField36", "o");
            ToXml(output, WriteAsAttributes, this._sItemField37, "ItemField37", "o");
            ToXml(output, WriteAsAttributes, this._sItemField38, "ItemField38", "o");
            ToXml(output, WriteAsAttributes, this._sItemField39, "ItemField39", "o");
            ToXml(output, WriteAsAttributes, this._sItemField40, "ItemField40", "o");
            ToXml(output, WriteAsAttributes, this._sItemField41, "ItemField41", "o");
            ToXml(output, WriteAsAttributes, this._sItemField42, "ItemField42", "o");
            ToXml(output, WriteAsAttributes, this._sItemField43, "ItemField43", "o");
            ToXml(output, WriteAsAttributes, this._sItemField44, "ItemField44", "o");
            ToXml(output, WriteAsAttributes, this._sItemField45, "ItemField45", "o");
            ToXml(output, WriteAsAttributes, this._sItemField46, "ItemField46", "o");
            ToXml(output, WriteAsAttributes, this._sItemField47, "ItemField47", "o");
            ToXml(output, WriteAsAttributes, this._sItemField48, "ItemField48", "o");
            ToXml(output, WriteAsAttributes, this._sItemField49, "ItemField49", "o");
            // This is the 55th call: one int, four named strings and fifty numbered fields have
            // been written so far.
            ToXml(output, WriteAsAttributes, this._sItemField50, "ItemField50", "o");
            ToXml(output, WriteAsAttributes, this._sItemField51, "ItemField51", "o");
            ToXml(output, WriteAsAttributes, this._sItemField52, "ItemField52", "o");
            ToXml(output, WriteAsAttributes, this._sItemField53, "ItemField53", "o");
            ToXml(output, WriteAsAttributes, this._sItemField54, "ItemField54", "o");
            ToXml(output, WriteAsAttributes, this._sItemField55, "ItemField55", "o");
            ToXml(output, WriteAsAttributes, this._sItemField56, "ItemField56", "o");
            ToXml(output, WriteAsAttributes, this._sItemField57, "ItemField57", "o");
            ToXml(output, WriteAsAttributes, this._sItemField58, "ItemField58", "o");
            ToXml(output, WriteAsAttributes, this._sItemField59, "ItemField59", "o");
            ToXml(output, WriteAsAttributes, this._sItemField60, "ItemField60", "o");
            ToXml(output, WriteAsAttributes, this._sItemField61, "ItemField61", "o");
            ToXml(output, WriteAsAttributes, this._sItemField62, "ItemField62", "o");
            ToXml(output, WriteAsAttributes, this._sItemField63, "ItemField63", "o");
            ToXml(output, WriteAsAttributes, this._sItemField64, "ItemField64", "o");
            ToXml(output, WriteAsAttributes, this._sItemField65, "ItemField65", "o");
            ToXml(output, WriteAsAttributes, this._sItemField66, "ItemField66", "o");
            ToXml(output, WriteAsAttributes, this._sItemField67, "ItemField67", "o");
            ToXml(output, WriteAsAttributes, this._sItemField68, "ItemField68", "o");
            ToXml(output, WriteAsAttributes, this._sItemField69, "ItemField69", "o");
            ToXml(output, WriteAsAttributes, this._sItemField70, "ItemField70", "o");
            ToXml(output, WriteAsAttributes, this._sItemField71, "ItemField71", "o");
            ToXml(output, WriteAsAttributes, this._sItemField72, "ItemField72", "o");
            ToXml(output, WriteAsAttributes, this._sItemField73, "ItemField73", "o");
            ToXml(output, WriteAsAttributes, this._sItemField74, "ItemField74", "o");
            ToXml(output, WriteAsAttributes, this._sItemField75, "ItemField75", "o");
            ToXml(output, WriteAsAttributes, this._sItemField76, "ItemField76", "o");
            ToXml(output, WriteAsAttributes, this._sItemField77, "ItemField77", "o");
            ToXml(output, WriteAsAttributes, this._sItemField78, "ItemField78", "o");
            ToXml(output, WriteAsAttributes, this._sItemField79, "ItemField79", "o");
            ToXml(output, WriteAsAttributes, this._sItemField80, "ItemField80", "o");

            // The blank line above only groups the calls. Writing continues without a break, so
            // ItemField81 follows ItemField80 directly in the output.
            ToXml(output, WriteAsAttributes, this._sItemField81, "ItemField81", "o");
            ToXml(output, WriteAsAttributes, this._sItemField82, "ItemField82", "o");
            ToXml(output, WriteAsAttributes, this._sItemField83, "ItemField83", "o");
            ToXml(output, WriteAsAttributes, this._sItemField84, "ItemField84", "o");
            ToXml(output, WriteAsAttributes, this._sItemField85, "ItemField85", "o");
            ToXml(output, WriteAsAttributes, this._sItemField86, "ItemField86", "o");
            ToXml(output, WriteAsAttributes, this._sItemField87, "ItemField87", "o");
            ToXml(output, WriteAsAttributes, this._sItemField88, "ItemField88", "o");
            ToXml(output, WriteAsAttributes, this._sItemField89, "ItemField89", "o");
            ToXml(output, WriteAsAttributes, this._sItemField90, "ItemField90", "o");
            ToXml(output, WriteAsAttributes, this._sItemField91, "ItemField91", "o");
            ToXml(output, WriteAsAttributes, this._sItemField92, "ItemField92", "o");
            ToXml(output, WriteAsAttributes, this._sItemField93, "ItemField93", "o");
            ToXml(output, WriteAsAttributes, this._sItemField94, "ItemField94", "o");
            ToXml(output, WriteAsAttributes, this._sItemField95, "ItemField95", "o");
            ToXml(output, WriteAsAttributes, this._sItemField96, "ItemField96", "o");
            ToXml(output, WriteAsAttributes, this._sItemField97, "ItemField97", "o");
            ToXml(output, WriteAsAttributes, this._sItemField98, "ItemField98", "o");
            ToXml(output, WriteAsAttributes, this._sItemField99, "ItemField99", "o");
            // ItemField100 is the 105th value ToXml writes (5 + 100), against third among the
            // numbered members in the serializer's order.
            ToXml(output, WriteAsAttributes, this._sItemField100, "ItemField100", "o");

            // The same WriteAsAttributes value is forwarded to every call, so one invocation
            // writes all 125 values in a single mode and never mixes the two.
            ToXml(output, WriteAsAttributes, this._sItemField101, "ItemField101", "o");
            ToXml(output, WriteAsAttributes, this._sItemField102, "ItemField102", "o");
            ToXml(output, WriteAsAttributes, this._sItemField103, "ItemField103", "o");
            ToXml(output, WriteAsAttributes, this._sItemField104, "ItemField104", "o");
            ToXml(output, WriteAsAttributes, this._sItemField105, "ItemField105", "o");
            ToXml(output, WriteAsAttributes, this._sItemField106, "ItemField106", "o");
            ToXml(output, WriteAsAttributes, this._sItemField107, "ItemField107", "o");
            ToXml(output, WriteAsAttributes, this._sItemField108, "ItemField108", "o");
            ToXml(output, WriteAsAttributes, this._sItemField109, "ItemField109", "o");
            ToXml(output, WriteAsAttributes, this._sItemField110, "ItemField110", "o");
            ToXml(output, WriteAsAttributes, this._sItemField111, "ItemField111", "o");
            ToXml(output, WriteAsAttributes, this._sItemField112, "ItemField112", "o");
            ToXml(output, WriteAsAttributes, this._sItemField113, "ItemField113", "o");
            ToXml(output, WriteAsAttributes, this._sItemField114, "ItemField114", "o");
            ToXml(output, WriteAsAttributes, this._sItemField115, "ItemField115", "o");
            ToXml(output, WriteAsAttributes, this._sItemField116, "ItemField116", "o");
            ToXml(output, WriteAsAttributes, this._sItemField117, "ItemField117", "o");
            ToXml(output, WriteAsAttributes, this._sItemField118, "ItemField118", "o");
            ToXml(output, WriteAsAttributes, this._sItemField119, "ItemField119", "o");
            // The last of the 125 calls. After it the method returns without writing anything
            // more, so a member added to the class needs its own line here or it will be missing
            // from ToXml output.
            ToXml(output, WriteAsAttributes, this._sItemField120, "ItemField120", "o");
        }
    }
}
