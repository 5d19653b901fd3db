/*
 * Carries one bill-change notice (dates, outid, change type, corporation, bill and fee details,
 * two amounts, customer contact and memo) and converts it to a complete XML document and back.
 * ToMsgString writes a declaration and a BillChange root in a default namespace, then one child
 * for each field that is set, in a fixed order. FromMsgString parses such text with an
 * XmlTextReader and copies each recognised direct child of the root into a new instance, which it
 * returns as ITransEntity. A zero amount is not written, and a missing amount parses back as 0.
 * ToString gives a one-line-per-field dump for logs.
 */
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;
using System.IO;

namespace IxroTra.Entity
{
    /// <summary>
    /// 变更核对账单的通知（ TRN4001 ）
    /// 合作方向规则引擎发送变更核对账单的通知。
    /// </summary>
    public class BillChangeEntity : ITransEntity
    {
        /// <summary>
        /// Sets nothing, so every string starts null, both amounts start at 0 and validate starts
        /// false.
        /// </summary>
        public BillChangeEntity()
        {
        }

        /// <summary>
        /// 【必输】:DATE(yyyyMMdd) 消息关联日期
        /// </summary>
        private string _subdate;

        /// <summary>
        /// 【必输】:客方的交易流水号
        /// </summary>
        private string _outid;
        /// <summary>
        /// 【必输】:变更类型.变更类型“5001” “新增”、“5002”“修改”
        /// </summary> 
        private string _chgtype;

        /// <summary>
        /// 【必输】:客户ID(核心企业/企业) 企业编号,存在于core_corporation表里面。不然核心企业是无法明确是哪个企业进行的操作
        ///客方企业代码
        ///这个是对账核心企业的编号（由交易所统一分配）
        /// </summary>
        private string _corpno;

        /// <summary>
        /// 【必输】:账期
        /// </summary>
        private string _billperiod;
        /// <summary>
        /// 【必输】:账单编号
        /// </summary>
        private string _billno;

        /// <summary>
        /// 【必输】:费用项目
        ///费用项目
        ///客方对账单的交易科目，如合同项下的现金流、保证金、利息等，由交易所统一分配
        /// </summary>
        private string _feeitem;

        /// <summary>
        /// 可输:币种
        /// </summary>
        private string _currency;

        /// <summary>
        /// 【必输】:账单金额
        /// </summary>
        private decimal _billmoney;

        /// <summary>
        /// 【必输】:费用金额
        /// </summary>
        private decimal _feemoney;

        /// <summary>
        /// 【必输】:费用生效日期
        /// </summary>
        private string _effectdate;
        /// <summary>
        /// 【必输】:费用到期日期
        /// </summary>
        private string _duedate;

        /// <summary>
        /// 可输:客户代码
        /// 使用机构代码证
        /// </summary>
        private string _custno;

        /// <summary>
        /// 可输:客户名称
        /// </summary>
        private string _custname;

        /// <summary>
        /// 可输:联系方式
        /// </summary>
        private string _tel;

        /// <summary>
        /// 可输:备注
        /// </summary>
        private string _memo;


        /// <summary>
        /// Dates and the other codes are kept as plain strings, and neither direction checks their
        /// format.
        /// </summary>
        public string subdate { get { return _subdate; } set { _subdate = value; } }
        public string outid { get { return _outid; } set { _outid = value; } }
        /// <summary>
        /// chgtype is not compared with the codes listed on its field, so any string is sent and
        /// accepted.
        /// </summary>
        public string chgtype { get { return _chgtype; } set { _chgtype = value; } }
        public string corpno { get { return _corpno; } set { _corpno = value; } }
        public string billperiod { get { return _billperiod; } set { _billperiod = value; } }
        public string billno { get { return _billno; } set { _billno = value; } }
        public string feeitem { get { return _feeitem; } set { _feeitem = value; } }
        public string currency { get { return _currency; } set { _currency = value; } }
        /// <summary>
        /// Amounts are written with the invariant culture and no format string, so the decimal
        /// scale is kept: 100.5m goes out as "100.5" and 100.50m as "100.50".
        /// </summary>
        public decimal billmoney { get { return _billmoney; } set { _billmoney = value; } }

        public decimal feemoney { get { return _feemoney; } set { _feemoney = value; } }
        public string effectdate { get { return _effectdate; } set { _effectdate = value; } }
        public string duedate { get { return _duedate; } set { _duedate = value; } }
        public string custno { get { return _custno; } set { _custno = value; } }
        public string custname { get { return _custname; } set { _custname = value; } }
        public string tel { get { return _tel; } set { _tel = value; } }
        public string memo { get { return _memo; } set { _memo = value; } }

