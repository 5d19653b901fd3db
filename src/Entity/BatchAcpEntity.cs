/*
 * Holds a flat set of header values (strings for dates, codes, bank and account data and currency,
 * an int count and a decimal total) together with a list of BatchTrnDetailEntity rows, and turns
 * them into and out of XML text. ToMsgString writes a BatchAcp root with one child element per
 * field that has a value, then a details block built from each row's own ToMsgString.
 * FromMsgString reads such text into a new instance and hands the details subtree to
 * BatchTrnDetailEntity.ParseDetailList. ToString gives a line-per-field text dump. The object
 * keeps no state beyond its fields, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;

namespace IxroTra.Entity
{
    /// <summary>
    ///     二代支付批量受理
    /// </summary>
    public class BatchAcpEntity : ITransEntity
    {
        /// <summary>
        ///     提交日期
        /// </summary>
        private String m_subdate;

        /// <summary>
        /// Plain get/set over the backing field. The same pattern holds for every property below:
        /// none of them checks, trims or copies its value.
        /// </summary>
        public String subdate
        {
            get { return m_subdate; }
            set { m_subdate = value; }
        }

        /// <summary>
        ///     批次号
        /// </summary>
        private String m_batno;

        public String batno
        {
            get { return m_batno; }
            set { m_batno = value; }
        }

        /// <summary>
        ///     企业编号
        /// </summary>
        private String m_corpno;

        public String corpno
        {
            get { return m_corpno; }
            set { m_corpno = value; }
        }

        /// <summary>
        ///     交易代码
        /// </summary>
        private String m_transcode;

        public String transcode
        {
            get { return m_transcode; }
            set { m_transcode = value; }
        }

        /// <summary>
        ///     产品代码
        /// </summary>
        private String m_productcode;

        public String productcode
        {
            get { return m_productcode; }
            set { m_productcode = value; }
        }

        /// <summary>
        ///     费用项目
        /// </summary>
        private String m_feeitem;

        public String feeitem
        {
            get { return m_feeitem; }
            set { m_feeitem = value; }
        }

        /// <summary>
        ///     开户银行省市
        /// </summary>
        private String m_bankno;

        public String bankno
        {
            get { return m_bankno; }
            set { m_bankno = value; }
        }

        /// <summary>
        ///     账户银行机构
        /// </summary>
        private String m_accbankno;

        public String accbankno
        {
            get { return m_accbankno; }
            set { m_accbankno = value; }
        }

        /// <summary>
        ///     账号
        /// </summary>
        private String m_accno;

        public String accno
        {
            get { return m_accno; }
            set { m_accno = value; }
        }

        /// <summary>
        ///     账户名称
        /// </summary>
        private String m_accname;

        public String accname
        {
            get { return m_accname; }
            set { m_accname = value; }
        }

        /// <summary>
        ///     币种
        /// </summary>
        private String m_currency;

        public String currency
        {
            get { return m_currency; }
            set { m_currency = value; }
        }

        /// <summary>
        ///     总笔数
        /// </summary>
        private int m_totalnum;

        /// <summary>
        /// Zero doubles as "not set". ToMsgString leaves out the totalnum element when this is 0,
        /// and FromMsgString leaves it at 0 when the element is missing, so an explicit zero count
        /// does not survive a round trip as a separate case.
        /// </summary>
        public int totalnum
        {
            get { return m_totalnum; }
            set { m_totalnum = value; }
        }

        /// <summary>
        ///     总金额
        /// </summary>
        private decimal m_totalmoney;

        /// <summary>
        /// Zero also counts as "not set" here. When it is sent, the value goes out with exactly two
        /// decimals in invariant culture, so 1234.5 is written as "1234.50" and read back as
        /// 1234.50.
        /// </summary>
        public decimal totalmoney
        {
            get { return m_totalmoney; }
            set { m_totalmoney = value; }
        }

        /// <summary>
        ///     支出账户别名标识
        /// </summary>
        private String m_alternameflag;

        public String alternameflag
        {
            get { return m_alternameflag; }
            set { m_alternameflag = value; }
        }

        /// <summary>
        ///     代收代付子账号
        /// </summary>
        private String m_altersubcode;

        public String altersubcode
        {
            get { return m_altersubcode; }
            set { m_altersubcode = value; }
        }

        /// <summary>
        ///     收款账户户名是否检查
        /// </summary>
        private String m_nameflag;

        public String nameflag
        {
            get { return m_nameflag; }
            set { m_nameflag = value; }
        }

        /// <summary>
        ///     明细列表
        /// </summary>
        private List<BatchTrnDetailEntity> m_details;

        /// <summary>
        /// Both null and an empty list produce no details element in ToMsgString. After
        /// FromMsgString this stays null unless a details element was present at the top level.
        /// </summary>
        public List<BatchTrnDetailEntity> details
        {
            get { return this.m_details; }
            set { this.m_details = value; }
        }

        private bool m_validate;

        private bool validate
        {
            get { return m_validate; }
            set { m_validate = value; }
        }

        /// <summary>
        /// Builds a readable dump with one "name :value" line per field in a fixed order, followed
        /// by the detail rows inside braces. It never throws on unset strings and is separate from
        /// the XML format.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("BatchAcpEntity:\r\n");
            // A null or empty string prints as nothing after the colon, so the two cases look the
            // same in the dump.
            sb.AppendFormat("subdate      :{0}\r\n", (String.IsNullOrEmpty(subdate) ? "" : this.subdate));
            sb.AppendFormat("batno        :{0}\r\n", (String.IsNullOrEmpty(batno) ? "" : this.batno));
            sb.AppendFormat("corpno       :{0}\r\n", (String.IsNullOrEmpty(corpno) ? "" : this.corpno));
            sb.AppendFormat("transcode    :{0}\r\n", (String.IsNullOrEmpty(transcode) ? "" : this.transcode));
            sb.AppendFormat("productcode  :{0}\r\n", (String.IsNullOrEmpty(productcode) ? "" : this.productcode));
            sb.AppendFormat("Feeitem      :{0}\r\n", (String.IsNullOrEmpty(feeitem) ? "" : this.feeitem));
            sb.AppendFormat("bankno       :{0}\r\n", (String.IsNullOrEmpty(bankno) ? "" : this.bankno));
            sb.AppendFormat("accbankno    :{0}\r\n", (String.IsNullOrEmpty(accbankno) ? "" : this.accbankno));
            sb.AppendFormat("accno        :{0}\r\n", (String.IsNullOrEmpty(accno) ? "" : this.accno));
            sb.AppendFormat("accname      :{0}\r\n", (String.IsNullOrEmpty(accname) ? "" : this.accname));
            sb.AppendFormat("currency     :{0}\r\n", (String.IsNullOrEmpty(currency) ? "" : this.currency));
            // Numbers print even when 0. The total uses AppendFormat's default current-culture
            // formatting at its full stored scale, unlike the fixed two-decimal invariant form
            // used in the message.
            sb.AppendFormat("totalnum     :{0}\r\n", this.totalnum);
            sb.AppendFormat("totalmoney   :{0}\r\n", this.totalmoney);
            sb.AppendFormat("alternameflag:{0}\r\n", (String.IsNullOrEmpty(alternameflag) ? "" : this.alternameflag));
            sb.AppendFormat("altersubcode :{0}\r\n", (String.IsNullOrEmpty(altersubcode) ? "" : this.altersubcode));
            sb.AppendFormat("nameflag     :{0}\r\n", (String.IsNullOrEmpty(nameflag) ? "" : this.nameflag));
            sb.AppendFormat("details      :\r\n");
            sb.Append("{\r\n");
            // With no list, the braces stay empty and the dump ends in "{\r\n}". Each row adds
            // whatever its own ToString returns, with no separator added here.
            if (this.details != null)
            {
                foreach (BatchTrnDetailEntity dl in this.details)
                {
                    sb.Append(dl.ToString());
                }
            }
            sb.Append("}");
            return sb.ToString();
        }

        /// <summary>
        /// Assembles the XML by plain string appends, not through an XML writer. Each field is a
        /// direct child of the root and is emitted only when it has a value, so the output changes
        /// shape with the data. Values are escaped before insertion.
        /// </summary>
        public String ToMsgString()
        {
            StringBuilder req = new StringBuilder();
            // The declaration states UTF-8, but this method returns a .NET string. Turning it into
            // bytes in that encoding is left to whoever sends it.
            req.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // Fixed root name and default namespace. FromMsgString checks neither of them when it
            // reads.
            req.Append("<BatchAcp xmlns=\"mellerel.tws.pay.batchacp\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // SecurityElement.Escape turns &, <, >, " and ' into entities, so an account name such
            // as "A&B" is written as "A&amp;B" and reads back as "A&B".
            if (!String.IsNullOrEmpty(this.subdate))
                req.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
            if (!String.IsNullOrEmpty(this.batno))
                req.AppendFormat("<batno>{0}</batno>\r\n", SecurityElement.Escape(this.batno));
            if (!String.IsNullOrEmpty(this.corpno))
                req.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno));
            if (!String.IsNullOrEmpty(this.transcode))
                req.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(this.transcode));
            if (!String.IsNullOrEmpty(this.productcode))
                req.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(this.productcode));
            if (!String.IsNullOrEmpty(this.feeitem))
                req.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(this.feeitem));
            if (!String.IsNullOrEmpty(this.bankno))
                req.AppendFormat("<bankno>{0}</bankno>\r\n", SecurityElement.Escape(this.bankno));
            if (!String.IsNullOrEmpty(this.accbankno))
                req.AppendFormat("<accbankno>{0}</accbankno>\r\n", SecurityElement.Escape(this.accbankno));
            if (!String.IsNullOrEmpty(this.accno))
                req.AppendFormat("<accno>{0}</accno>\r\n", SecurityElement.Escape(this.accno));
            if (!String.IsNullOrEmpty(this.accname))
                req.AppendFormat("<accname>{0}</accname>\r\n", SecurityElement.Escape(this.accname));
            if (!String.IsNullOrEmpty(this.currency))
                req.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(this.currency));
            // Integers need no escaping; 0 is treated as absent and omitted.
            if (this.totalnum != 0)
                req.AppendFormat("<totalnum>{0}</totalnum>\r\n", this.totalnum);
            // Negative totals are not zero, so they are written, for example -5 becomes "-5.00".
            // F2 rounds to two places, so 0.129 becomes "0.13".
            if (this.totalmoney != 0)
                req.AppendFormat("<totalmoney>{0}</totalmoney>\r\n", this.totalmoney.ToString("F2", CultureInfo.InvariantCulture));
            if (!String.IsNullOrEmpty(this.alternameflag))
                req.AppendFormat("<alternameflag>{0}</alternameflag>\r\n", SecurityElement.Escape(this.alternameflag));
            if (!String.IsNullOrEmpty(this.altersubcode))
                req.AppendFormat("<altersubcode>{0}</altersubcode>\r\n", SecurityElement.Escape(this.altersubcode));
            if (!String.IsNullOrEmpty(this.nameflag))
                req.AppendFormat("<nameflag>{0}</nameflag>\r\n", SecurityElement.Escape(this.nameflag));
            // The wrapper is written only when at least one row exists. Rows are appended in list
            // order with nothing between them, so each row's ToMsgString must supply its own
            // element and line ending.
            if (this.details != null && this.details.Count > 0)
            {
                // AppendLine ends these two lines with Environment.NewLine, whereas the field
                // lines use an explicit "\r\n".
                req.AppendLine("<details>");
                foreach (BatchTrnDetailEntity detail in this.details)
                    req.Append(detail.ToMsgString());
                req.AppendLine("</details>");
            }

            // The closing tag has no trailing line break.
            req.Append("</BatchAcp>");
            return req.ToString();
        }

        /// <summary>
        /// Parses msg into a new BatchAcpEntity and returns it as ITransEntity; the instance it is
        /// called on is not filled, so callers must use the return value and cast it. Elements that
        /// are missing leave strings null and numbers 0. Malformed XML, a DTD or non-numeric counts
        /// surface as exceptions, and the using blocks dispose the reader and stream on the way
        /// out.
        /// </summary>
        public ITransEntity FromMsgString(String msg)
        {
            validate = true;
            // This is the object that gets populated and returned.
            BatchAcpEntity be = new BatchAcpEntity();
            byte[] bt = StrUtil.StrToBytes(msg);
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(bt))
            using (System.Xml.XmlTextReader xds = new System.Xml.XmlTextReader(ms))
            {
                // With no resolver and DTDs prohibited, input that carries a DOCTYPE makes the
                // reader throw, and no external entities or resources are fetched while parsing.
                xds.XmlResolver = null;
                xds.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                XmlUtil nodes = new XmlUtil(xds);
                // Walks nodes through the XmlUtil wrapper around xds, but the checks below read
                // position and name from xds directly.
                while (nodes.Read())
                {
                    // Only direct children of the root are matched, whatever the root is called.
                    // Deeper elements are reached only through the details subtree, and unknown
                    // top-level names are skipped.
                    if (xds.NodeType == System.Xml.XmlNodeType.Element && xds.Depth == 1)
                    {
                        // Names are compared exactly and with their prefix, so "Subdate" or
                        // "p:subdate" is ignored. If an element appears twice, the later value
                        // overwrites the earlier one.
                        if (xds.Name == "subdate")
                        {
                            be.subdate = xds.ReadElementContentAsString();
                            // The content read has already consumed the whole element, so the loop
                            // moves on without testing the remaining names.
                            continue;
                        }
                        if (xds.Name == "batno")
                        {
                            be.batno = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "corpno")
                        {
                            be.corpno = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "transcode")
                        {
                            be.transcode = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "productcode")
                        {
                            be.productcode = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "feeitem")
                        {
                            be.feeitem = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "bankno")
                        {
                            be.bankno = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "accbankno")
                        {
                            be.accbankno = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "accno")
                        {
                            be.accno = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "accname")
                        {
                            be.accname = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "currency")
                        {
                            be.currency = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "totalnum")
                        {
                            // The text must be a valid XML integer such as "12", otherwise the
                            // read throws and parsing stops.
                            be.totalnum = xds.ReadElementContentAsInt();
                            continue;
                        }
                        if (xds.Name == "totalmoney")
                        {
                            // The text is parsed with XML schema rules, which use a '.' decimal
                            // point regardless of the current culture, so "1234.50" gives 1234.50.
                            be.totalmoney = xds.ReadElementContentAsDecimal();
                            continue;
                        }
                        if (xds.Name == "alternameflag")
                        {
                            be.alternameflag = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "altersubcode")
                        {
                            be.altersubcode = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "nameflag")
                        {
                            be.nameflag = xds.ReadElementContentAsString();
                            continue;
                        }
                        if (xds.Name == "details")
                        {
                            // ReadSubtree gives a reader limited to this details element and its
                            // children, so ParseDetailList cannot read past its end into the
                            // remaining header fields.
                            System.Xml.XmlReader xr = xds.ReadSubtree();
                            be.details = BatchTrnDetailEntity.ParseDetailList(xr);
                            continue;
                        }
                    }
                }
            }
            // The result holds whatever was found. Nothing is checked for presence, and totalnum
            // is not compared with the number of detail rows.
            return be;
        }
    }
}
