/*
 * Checks the shared data objects and helpers: change tracking on rows and tables, writing rows to
 * XML, DataContract round trips of data sets and requests, event arguments written to and read
 * back from Interchange XML, and the encryption helper. WriteRow and RoundTrip are the two
 * harnesses that most tests go through. MakeReportQuery builds one fully populated report event,
 * and two tests reuse it so that they compare the same fields.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Obdalia.Int.Pub.Common;
using Obdalia.Int.Pub.Common.DataObjects;
using Obdalia.Int.Pub.Common.DataObjects.dsoReportingData;
using Obdalia.Int.Pub.Common.DataObjects.dsoSetupPartnerLabels;
using Obdalia.Int.Pub.Common.Events;
using Obdalia.Int.Pub.Common.Wcf;
using Xunit;
using RS = Obdalia.Int.Pub.Common.DataObjects.dsoReportSearch.dsoReportSearch;

namespace Obdalia.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Writes the row inside a Row element of a new, empty document and returns that element.
        /// The result holds attributes or child elements, depending on asAttributes. The using
        /// block has to close the writer before DocumentElement is read, because a writer from
        /// XPathNavigator.AppendChild adds its content to the document only when it closes.
        /// </summary>
        private static XmlElement WriteRow(droBaseDataRow row, bool asAttributes)
        {
            var doc = new XmlDocument();
            using (XmlWriter writer = doc.CreateNavigator().AppendChild())
            {
                writer.WriteStartElement("Row");
                row.ToXml(writer, asAttributes);
                writer.WriteEndElement();
            }
            return doc.DocumentElement;
        }

        /// <summary>
        /// Serializes with DataContractSerializer for the static type T into memory and reads a new
        /// object back. The tests then compare that copy with the original, which checks what the
        /// data contract carries.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // After writing, the position is at the end of the stream, so ReadObject would
                // find nothing without this rewind.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void Row_RecordsChangesUnderEveryNameAndWritesThemWithToXml()
        {
            var address = new droAddress();
            // Clears any change state left by construction, so the assertions below see only the
            // changes made after this point.
            address.AcceptChanges();
            Assert.False(address.Modified);

            address.City = "Springfield";
            address.ShipFromLocation = "DOCK-7";
            address.City = "Springfield"; // same value: no new change

            Assert.Equal(XmlOptions.Modified, address.RowState);
            Assert.Equal(new[] { "City", "EdiAddressCode", "ShipFromLocation" }, address.ModifiedFields);
            Assert.Equal("DOCK-7", address.EdiAddressCode);

            XmlElement asAttributes = WriteRow(address, true);
            Assert.Equal("DOCK-7", asAttributes.GetAttribute("EdiAddressCode"));
            Assert.Equal("Springfield", asAttributes.GetAttribute("City"));
            // A boolean field is expected as lowercase text, "false", not "False".
            Assert.Equal("false", asAttributes.GetAttribute("NewEntry"));

            // With asAttributes false, the same values become child elements, and Row carries no
            // City attribute.
            XmlElement asElements = WriteRow(address, false);
            Assert.Equal("Springfield", asElements["City"].InnerText);
            Assert.False(asElements.HasAttribute("City"));
        }

        [Fact]
        public void Row_ToXmlFormatsDatesRoundTripAndSkipsNulls()
        {
            var doc = new droReportingDocuments
            {
                TxnID = 42,
                CreationDate = new DateTime(2021, 3, 5, 14, 30, 0, DateTimeKind.Utc),
                SendDate = new DateTime(2021, 3, 6, 8, 0, 0, DateTimeKind.Utc),
                TransactionAmount = null,
                Direction = true,
            };
            Assert.Contains("Direction", doc.ModifiedFields);

            // "o" is passed for every field but applies to dates only: the int stays a plain number.
            XmlElement row = WriteRow(doc, true);
            Assert.Equal("42", row.GetAttribute("TxnID"));
            // The round-trip format writes seven fractional digits and a trailing Z for a UTC
            // time, so 14:30 is expected as T14:30:00.0000000Z.
            Assert.Equal("2021-03-05T14:30:00.0000000Z", row.GetAttribute("CreationDate"));
            Assert.Equal("2021-03-06T08:00:00.0000000Z", row.GetAttribute("SendDate"));
            // A null nullable value produces no attribute at all, not an empty one.
            Assert.False(row.HasAttribute("TransactionAmount"));
            Assert.Equal("true", row.GetAttribute("Direction"));
        }

        [Fact]
        public void Table_LoadsDataTableAndTracksAddedAndRemovedRows()
        {
            // This table is built by hand with only two of the columns that the typed table
            // defines.
            var source = new DataTable();
            source.Columns.Add("BspCompanyID", typeof(int));
            source.Columns.Add("CompanyName", typeof(string));
            // BspPlugInID is missing on purpose; CompanyName of the second row is DBNull.
            source.Rows.Add(1, "Acme");
            source.Rows.Add(2, DBNull.Value);

            var companies = new RS.dtoCompanies();
            // The expected result is that a column absent from the source leaves the field at its
            // default, which is 0 for BspPlugInID. A DBNull string becomes "", not null.
            companies.Load(source);

            Assert.Equal(2, companies.Rows.Count);
            Assert.Equal(0, companies[0].BspPlugInID);
            Assert.Equal("", companies[1].CompanyName);
            // Loaded rows count as Active and unmodified, so Load does not record its assignments
            // as changes.
            Assert.All(companies.Rows, r => Assert.Equal(XmlOptions.Active, r.RowState));
            Assert.All(companies.Rows, r => Assert.Empty(r.ModifiedFields));

            var added = new RS.droCompanies { BspCompanyID = 3, CompanyName = "New Co" };
            companies.Rows.Add(added);
            // A row added after the load is marked New.
            Assert.Equal(XmlOptions.New, added.RowState);

            RS.droCompanies loaded = companies[0];
            // Both kinds of row are removed so that the assertions below can tell their outcomes
            // apart.
            companies.Rows.Remove(loaded);
            companies.Rows.Remove(added);

            // A loaded row goes to the deleted rows; a new row just disappears.
            Assert.Single(companies.DeletedRows);
            Assert.Same(loaded, companies.DeletedRows[0]);
            Assert.Equal(XmlOptions.Deleted, loaded.RowState);

            // Loading again starts from scratch.
            companies.Load(source);
            Assert.Empty(companies.DeletedRows);
            Assert.Equal(2, companies.Rows.Count);
        }

        [Fact]
        public void DataSet_SerializationKeepsDeletedRowsAndRowStates()
        {
            var source = new DataTable();
            source.Columns.Add("BspCompanyID", typeof(int));
            source.Columns.Add("CompanyName", typeof(string));
            source.Rows.Add(1, "Acme");
            source.Rows.Add(2, "Globex");

            var set = new RS();
            set.Companies.Load(source);
            // Row 1 is edited and row 0 is removed before serializing. The copy should therefore
            // hold one Modified row and one deleted row with ID 1.
            set.Companies[1].CompanyName = "Globex Corp";
            set.Companies.Rows.RemoveAt(0);

            RS copy = RoundTrip(set);

            // The set and table names must survive the round trip, along with row states and the
            // list of modified fields.
            Assert.Equal("dsReportSearch", copy.Name);
            Assert.Equal("Companies", copy.Companies.Name);
            Assert.Single(copy.Companies.Rows);
            Assert.Equal(XmlOptions.Modified, copy.Companies[0].RowState);
            Assert.Equal(new[] { "CompanyName" }, copy.Companies[0].ModifiedFields);
            Assert.Single(copy.Companies.DeletedRows);
            Assert.Equal(1, copy.Companies.DeletedRows[0].BspCompanyID);

            // The received table keeps tracking: removing the received row sends it to the deleted rows.
            copy.Companies.Rows.RemoveAt(0);
            // Two deleted rows: the one carried across plus the one just removed.
            Assert.Equal(2, copy.Companies.DeletedRows.Count);
        }

        /// <summary>
        /// Fills every kind of setting. The title contains angle brackets to test XML escaping, the
        /// date range is custom and each list gets at least one entry. This covers both scalar and
        /// list fields in one round trip.
        /// </summary>
        private static ReportEventArgs MakeReportQuery()
        {
            var e = new ReportEventArgs();
            e.SdkEnum = EnumSdkServices.SdkInterfaces.ReportSearchQuery.ToString();
            e.ReportType = TransactionReportType.Detail;
            e.ReportTitle = "Weekly <EDI>";
            e.BSPCompanyID = 17;
            e.ReportActionType = TransactionReportActionType.Error;
            e.ReportDateRange = TransactionReportDateRange.Custom;
            e.ReportStartDate = new DateTime(2020, 3, 5);
            e.ReportEndDate = new DateTime(2020, 4, 1);
            e.StoreBreakdown = true;
            e.IncludeAllPartners = true;
            e.AddPartner("Partner A");
            e.AddDocumentType("850");
            e.AddDirection(TransactionReportDirection.Outgoing);
            e.AddActivity(ActivityType.TransactionSent);
            e.AddActivity(ActivityType.LabelsPrinted);
            return e;
        }

        [Fact]
        public void Event_ToXmlIsReadBackByTheXmlConstructor()
        {
            ReportEventArgs sent = MakeReportQuery();

            XmlDocument xml = sent.ToXml();
            Assert.NotNull(xml.SelectSingleNode("Interchange/ApplicationData/ReportSearchQuery"));

            // The XML constructor takes the document and the name of the element to read from it.
            var read = new ReportEventArgs(xml, "ReportSearchQuery");

            Assert.Equal(sent.SdkEnum, read.SdkEnum);
            Assert.Equal(TransactionReportType.Detail, read.ReportType);
            Assert.Equal("Weekly <EDI>", read.ReportTitle);
            Assert.Equal(17, read.BSPCompanyID);
            Assert.Equal(TransactionReportActionType.Error, read.ReportActionType);
            Assert.Equal(TransactionReportDateRange.Custom, read.ReportDateRange);
            Assert.Equal(new DateTime(2020, 3, 5), read.ReportStartDate);
            Assert.Equal(new DateTime(2020, 4, 1), read.ReportEndDate);
            Assert.True(read.StoreBreakdown);
            Assert.True(read.IncludeAllPartners);
            Assert.Equal(new[] { "Partner A" }, read.Partners);
            Assert.Equal(new[] { "850" }, read.DocumentTypes);
            Assert.Equal(new[] { TransactionReportDirection.Outgoing }, read.Directions.ToArray());
            Assert.Equal(new[] { ActivityType.TransactionSent, ActivityType.LabelsPrinted }, read.Activities.ToArray());
            // Writing the event that was read back must give identical XML text, so a field that
            // is lost or reordered when reading fails here.
            Assert.Equal(xml.OuterXml, read.ToXml().OuterXml);

            // Scheduler requests as ToXml writes them: ClearLocks alone, or no schedule at all.
            var cloud = new SchedulerEventArgs { SdkEnum = "GetCloudSchedulerData", ClearLocks = true };
            Assert.True(new SchedulerEventArgs(cloud.ToXml(), "GetCloudSchedulerData").ClearLocks);
            var computer = new SchedulerEventArgs { SdkEnum = "SetSchedulerComputer" };
            // DeactivateScheduler is never set, so it is expected to come back false.
            Assert.False(new SchedulerEventArgs(computer.ToXml(), "SetSchedulerComputer").DeactivateScheduler);

            // Parameters given with an XML declaration are read as their root element.
            var address = new AddressSyncEventArgs { ParametersAsString = "<?xml version=\"1.0\"?><Parameters><Parameter Name=\"A\" /></Parameters>" };
            Assert.Equal("Parameters", address.Parameters.Name);
        }

        [Fact]
        public void Request_CarryingAnEventSurvivesDataContractSerialization()
        {
            var request = new Request();
            ReportEventArgs e = MakeReportQuery();
            e.EventID = 9;
            e.PageSize = 50;
            request.EventData = e;
            request.SessionData.UserName = "jdoe";

            // The serialized text is turned back into a new Request. IsType below checks that the
            // derived event type survives, not just its base type.
            Request copy = Request.DeserializeRequest(request.SerializeRequest());

            var received = Assert.IsType<ReportEventArgs>(copy.EventData);
            Assert.Equal(9, received.EventID);
            Assert.Equal(50, received.PageSize);
            Assert.Equal("jdoe", copy.SessionData.UserName);
            // The request kind is restored with SdkEnum, so the received event writes the same request.
            Assert.Equal(e.ToXml().OuterXml, received.ToXml().OuterXml);
        }

        [Fact]
        public void Event_WithUnknownSdkEnumWritesUnknownRequest()
        {
            // "NoSuchRequest" names no known request, and AddFrameworkConfiguration gets a null
            // first argument. The expected XML still uses the unknown name as its element and
            // writes PartnerConfigID.
            var e = new SetupPartnerFrameworkConfigEventArgs { PartnerConfigId = 5 };
            e.SdkEnum = "NoSuchRequest";
            e.AddFrameworkConfiguration(null, 3, "<x/>");

            // Not a save request: the parameters are not written.
            XmlDocument xml = e.ToXml();
            XmlNode node = xml.SelectSingleNode("Interchange/ApplicationData/NoSuchRequest");
            Assert.NotNull(node);
            Assert.Equal("5", node["PartnerConfigID"].InnerText);
            Assert.Null(node["Parameters"]);
        }

        [Fact]
        public void DataEncryption_EncryptsAndDecrypts()
        {
            // The text includes a non-ASCII letter, to check that the text encoding survives
            // encryption.
            const string clear = "Server=db;Password=s3cr\u00e9t";

            string cipher = DataEncryption.Encrypt(clear);
            Assert.NotEqual(clear, cipher);
            // No readable part of the clear text may appear in the cipher.
            Assert.DoesNotContain("s3cr", cipher);
            Assert.Equal(clear, DataEncryption.Decrypt(cipher));

            // A different password must give a different cipher, and the text must decrypt only
            // with that same password.
            string withPassword = DataEncryption.Encrypt(clear, "other key");
            Assert.NotEqual(cipher, withPassword);
            Assert.Equal(clear, DataEncryption.Decrypt(withPassword, "other key"));

            string wrong;
            // Decrypting with the default key either throws CryptographicException, which becomes
            // null, or returns other text. Either outcome is accepted, as long as the clear text
            // is not recovered.
            try
            {
                wrong = DataEncryption.Decrypt(withPassword);
            }
            catch (CryptographicException)
            {
                wrong = null;
            }
            Assert.NotEqual(clear, wrong);

            // A password hash matches only the whole hash, not a shorter start of it.
            byte[] hash = Convert.FromBase64String(DataEncryption.EncryptPasswordStr("s3cr\u00e9t"));
            Assert.True(DataEncryption.PasswordsMatch(hash, (byte[])hash.Clone()));
            // A 4-byte start of the hash, compared with the full hash, has to give false, so a
            // length difference alone rules out a match.
            Assert.False(DataEncryption.PasswordsMatch(hash.Take(4).ToArray(), hash));
        }

    }
}
