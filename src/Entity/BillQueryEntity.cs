/*
 * Holds the fields of a BillQuery message as strings and converts them to and from XML text.
 * ToMsgString writes a BillQuery root in its namespace, with one child element for each non-empty
 * field. FromMsgString reads that kind of text back by matching element names among the root's
 * direct children, and returns the values in a new instance. ToString gives one text line per
 * field. The validate flag is carried in neither the XML nor the text form.
 */
using System.Text;
using System.IO;
using System.Security;
using System.Xml;
namespace IxroTra.Entity
{
	/// <summary>
	/// FromMsgString returns a fresh instance rather than filling the one it is called on, so the
	/// caller must use its return value.
	/// </summary>
	public class BillQueryEntity:ITransEntity
	{
        #region 字段
        /// <summary>
        /// 报文提交日期 
        /// </summary>
        private string _subdate;
        /// <summary>
        /// 域名标识 
        /// </summary>
        private string _outid;
        /// <summary>
        /// 企业代号 
        /// </summary>
        private string _corpno;
        /// <summary>
        /// 所缴税费种(代征费种)  
        /// </summary>
        private string _feeitem;
        /// <summary>
        /// 缴款书号码  
        /// </summary>
        private string _billno;
        /// <summary>
        /// 所属期 
        /// </summary>
        private string _billperiod;
        /// <summary>
        /// 查询方式  
        /// </summary>
        private string _querytype;
        /// <summary>
        /// 预留备用字段 
        /// </summary>
        private string _memo;
        /// <summary>
        /// 检验标志
        /// </summary>
        private bool _validate;
        #endregion

        #region 属性
        /// <summary>
        /// 报文提交日期
        /// </summary>
        public string subdate
        {
            get { return _subdate; }
            set { _subdate = value; }
        }
        /// <summary>
        /// 域名标识
        /// </summary>
        public string outid
        {
            get { return _outid; }
            set { _outid = value; }
        }
        /// <summary>
        /// 企业代号
        /// </summary>
        public string corpno
        {
            get { return _corpno; }
            set { _corpno = value; }
        }
        /// <summary>
        /// 所缴税费种(代征费种) 
        /// </summary>
        public string feeitem
        {
            get { return _feeitem; }
            set { _feeitem = value; }
        }
        /// <summary>
        /// 缴款书号码 
        /// </summary>
        public string billno
        {
            get { return _billno; }
            set { _billno = value; }
        }
        /// <summary>
        /// 所属期
        /// </summary>
        public string billperiod
        {
            get { return _billperiod; }
            set { _billperiod = value; }
        }
        /// <summary>
        /// 查询方式 
        /// </summary>
        public string querytype
        {
            get { return _querytype; }
            set { _querytype = value; }
        }
        /// <summary>
        /// 预留备用字段
        /// </summary>
        public string memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
        /// <summary>
        /// 检验标志
        /// </summary>
        public bool validate
        {
            // Set to true by FromMsgString on the instance it is called on. Neither ToString nor
            // ToMsgString includes it.
            get { return _validate; }
            set { _validate = value; }
        }
        #endregion

        /// <summary>
        /// Each field gets its own CRLF-ended line after a header line. Null and empty values both
        /// show as nothing after the colon, so the two cannot be told apart here. Values are
        /// written unescaped.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            buffer.AppendFormat(@"BillQueryEntity:" + "\r\n");
            buffer.AppendFormat(@"subdate     : {0}" + "\r\n", string.IsNullOrEmpty(subdate) ? "" : subdate);
            buffer.AppendFormat(@"outid     : {0}" + "\r\n", string.IsNullOrEmpty(outid) ? "" : outid);
            buffer.AppendFormat(@"corpno      : {0}" + "\r\n", string.IsNullOrEmpty(corpno) ? "" : corpno);
            buffer.AppendFormat(@"feeitem     : {0}" + "\r\n", string.IsNullOrEmpty(feeitem) ? "" : feeitem);
            buffer.AppendFormat(@"billno      : {0}" + "\r\n", string.IsNullOrEmpty(billno) ? "" : billno);
            buffer.AppendFormat(@"billperiod  : {0}" + "\r\n", string.IsNullOrEmpty(billperiod) ? "" : billperiod);
            buffer.AppendFormat(@"querytype   : {0}" + "\r\n", string.IsNullOrEmpty(querytype) ? "" : querytype);
            buffer.AppendFormat(@"memo        : {0}" + "\r\n", string.IsNullOrEmpty(memo) ? "" : memo);
            return buffer.ToString();
        }