        /// <summary>
        /// Unlike the other members this is an auto-property. ToMsgString does not emit it and
        /// ToString does not print it.
        /// </summary>
        public bool validate { get; set; }



        /// <summary>
        /// 日志输出
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null and empty fields both print as an empty value, so the dump always has a header
            // plus 16 field lines. Amounts use F2 in the current culture, so 1234.5 prints as
            // "1234,50" under a culture that uses a decimal comma.
            StringBuilder str = new StringBuilder();
            str.AppendFormat("BillChangeEntity:\r\n");
            str.AppendFormat("subdate   : {0}\r\n", string.IsNullOrEmpty(this.subdate) ? "" : this.subdate);
            str.AppendFormat("outid   : {0}\r\n", string.IsNullOrEmpty(this.outid) ? "" : this.outid);
            str.AppendFormat("chgtype   : {0}\r\n", string.IsNullOrEmpty(this.chgtype) ? "" : this.chgtype);
            str.AppendFormat("corpno    : {0}\r\n", string.IsNullOrEmpty(this.corpno) ? "" : this.corpno);
            str.AppendFormat("billperiod: {0}\r\n", string.IsNullOrEmpty(this.billperiod) ? "" : this.billperiod);
            str.AppendFormat("billno    : {0}\r\n", string.IsNullOrEmpty(this.billno) ? "" : this.billno);
            str.AppendFormat("feeitem   : {0}\r\n", string.IsNullOrEmpty(this.feeitem) ? "" : this.feeitem);
            str.AppendFormat("currency  : {0}\r\n", string.IsNullOrEmpty(this.currency) ? "" : this.currency);
            str.AppendFormat("billmoney : {0}\r\n", this.billmoney.ToString("F2"));
            str.AppendFormat("feemoney  : {0}\r\n", this.feemoney.ToString("F2"));
            str.AppendFormat("effectdate: {0}\r\n", string.IsNullOrEmpty(this.effectdate) ? "" : this.effectdate);
            str.AppendFormat("duedate   : {0}\r\n", string.IsNullOrEmpty(this.duedate) ? "" : this.duedate);
            str.AppendFormat("custno    : {0}\r\n", string.IsNullOrEmpty(this.custno) ? "" : this.custno);
            str.AppendFormat("custname  : {0}\r\n", string.IsNullOrEmpty(this.custname) ? "" : this.custname);
            str.AppendFormat("tel       : {0}\r\n", string.IsNullOrEmpty(this.tel) ? "" : this.tel);
            str.AppendFormat("memo      : {0}\r\n", string.IsNullOrEmpty(this.memo) ? "" : this.memo);
            return str.ToString();
        }



