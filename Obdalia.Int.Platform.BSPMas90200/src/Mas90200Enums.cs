/*
 * Declares the enumerations shared across the platform code: log status, document kinds,
 * transaction modes, where company data lives, key lookup outcomes, auto-pack options and results,
 * and product versions.
 */
using System.Xml.Serialization;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;

using Obdalia.Int.Pub.Log;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Management;
using Module = System.Reflection.Module;
using System.Data.SqlClient;
using Microsoft.Win32;
using Obdalia.Int.Platform.BSPMas90200.masws;

namespace Obdalia.Int.Platform.BSPMas90200
{
    public enum tcMasLogStatus { Info, Warning, Error, Success };
    public enum Mas90200DocumentType
    {
        /// <summary>
        /// Members are numbered from 0 in order, so PurchaseOrder is also the default value;
        /// inserting a member mid-list renumbers every later one.
        /// </summary>
        PurchaseOrder, SalesOrder, Package, PackageTracking, Invoice, UDT, Item, SalesKit
        , Customer, Shipper, SalesOrderBatch, ItemCost, ReceiptOfGoods, ReceiptOfInvoice, ShipToAddress
        , CustomerContact, SOInvoice, ARInvoice, APInvoice, ShippingRate
    };
    /// <summary>
    /// Numbering starts at 1, so a zero-initialized value matches no member.
    /// </summary>
    internal enum TransactionMode { None = 1, List, Import, Export };

    /// <summary>
    /// Where the company data lives: the ProvideX files, or SQL Server (SY_Session nSQL > 0).
    /// </summary>
    public enum Mas90200DatabaseType { ProvideX, SqlServer };

    public enum Mas90200SetKeyResult { Error, KeyFound, KeyCreated };

    public enum TcAutoPackRepackOption { Always, Never, PromptOnce, PromptEach };
    public enum TcAutoPackResult { Success, Error, Locked, NotInbatch, RequiresDistribution };
    /// <summary>
    /// Values rise in declaration order (v4_4 = 1 up to v9_0 = 13), and NONE at int.MaxValue
    /// compares above every version.
    /// </summary>
    public enum Mas90200Version { v4_4 = 1, v4_45, v4_5, v5_0, v5_1, v5_2, v5_3, v5_4, v6_0, v6_1, v6_2, v7_0, v9_0, NONE = int.MaxValue };
}
