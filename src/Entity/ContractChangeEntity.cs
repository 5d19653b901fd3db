/*
 * Holds the fields of a contract change request and converts them to and from an XML message.
 * ToMsgString writes the fields as child elements of a ContractChange root, in the same order as
 * the properties. It leaves out empty string fields but always writes the three numeric limits.
 * FromMsgString reads such a message into a new instance by matching element names directly under
 * the root. ToString gives a plain text dump with one line per field. No state is shared between
 * the methods, except that FromMsgString sets validate on the instance it is called on rather than
 * on the one it returns.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;

namespace IxroTra.Entity
{
    /// <summary>
    /// String properties carry their values as given, with no format checks here. Only oncelimit,
    /// monthnumlimit and monthlimit are typed, so they start at zero and are written to every
    /// message even when never assigned.
    /// </summary>
    public class ContractChangeEntity : ITransEntity
    {
        //以下字段为申请时所用
        public string subdate { get; set; }
        public string outid { get; set; }
        public string chgtype { get; set; }
        public string contracttype { get; set; }
        public string custno { get; set; }
        public string corpno { get; set; }
        public string feeitem { get; set; }
        public string contractno { get; set; }
        public string bankno { get; set; }
        public string acctno { get; set; }
        public string oribankno { get; set; }
        public string oriacctno { get; set; }
        public string acctname { get; set; }
        public string currency { get; set; }
        /// <summary>
        /// Written with the invariant culture and read back as an XML decimal. A value of 1234.5
        /// therefore travels as "1234.5" even on a machine whose culture uses a comma as the
        /// decimal separator.
        /// </summary>
        public decimal oncelimit { get; set; }
        /// <summary>
        /// Read with ReadElementContentAsInt, so a message carrying a non-integer here, such as
        /// "3.5", makes FromMsgString throw instead of rounding.
        /// </summary>
        public int monthnumlimit { get; set; }
        public decimal monthlimit { get; set; }
        public string duedate { get; set; }
        public string signdate { get; set; }
        public string effectdate { get; set; }
        public string payername { get; set; }
        public string payerid { get; set; }
        public string payeridtype { get; set; }
        public string tel { get; set; }
        public string addr { get; set; }
        public string memo { get; set; }
        public string hkcard { get; set; }
        public string hkcurrency { get; set; }
        public string hkbankno { get; set; }
        public string hkengname { get; set; }
        /// <summary>
        /// Not part of the XML message or of the ToString dump. The only assignment shown is in
        /// FromMsgString, which sets it to true on the instance the method is called on.
        /// </summary>
        public Boolean validate { get; set; }

        /// <summary>
        /// Each line is a colon, the field name padded to a fixed column, and then the value. A
        /// null string and an empty string both print nothing after the label, so the dump cannot
        /// tell them apart. The numbers go through AppendFormat without a format provider, so they
        /// use the current culture; 1234.5 may show as "1234,5". The validate flag is not printed.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ContractChangeEntity:\r\n");

            sb.AppendFormat(":subdate       {0}\r\n", string.IsNullOrEmpty(this.subdate) ? "" : this.subdate);
            sb.AppendFormat(":outid         {0}\r\n", string.IsNullOrEmpty(this.outid) ? "" : this.outid);
            sb.AppendFormat(":chgtype       {0}\r\n", string.IsNullOrEmpty(this.chgtype) ? "" : this.chgtype);
            sb.AppendFormat(":contracttype  {0}\r\n", string.IsNullOrEmpty(this.contracttype) ? "" : this.contracttype);
            sb.AppendFormat(":custno        {0}\r\n", string.IsNullOrEmpty(this.custno) ? "" : this.custno);
            sb.AppendFormat(":corpno        {0}\r\n", string.IsNullOrEmpty(this.corpno) ? "" : this.corpno);
            sb.AppendFormat(":feeitem       {0}\r\n", string.IsNullOrEmpty(this.feeitem) ? "" : this.feeitem);
            sb.AppendFormat(":contractno    {0}\r\n", string.IsNullOrEmpty(this.contractno) ? "" : this.contractno);
            sb.AppendFormat(":bankno        {0}\r\n", string.IsNullOrEmpty(this.bankno) ? "" : this.bankno);
            sb.AppendFormat(":acctno        {0}\r\n", string.IsNullOrEmpty(this.acctno) ? "" : this.acctno);
            sb.AppendFormat(":oribankno     {0}\r\n", string.IsNullOrEmpty(this.oribankno) ? "" : this.oribankno);
            sb.AppendFormat(":oriacctno     {0}\r\n", string.IsNullOrEmpty(this.oriacctno) ? "" : this.oriacctno);
            sb.AppendFormat(":acctname      {0}\r\n", string.IsNullOrEmpty(this.acctname) ? "" : this.acctname);
            sb.AppendFormat(":currency      {0}\r\n", string.IsNullOrEmpty(this.currency) ? "" : this.currency);
            sb.AppendFormat(":oncelimit     {0}\r\n", this.oncelimit);
            sb.AppendFormat(":monthnumlimit {0}\r\n", this.monthnumlimit);
            sb.AppendFormat(":monthlimit    {0}\r\n", this.monthlimit);
            sb.AppendFormat(":duedate       {0}\r\n", string.IsNullOrEmpty(this.duedate) ? "" : this.duedate);
            sb.AppendFormat(":signdate      {0}\r\n", string.IsNullOrEmpty(this.signdate) ? "" : this.signdate);
            sb.AppendFormat(":effectdate    {0}\r\n", string.IsNullOrEmpty(this.effectdate) ? "" : this.effectdate);
            sb.AppendFormat(":payername     {0}\r\n", string.IsNullOrEmpty(this.payername) ? "" : this.payername);
            sb.AppendFormat(":payerid       {0}\r\n", string.IsNullOrEmpty(this.payerid) ? "" : this.payerid);
            sb.AppendFormat(":payeridtype   {0}\r\n", string.IsNullOrEmpty(this.payeridtype) ? "" : this.payeridtype);
            sb.AppendFormat(":tel           {0}\r\n", string.IsNullOrEmpty(this.tel) ? "" : this.tel);
            sb.AppendFormat(":addr          {0}\r\n", string.IsNullOrEmpty(this.addr) ? "" : this.addr);
            sb.AppendFormat(":memo          {0}\r\n", string.IsNullOrEmpty(this.memo) ? "" : this.memo);
            sb.AppendFormat(":hkcard        {0}\r\n", string.IsNullOrEmpty(this.hkcard) ? "" : this.hkcard);
            sb.AppendFormat(":hkcurrency    {0}\r\n", string.IsNullOrEmpty(this.hkcurrency) ? "" : this.hkcurrency);
            sb.AppendFormat(":hkbankno      {0}\r\n", string.IsNullOrEmpty(this.hkbankno) ? "" : this.hkbankno);
            sb.AppendFormat(":hkengname     {0}\r\n", string.IsNullOrEmpty(this.hkengname) ? "" : this.hkengname);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the message by string concatenation rather than with an XML writer. The
        /// declaration says UTF-8, but the result is a .NET string, so the actual byte encoding is
        /// set by whatever later turns it into bytes.
        /// </summary>
        public string ToMsgString()
        {
            StringBuilder xmlstr = new StringBuilder();
            xmlstr.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // The root declares a default namespace, so every unprefixed child written below
            // belongs to it. No element written here uses the xsi prefix.
            xmlstr.Append("<ContractChange xmlns=\"mellerel.tws.info.contractchange\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");


            // A string element is written only when its field is non-empty. Its text is escaped
            // with SecurityElement.Escape, which replaces <, >, &, " and ' with entities; an
            // acctname of "A&B" becomes <acctname>A&amp;B</acctname>. A missing element leaves the
            // property null on the reading side, so both null and "" come back from a round trip
            // as null.
            if (!string.IsNullOrEmpty(subdate)) xmlstr.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));
            if (!string.IsNullOrEmpty(outid)) xmlstr.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(outid));
            if (!string.IsNullOrEmpty(chgtype)) xmlstr.AppendFormat("<chgtype>{0}</chgtype>\r\n", SecurityElement.Escape(chgtype));
            if (!string.IsNullOrEmpty(contracttype)) xmlstr.AppendFormat("<contracttype>{0}</contracttype>\r\n", SecurityElement.Escape(contracttype));
            if (!string.IsNullOrEmpty(custno)) xmlstr.AppendFormat("<custno>{0}</custno>\r\n", SecurityElement.Escape(custno));
            if (!string.IsNullOrEmpty(corpno)) xmlstr.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno));
            if (!string.IsNullOrEmpty(feeitem)) xmlstr.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(feeitem));
            if (!string.IsNullOrEmpty(contractno)) xmlstr.AppendFormat("<contractno>{0}</contractno>\r\n", SecurityElement.Escape(contractno));
            if (!string.IsNullOrEmpty(bankno)) xmlstr.AppendFormat("<bankno>{0}</bankno>\r\n", SecurityElement.Escape(bankno));
            if (!string.IsNullOrEmpty(acctno)) xmlstr.AppendFormat("<acctno>{0}</acctno>\r\n", SecurityElement.Escape(acctno));
            if (!string.IsNullOrEmpty(oribankno)) xmlstr.AppendFormat("<oribankno>{0}</oribankno>\r\n", SecurityElement.Escape(oribankno));
            if (!string.IsNullOrEmpty(oriacctno)) xmlstr.AppendFormat("<oriacctno>{0}</oriacctno>\r\n", SecurityElement.Escape(oriacctno));
            if (!string.IsNullOrEmpty(acctname)) xmlstr.AppendFormat("<acctname>{0}</acctname>\r\n", SecurityElement.Escape(acctname));
            if (!string.IsNullOrEmpty(currency)) xmlstr.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(currency));
            // The numeric limits have no emptiness check, so a value of 0 still produces
            // <oncelimit>0</oncelimit>. A parsed message therefore always assigns all three.
            // InvariantCulture keeps "." as the decimal separator, which matches the XML decimal
            // format that ReadElementContentAsDecimal parses.
            xmlstr.AppendFormat("<oncelimit>{0}</oncelimit>\r\n", oncelimit.ToString(CultureInfo.InvariantCulture));
            // The int is passed straight to AppendFormat, with no culture argument.
            xmlstr.AppendFormat("<monthnumlimit>{0}</monthnumlimit>\r\n", monthnumlimit);
            xmlstr.AppendFormat("<monthlimit>{0}</monthlimit>\r\n", monthlimit.ToString(CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(duedate)) xmlstr.AppendFormat("<duedate>{0}</duedate>\r\n", SecurityElement.Escape(duedate));
            if (!string.IsNullOrEmpty(signdate)) xmlstr.AppendFormat("<signdate>{0}</signdate>\r\n", SecurityElement.Escape(signdate));
            if (!string.IsNullOrEmpty(effectdate)) xmlstr.AppendFormat("<effectdate>{0}</effectdate>\r\n", SecurityElement.Escape(effectdate));
            if (!string.IsNullOrEmpty(payername)) xmlstr.AppendFormat("<payername>{0}</payername>\r\n", SecurityElement.Escape(payername));
            if (!string.IsNullOrEmpty(payerid)) xmlstr.AppendFormat("<payerid>{0}</payerid>\r\n", SecurityElement.Escape(payerid));
            if (!string.IsNullOrEmpty(payeridtype)) xmlstr.AppendFormat("<payeridtype>{0}</payeridtype>\r\n", SecurityElement.Escape(payeridtype));
            if (!string.IsNullOrEmpty(tel)) xmlstr.AppendFormat("<tel>{0}</tel>\r\n", SecurityElement.Escape(tel));
            if (!string.IsNullOrEmpty(addr)) xmlstr.AppendFormat("<addr>{0}</addr>\r\n", SecurityElement.Escape(addr));
            if (!string.IsNullOrEmpty(memo)) xmlstr.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(memo));
            if (!string.IsNullOrEmpty(hkcard)) xmlstr.AppendFormat("<hkcard>{0}</hkcard>\r\n", SecurityElement.Escape(hkcard));
            if (!string.IsNullOrEmpty(hkcurrency)) xmlstr.AppendFormat("<hkcurrency>{0}</hkcurrency>\r\n", SecurityElement.Escape(hkcurrency));
            if (!string.IsNullOrEmpty(hkbankno)) xmlstr.AppendFormat("<hkbankno>{0}</hkbankno>\r\n", SecurityElement.Escape(hkbankno));
            if (!string.IsNullOrEmpty(hkengname)) xmlstr.AppendFormat("<hkengname>{0}</hkengname>\r\n", SecurityElement.Escape(hkengname));
            // The closing root tag is written without a trailing line break.
            xmlstr.Append("</ContractChange>");

            return xmlstr.ToString();
        }
      
        /// <summary>
        /// The parsed values go into a fresh ContractChangeEntity, so callers must use the returned
        /// object; the instance the method is called on keeps its own fields. Any exception from
        /// the reader, such as malformed XML or a bad number, propagates to the caller, and no
        /// partial entity is returned.
        /// </summary>
        public ITransEntity FromMsgString(string msg)
        {
            // Only this receiver's flag is set. The entity returned below keeps validate at its
            // default of false.
            this.validate = true;
            ContractChangeEntity entity = new ContractChangeEntity();

            // The text is converted to bytes by StrUtil.StrToBytes and read from a MemoryStream.
            // Both the stream and the reader are disposed by the using blocks when parsing ends or
            // throws.
            Byte[] dataArray = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(dataArray))
            using (XmlTextReader reader = new XmlTextReader(ms))
            {
                // With no resolver and DTD processing prohibited, a message that contains a
                // DOCTYPE makes the reader throw an XmlException instead of loading external
                // entities.
                reader.XmlResolver = null;
                reader.DtdProcessing = DtdProcessing.Prohibit;
                // The loop advances through the XmlUtil wrapper, but the checks below read
                // NodeType, Depth and Name from reader directly. They rely on nodes.Read() moving
                // that same reader.
                XmlUtil nodes = new XmlUtil(reader);
                while (nodes.Read())
                {
                    // Depth 1 means a direct child of the root: in
                    // <ContractChange><subdate>…</subdate></ContractChange>, subdate is at depth
                    // 1. Elements nested one level deeper are ignored, as is the root itself.
                    if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1)
                    {
                        // Names are compared using reader.Name, which includes any prefix, and the
                        // namespace is never checked. Unrecognised names fall through every branch
                        // and are skipped. If an element repeats, the last occurrence wins,
                        // because each match overwrites the property.
                        if (reader.Name == "subdate"){
                            entity.subdate = reader.ReadElementContentAsString();
                        } else if (reader.Name == "outid"){
                            entity.outid = reader.ReadElementContentAsString();
                        } else if (reader.Name == "chgtype"){
                            entity.chgtype = reader.ReadElementContentAsString();
                        } else if (reader.Name == "contracttype"){
                            entity.contracttype = reader.ReadElementContentAsString();
                        } else if (reader.Name == "custno"){
                            entity.custno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "corpno"){
                            entity.corpno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "feeitem"){
                            entity.feeitem = reader.ReadElementContentAsString();
                        } else if (reader.Name == "contractno"){
                            entity.contractno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "bankno"){
                            entity.bankno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "acctno"){
                            entity.acctno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "oribankno"){
                            entity.oribankno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "oriacctno"){
                            entity.oriacctno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "acctname"){
                            entity.acctname = reader.ReadElementContentAsString();
                        } else if (reader.Name == "currency"){
                            entity.currency = reader.ReadElementContentAsString();
                        } else if (reader.Name == "oncelimit"){
                            // ReadElementContentAsDecimal follows XML Schema decimal rules.
                            // Content such as "1,000.00", or an empty <oncelimit/>, throws rather
                            // than yielding zero.
                            entity.oncelimit = reader.ReadElementContentAsDecimal();
                        } else if (reader.Name == "monthnumlimit"){
                            entity.monthnumlimit = reader.ReadElementContentAsInt();
                        } else if (reader.Name == "monthlimit"){
                            // Parsed like oncelimit, so the same format rules and the same
                            // exceptions apply.
                            entity.monthlimit = reader.ReadElementContentAsDecimal();
                        } else if (reader.Name == "duedate"){
                            entity.duedate = reader.ReadElementContentAsString();
                        } else if (reader.Name == "signdate"){
                            entity.signdate = reader.ReadElementContentAsString();
                        } else if (reader.Name == "effectdate"){
                            entity.effectdate = reader.ReadElementContentAsString();
                        } else if (reader.Name == "payername"){
                            entity.payername = reader.ReadElementContentAsString();
                        } else if (reader.Name == "payerid"){
                            entity.payerid = reader.ReadElementContentAsString();
                        } else if (reader.Name == "payeridtype"){
                            entity.payeridtype = reader.ReadElementContentAsString();
                        } else if (reader.Name == "tel"){
                            entity.tel = reader.ReadElementContentAsString();
                        } else if (reader.Name == "addr"){
                            entity.addr = reader.ReadElementContentAsString();
                        } else if (reader.Name == "memo"){
                            entity.memo = reader.ReadElementContentAsString();
                        } else if (reader.Name == "hkcard"){
                            entity.hkcard = reader.ReadElementContentAsString();
                        } else if (reader.Name == "hkcurrency"){
                            entity.hkcurrency = reader.ReadElementContentAsString();
                        } else if (reader.Name == "hkbankno"){
                            entity.hkbankno = reader.ReadElementContentAsString();
                        } else if (reader.Name == "hkengname"){
                            entity.hkengname = reader.ReadElementContentAsString();
                        }
                    }
                }
            }
            // Fields whose elements were absent stay null for strings and 0 for the numeric
            // limits.
            return entity;
        }
    }
}