        /// <summary>
        /// Builds the BillQuery message by string concatenation in a fixed element order. Null or
        /// empty fields are left out entirely rather than written as empty elements. Values are
        /// escaped.
        /// </summary>
        public string ToMsgString()
        {
            StringBuilder buffer = new StringBuilder();
            // The declaration names UTF-8 but the method returns a .NET string, so whoever turns
            // it into bytes has to use UTF-8 for the declaration to hold.
            buffer.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // The default namespace also applies to every child element. FromMsgString compares
            // only the unprefixed Name, so it finds these children whatever namespace is declared.
            buffer.Append("<BillQuery xmlns=\"mellerel.tws.info.billquery\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Null and empty are treated alike and no element is written, so after a round trip
            // through FromMsgString the property is null, not empty. Escaping turns corpno A&B
            // into A&amp;B.
            if (!string.IsNullOrEmpty(subdate))
                buffer.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));
            if (!string.IsNullOrEmpty(outid))
                buffer.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(outid));
            if (!string.IsNullOrEmpty(corpno))
                buffer.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno));
            if (!string.IsNullOrEmpty(feeitem))
                buffer.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(feeitem));
            if (!string.IsNullOrEmpty(billno))
                buffer.AppendFormat("<billno>{0}</billno>\r\n", SecurityElement.Escape(billno));
            if (!string.IsNullOrEmpty(billperiod))
                buffer.AppendFormat("<billperiod>{0}</billperiod>\r\n", SecurityElement.Escape(billperiod));
            if (!string.IsNullOrEmpty(querytype))
                buffer.AppendFormat("<querytype>{0}</querytype>\r\n", SecurityElement.Escape(querytype));
            if (!string.IsNullOrEmpty(memo))
                buffer.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(memo));
            // Unlike every element before it, the closing tag has no trailing line break.
            buffer.Append("</BillQuery>");
            return buffer.ToString();
        }
        /// <summary>
        /// 从报文构造实体对象
        /// </summary>
        /// <param name="msg">报文串</param>
        /// <returns></returns>
        public ITransEntity FromMsgString(string msg)
        {
            validate = true;

            // Fields absent from msg keep their default on this new object, which is null for
            // every string property.
            BillQueryEntity entity = new BillQueryEntity();

            // The reader works out the character encoding from these bytes and any XML declaration
            // in msg, so the bytes StrToBytes produces have to agree with that declaration.
            byte[] bytes = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (XmlTextReader reader = new XmlTextReader(ms))
                {
                    // A DOCTYPE in msg makes the reader throw instead of processing it. With no
                    // resolver, no external resource is fetched.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        // Depth 1 means a direct child of the root, which is at depth 0, so the
                        // root itself and any nested element are passed over, as are names matched
                        // by none of the checks. Name includes any prefix, so a prefixed element
                        // such as x:billno does not match.
                        if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1)
                        {
                            // If an element name occurs twice, the later value overwrites the
                            // earlier one.
                            if (reader.Name == "subdate")
                            {
                                // This returns the element's text with entities such as &amp;
                                // turned back into characters, and moves the reader past the end
                                // tag. An element that holds child elements makes it throw.
                                entity.subdate = reader.ReadElementContentAsString();
                                continue;
                            }

                            if (reader.Name == "outid")
                            {
                                entity.outid = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "corpno")
                            {
                                entity.corpno = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "feeitem")
                            {
                                entity.feeitem = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "billno")
                            {
                                entity.billno = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "billperiod")
                            {
                                entity.billperiod = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "querytype")
                            {
                                entity.querytype = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "memo")
                            {
                                entity.memo = reader.ReadElementContentAsString();
                                continue;
                            }
                        }
                    }
                }
            }

            // Exceptions from malformed XML are not caught here and reach the caller.
            return entity;
        }
	}
}
