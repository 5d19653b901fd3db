/*
 * Holds a contract query as plain string fields and converts it to and from a flat XML message
 * whose root is ContractQuery. ToMsgString writes one child element for each non-empty field, in a
 * fixed order. FromMsgString reads the root's children back into a new instance, matching them by
 * element name, so a message written by one can be read by the other. ToString gives a labelled
 * text dump of the same fields. FromMsgString sets the validate flag, but no method here reads it.
 */
using System.IO;
using System.Text;
using System.Security;
using System.Xml;
namespace IxroTra.Entity
{
    public class ContractQueryEntity : ITransEntity
    {
        #region 基础属性定义
        /// <summary>
        /// Every field holds the raw string that the caller or the message supplies. This class
        /// checks no date, length or number format, so subdate and the date ranges go out exactly
        /// as set.
        /// </summary>
        private string _subdate;
        /// <summary>查询日期(可选)</summary>
        public string subdate
        {
            get { return _subdate; }
            set { _subdate = value; }
        }
        private string _outid;
        /// <summary>自定义流水号:请保证唯一性</summary>
        public string outid
        {
            get { return _outid; }
            set { _outid = value; }
        }
        private string _corpno;
        /// <summary>制定接口企业备案号,只有授权企业才可以查询</summary>
        public string corpno
        {
            get { return _corpno; }
            set { _corpno = value; }
        }
        private string _contractno;
        /// <summary>合同编号</summary>
        public string contractno
        {
            get { return _contractno; }
            set { _contractno = value; }
        }
        /// <summary>
        /// Nothing here checks that bankno has six digits; whatever string is set is escaped and
        /// sent.
        /// </summary>
        private string _bankno;
        /// <summary>6位行政区划码</summary>
        public string bankno
        {
            get { return _bankno; }
            set { _bankno = value; }
        }
        private string _acctno;
        /// <summary>劳动者账号</summary>
        public string acctno
        {
            get { return _acctno; }
            set { _acctno = value; }
        }
        private string _acctname;
        /// <summary>劳动者姓名</summary>
        public string acctname
        {
            get { return _acctname; }
            set { _acctname = value; }
        }
        private string _effectdatestart;
        /// <summary>合同生效日期始</summary>
        public string effectdatestart
        {
            get { return _effectdatestart; }
            set { _effectdatestart = value; }
        }
        private string _effectdateend;
        /// <summary>合同生效日期止</summary>
        public string effectdateend
        {
            get { return _effectdateend; }
            set { _effectdateend = value; }
        }
        private string _inputdatestart;
        /// <summary>录入日期始</summary>
        public string inputdatestart
        {
            get { return _inputdatestart; }
            set { _inputdatestart = value; }
        }
        private string _inputdateend;
        /// <summary>录入日期止</summary>
        public string inputdateend
        {
            get { return _inputdateend; }
            set { _inputdateend = value; }
        }
        private string _remark;
        /// <summary>备注</summary>
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// This flag is public, while the sibling query entities keep theirs private. FromMsgString
        /// sets it to true on the instance it is called on, and the instance it returns keeps the
        /// default false.
        /// </summary>
        private bool _validate;
        public bool validate
        {
            get { return _validate; }
            set { _validate = value; }
        }

        #endregion

        /// <summary>
        /// Writes one line per field, with a padded label, in the same order as ToMsgString;
        /// validate is left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("ContractQueryEntity:\r\n");
            // Null and empty both print as nothing after the label, so the dump can't tell a field
            // that was never set from one set to an empty string.
            builder.AppendFormat("subdate          : {0}\r\n", string.IsNullOrEmpty(subdate) ? "" : subdate);
            builder.AppendFormat("outid            : {0}\r\n", string.IsNullOrEmpty(outid) ? "" : outid);
            builder.AppendFormat("corpno           : {0}\r\n", string.IsNullOrEmpty(corpno) ? "" : corpno);
            builder.AppendFormat("contractno       : {0}\r\n", string.IsNullOrEmpty(contractno) ? "" : contractno);
            builder.AppendFormat("bankno           : {0}\r\n", string.IsNullOrEmpty(bankno) ? "" : bankno);
            builder.AppendFormat("acctno           : {0}\r\n", string.IsNullOrEmpty(acctno) ? "" : acctno);
            builder.AppendFormat("acctname         : {0}\r\n", string.IsNullOrEmpty(acctname) ? "" : acctname);
            builder.AppendFormat("effectdatestart  : {0}\r\n", string.IsNullOrEmpty(effectdatestart) ? "" : effectdatestart);
            builder.AppendFormat("effectdateend    : {0}\r\n", string.IsNullOrEmpty(effectdateend) ? "" : effectdateend);
            builder.AppendFormat("inputdatestart   : {0}\r\n", string.IsNullOrEmpty(inputdatestart) ? "" : inputdatestart);
            builder.AppendFormat("inputdateend     : {0}\r\n", string.IsNullOrEmpty(inputdateend) ? "" : inputdateend);
            builder.AppendFormat("remark           : {0}\r\n", string.IsNullOrEmpty(remark) ? "" : remark);

            return builder.ToString();
        }