        /// <summary>
        /// 转为发送报文
        /// </summary>
        /// <returns></returns>
        public string ToMsgString()
        {
            StringBuilder str = new StringBuilder();
            // The declaration states UTF-8, but the method returns a string, so this holds only if
            // the caller later encodes the string as UTF-8.
            str.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // The default namespace on the root applies to every unprefixed child. FromMsgString
            // matches on Name only, so it reads these children without checking that namespace.
            str.Append("<BillChange xmlns=\"mellerel.tws.info.billchange\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");

            // This method requires no field: a null or empty string drops its element. Values pass
            // through SecurityElement.Escape, so "A&B" becomes "A&amp;B".
            if (string.IsNullOrEmpty(this.subdate) == false) { str.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate)); }

            if (string.IsNullOrEmpty(this.outid) == false) { str.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid)); }

            if (string.IsNullOrEmpty(this.chgtype) == false) { str.AppendFormat("<chgtype>{0}</chgtype>\r\n", SecurityElement.Escape(this.chgtype)); }

            if (string.IsNullOrEmpty(this.corpno) == false) { str.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno)); }

            if (string.IsNullOrEmpty(this.billperiod) == false) { str.AppendFormat("<billperiod>{0}</billperiod>\r\n", SecurityElement.Escape(this.billperiod)); }

            if (string.IsNullOrEmpty(this.billno) == false) { str.AppendFormat("<billno>{0}</billno>\r\n", SecurityElement.Escape(this.billno)); }

            if (string.IsNullOrEmpty(this.feeitem) == false) { str.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(this.feeitem)); }

            if (string.IsNullOrEmpty(this.currency) == false) { str.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(this.currency)); }

            // A zero amount is left out rather than sent as 0, so the receiver sees no billmoney
            // element. A negative amount is written with a leading minus.
            if (this.billmoney != 0) { str.AppendFormat("<billmoney>{0}</billmoney>\r\n", this.billmoney.ToString(CultureInfo.InvariantCulture)); }

            if (this.feemoney != 0) { str.AppendFormat("<feemoney>{0}</feemoney>\r\n", this.feemoney.ToString(CultureInfo.InvariantCulture)); }

            if (string.IsNullOrEmpty(this.effectdate) == false) { str.AppendFormat("<effectdate>{0}</effectdate>\r\n", SecurityElement.Escape(this.effectdate)); }

            if (string.IsNullOrEmpty(this.duedate) == false) { str.AppendFormat("<duedate>{0}</duedate>\r\n", SecurityElement.Escape(this.duedate)); }

            if (string.IsNullOrEmpty(this.custno) == false) { str.AppendFormat("<custno>{0}</custno>\r\n", SecurityElement.Escape(this.custno)); }

            if (string.IsNullOrEmpty(this.custname) == false) { str.AppendFormat("<custname>{0}</custname>\r\n", SecurityElement.Escape(this.custname)); }

            if (string.IsNullOrEmpty(this.tel) == false) { str.AppendFormat("<tel>{0}</tel>\r\n", SecurityElement.Escape(this.tel)); }

            if (string.IsNullOrEmpty(this.memo) == false) { str.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(this.memo)); }

            str.Append("</BillChange>");


            return str.ToString();
        }


        /// <summary>
        /// The parsed values go into a new BillChangeEntity, which is returned; the instance this
        /// method is called on is not filled with them. Malformed XML, a DOCTYPE, or an amount that
        /// is not a decimal makes the reader throw, and the exception leaves the method with no
        /// result.
        /// </summary>
        public ITransEntity FromMsgString(string msg)
        {
            this.validate = true;

            BillChangeEntity trEntity = new BillChangeEntity();
            byte[] btemp = StrUtil.StrToBytes(msg);
            // The reader works on bytes, so msg is first converted by StrUtil.StrToBytes and read
            // from a MemoryStream. The using blocks dispose the stream and the reader whether
            // parsing ends normally or throws.
            using (MemoryStream ms = new MemoryStream(btemp))
            {
                using (XmlTextReader reader = new XmlTextReader(ms))
                {
                    // With no resolver and DTDs prohibited, a DOCTYPE makes the reader throw an
                    // XmlException, and no external entity is fetched.
                    reader.XmlResolver = null;
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        // Depth 1 limits matching to direct children of the root, and the root's
                        // own name is not checked. Deeper elements with the same names are
                        // ignored. Name is the qualified name, so a prefixed child such as b:memo
                        // does not match. Unknown names are skipped, and a repeated name keeps its
                        // last value. An amount that is not a decimal, or is empty, throws.
                        if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1)
                        {
                            // After ReadElementContentAsString the reader is on the next node, and
                            // the loop goes on from there, so a sibling with no whitespace between
                            // it and the last one is still read.
                            if (reader.Name == "subdate")
                            { trEntity.subdate = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "outid")
                            { trEntity.outid = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "chgtype")
                            { trEntity.chgtype = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "corpno")  //客户编号
                            { trEntity.corpno = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "billperiod")
                            { trEntity.billperiod = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "billno")
                            { trEntity.billno = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "feeitem")
                            { trEntity.feeitem = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "currency")
                            { trEntity.currency = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "billmoney")
                            { trEntity.billmoney = reader.ReadElementContentAsDecimal(); }
                            else if (reader.Name == "feemoney")
                            { trEntity.feemoney = reader.ReadElementContentAsDecimal(); }
                            else if (reader.Name == "effectdate")
                            { trEntity.effectdate = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "duedate")
                            { trEntity.duedate = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "custno")
                            { trEntity.custno = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "custname")
                            { trEntity.custname = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "tel")
                            { trEntity.tel = reader.ReadElementContentAsString(); }
                            else if (reader.Name == "memo")
                            { trEntity.memo = reader.ReadElementContentAsString(); }
                        }
                    }
                }
            }

            // Absent elements leave strings null and amounts 0, which matches what ToMsgString
            // leaves out. An empty element such as memo with no content gives "" rather than null.
            return trEntity;
        }
    }
}
