/*
 * Checks the data-contract shape of entity classes. Each object is serialized with
 * DataContractSerializer and loaded back as XML. The root element's qualified name must match, and
 * so must the set of its child element names, compared with a space-separated list. Serialize
 * writes to a memory stream, rewinds it and parses it. AssertContract sorts both name lists
 * ordinally, so the order in which members are written does not matter, but a missing, extra or
 * repeated name fails. QJob is checked by its name and one member value only.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;
using Xunit;

namespace BackEnd.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// These follow the form DataContractSerializer gives by default: the
        /// schemas.datacontract.org prefix followed by the CLR namespace, here one constant per
        /// entity namespace.
        /// </summary>
        private const string MsgNs = "http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Msg";
        private const string CfgNs = "http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Cfg";
        private const string JobNs = "http://schemas.datacontract.org/2004/07/BRIRONIX.Entity.Job";

        private static XElement Serialize(object obj)
        {
            using (var ms = new MemoryStream())
            {
                new DataContractSerializer(obj.GetType()).WriteObject(ms, obj);
                // WriteObject leaves the position at the end of the stream, so without the rewind
                // XElement.Load would start reading past the data.
                ms.Position = 0;
                return XElement.Load(ms);
            }
        }

        private static void AssertContract(object obj, string ns, string name, string members)
        {
            XElement root = Serialize(obj);
            Assert.Equal(XName.Get(name, ns), root.Name);
            // The two lists are compared as multisets. For example, the expected list "b a"
            // against written elements a then b passes, while a duplicated element fails. Two
            // spaces in a row would give an empty expected name that no element can match.
            Assert.Equal(members.Split(' ').OrderBy(m => m, StringComparer.Ordinal),
                root.Elements().Select(e => e.Name.LocalName).OrderBy(m => m, StringComparer.Ordinal));
        }

        /// <summary>
        /// The dispatcher client (001 wfDispatcher.cs, its proxy data classes in ws.cs) sends and
        /// reads these names, namespaces and members.
        /// </summary>
        [Fact]
        public void DispatcherClassesKeepTheClientsContract()
        {
            AssertContract(new OBDocument(), MsgNs, "OBDocument",
                "AttachSourcePath DeselectedPages DocType DocumentID FileBytes FileName IsMerge OriMessage Remove1stPage Sequence StorageID");
            AssertContract(new OBRecipient(), MsgNs, "OBRecipient",
                "AddrBookID AddressID AddressType CanonicalAddr CompanyName ContactID ContactTypeID DisplayAddr ExtAddrBookID ExtAddrBookSeq IncludeRawDoc IsRRFOn IsRRSOn Name NotifyList RecvType Seq TrackRecList TransactID UserID");
            AssertContract(new OBNotify(), MsgNs, "OBNotify", "AddressTypeID CanonicalAddress DisplayAddress");
            // TrackRec is expected to carry every TrackCfg member plus five of its own, so its
            // list is built by appending to this one; the leading space in the suffix keeps the
            // split right.
            const string trackCfg = "CrDate CustomFormat DataFormat DisplayLabel DomainID EditDate IsActive IsRequired MaxLenSet MinLenSet Seq SetDictID TrackCfgID ValueMaxLen ValueMinLen";
            AssertContract(new TrackCfg(), CfgNs, "TrackCfg", trackCfg);
            AssertContract(new TrackRec(), MsgNs, "TrackRec", trackCfg + " DictValueID MessageID TrackRecID TrackValue UserID");

            // TransactID is set to 7 so its element text can be read back as "7". If the element
            // were missing, Element returns null and reading Value throws, which fails the test.
            XElement qjob = Serialize(new QJob { TransactID = 7 });
            Assert.Equal(XName.Get("QJob", JobNs), qjob.Name);
            Assert.Equal("7", qjob.Element(XName.Get("TransactID", JobNs)).Value);
        }
    }
}