        #region 请求转出XML报文
        /// <summary>请求转出XML报文</summary>
        public string ToMsgString()
        {
            // The message is built as text, so the declaration, the namespaces and the CRLF after
            // each element are fixed.
            StringBuilder builder = new StringBuilder();
            builder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // Children are written without a prefix under this default namespace, which is why
            // FromMsgString can match them by plain name.
            builder.Append("<ContractQuery xmlns=\"mellerel.tws.info.contractquery\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // A null or empty field gets no element at all, so after a round trip through
            // FromMsgString it comes back as null, not as an empty string.
            if (!string.IsNullOrEmpty(subdate))
                builder.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));
            if (!string.IsNullOrEmpty(outid))
                builder.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(outid));
            if (!string.IsNullOrEmpty(corpno))
                builder.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno));
            if (!string.IsNullOrEmpty(contractno))
                builder.AppendFormat("<contractno>{0}</contractno>\r\n", SecurityElement.Escape(contractno));
            if (!string.IsNullOrEmpty(bankno))
                builder.AppendFormat("<bankno>{0}</bankno>\r\n", SecurityElement.Escape(bankno));
            if (!string.IsNullOrEmpty(acctno))
                builder.AppendFormat("<acctno>{0}</acctno>\r\n", SecurityElement.Escape(acctno));
            if (!string.IsNullOrEmpty(acctname))
                builder.AppendFormat("<acctname>{0}</acctname>\r\n", SecurityElement.Escape(acctname));
            if (!string.IsNullOrEmpty(effectdatestart))
                builder.AppendFormat("<effectdatestart>{0}</effectdatestart>\r\n", SecurityElement.Escape(effectdatestart));
            if (!string.IsNullOrEmpty(effectdateend))
                builder.AppendFormat("<effectdateend>{0}</effectdateend>\r\n", SecurityElement.Escape(effectdateend));
            if (!string.IsNullOrEmpty(inputdatestart))
                builder.AppendFormat("<inputdatestart>{0}</inputdatestart>\r\n", SecurityElement.Escape(inputdatestart));
            if (!string.IsNullOrEmpty(inputdateend))
                builder.AppendFormat("<inputdateend>{0}</inputdateend>\r\n", SecurityElement.Escape(inputdateend));
            if (!string.IsNullOrEmpty(remark))
                builder.AppendFormat("<remark>{0}</remark>\r\n", SecurityElement.Escape(remark));
            builder.Append("</ContractQuery>");
            return builder.ToString();
        }
        #endregion

        #region 将接收的XML报文反解出相应的对象
        /// <summary>将接收的XML报文反解出相应的对象</summary>
        /// <param name="msg">XML报文字符串</param>
        /// <remarks>解析结果作为函数对象返回</remarks>
        public ITransEntity FromMsgString(string msg)
        {
            // This marks the called instance, not res. Nothing in the method sets the flag to
            // false, even when the message holds none of the expected elements.
            validate = true; //默认校验是成功的
            // Parsed values go into a fresh instance, so the object this is called on keeps its
            // own fields.
            ContractQueryEntity res = new ContractQueryEntity();
            // XmlTextReader decodes these bytes by their byte-order mark or by the message's
            // encoding declaration. StrToBytes therefore has to produce that encoding, or
            // non-ASCII values such as acctname won't read back unchanged.
            byte[] bytes = StrUtil.StrToBytes(msg);
            using (MemoryStream buf = new MemoryStream(bytes))
            {
                using (XmlTextReader reader = new XmlTextReader(buf))
                {
                    // With no resolver, no external entity or schema is fetched while reading.
                    reader.XmlResolver = null;
                    // A DOCTYPE in msg, like any malformed XML, makes reading throw an
                    // XmlException. This method does not catch it, so it reaches the caller.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    // The loop advances with nodes.Read() but tests reader's own NodeType, Depth
                    // and Name, so it depends on nodes moving this same reader.
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        // The CRLF between elements arrives as whitespace nodes, which this test
                        // skips.
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Depth 1 means direct children of the root. The root's own name is
                            // never checked, and unknown child names are ignored. Name is the
                            // qualified name, so a prefixed x:outid won't match; a repeated
                            // element overwrites the earlier value.
                            if (reader.Depth == 1)
                            {
                                // ReadElementContentAsString moves the reader past the end tag,
                                // and the loop goes on from that node, so sibling elements with
                                // no whitespace between them are all read.
                                if (reader.Name == "subdate")
                                    res.subdate = reader.ReadElementContentAsString();
                                else if (reader.Name == "outid")
                                    res.outid = reader.ReadElementContentAsString();
                                else if (reader.Name == "corpno")
                                    res.corpno = reader.ReadElementContentAsString();
                                else if (reader.Name == "contractno")
                                    res.contractno = reader.ReadElementContentAsString();
                                else if (reader.Name == "bankno")
                                    res.bankno = reader.ReadElementContentAsString();
                                else if (reader.Name == "acctno")
                                    res.acctno = reader.ReadElementContentAsString();
                                else if (reader.Name == "acctname")
                                    res.acctname = reader.ReadElementContentAsString();
                                else if (reader.Name == "effectdatestart")
                                    res.effectdatestart = reader.ReadElementContentAsString();
                                else if (reader.Name == "effectdateend")
                                    res.effectdateend = reader.ReadElementContentAsString();
                                else if (reader.Name == "inputdatestart")
                                    res.inputdatestart = reader.ReadElementContentAsString();
                                else if (reader.Name == "inputdateend")
                                    res.inputdateend = reader.ReadElementContentAsString();
                                else if (reader.Name == "remark")
                                    res.remark = reader.ReadElementContentAsString();
                            }
                        }
                    }
                }
            }
            // Fields absent from msg stay null in the result, while an empty element such as
            // <outid/> gives an empty string.
            return res;
        }
        #endregion
    }
}
