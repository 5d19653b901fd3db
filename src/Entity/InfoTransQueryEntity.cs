/*
 * Holds four string fields and converts them to and from a flat XML message rooted at
 * InfoTransQuery. ToMsgString writes only the non-empty fields, in a fixed order. FromMsgString
 * parses the root's children back into a new instance by element name. ToString gives a
 * tab-labelled dump for logs.
 */
using System.IO;
using System.Text;
using System.Security;
using System.Xml;
namespace IxroTra.Entity
{
    public class InfoTransQueryEntity : ITransEntity
    {
        #region 基础属性定义
        private string _omsgtype;
        /// <summary>消息类型</summary>
        public string omsgtype
        {
            get { return _omsgtype; }
            set { _omsgtype = value; }
        }
        private string _oversion;
        /// <summary>接口版本</summary>
        public string oversion
        {
            get { return _oversion; }
            set { _oversion = value; }
        }
        private string _osubnode;
        /// <summary>消息分支</summary>
        public string osubnode
        {
            get { return _osubnode; }
            set { _osubnode = value; }
        }
        /// <summary>
        /// This is kept as a string, unlike the int otransno of FundProcQueryEntity. Leading zeros
        /// such as 007 survive a round trip, and only an empty value is dropped.
        /// </summary>
        private string _oseqid;
        /// <summary>原报文流水号</summary>
        public string oseqid
        {
            get { return _oseqid; }
            set { _oseqid = value; }
        }
        /// <summary>
        /// The flag is private, and nothing in this class reads it; FromMsgString only sets it.
        /// </summary>
        private bool _validate;
        private bool validate
        {
            get { return _validate; }
            set { _validate = value; }
        }

        #endregion
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("InfoTransQueryEntity:\r\n");
            builder.AppendFormat("omsgtype\t: {0}\r\n", string.IsNullOrEmpty(omsgtype) ? "" : omsgtype);
            builder.AppendFormat("oversion\t: {0}\r\n", string.IsNullOrEmpty(oversion) ? "" : oversion);
            builder.AppendFormat("osubnode\t: {0}\r\n", string.IsNullOrEmpty(osubnode) ? "" : osubnode);
            // A null or empty field prints as nothing after its label.
            builder.AppendFormat("oseqid\t: {0}\r\n", string.IsNullOrEmpty(oseqid) ? "" : oseqid);

            return builder.ToString();
        }

        #region 请求转出XML报文
        /// <summary>请求转出XML报文</summary>
        public string ToMsgString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // The namespace differs for each message type, but parsing never checks it. A body in
            // another namespace still fills the fields when the element names match.
            builder.Append("<InfoTransQuery xmlns=\"mellerel.tws.actqry.infotransquery\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Empty fields are dropped, and values are escaped.
            if (!string.IsNullOrEmpty(omsgtype))
                builder.AppendFormat("<omsgtype>{0}</omsgtype>\r\n", SecurityElement.Escape(omsgtype));
            // For example, an oversion of 1<2 is written as 1&lt;2 and read back as 1<2.
            if (!string.IsNullOrEmpty(oversion))
                builder.AppendFormat("<oversion>{0}</oversion>\r\n", SecurityElement.Escape(oversion));
            if (!string.IsNullOrEmpty(osubnode))
                builder.AppendFormat("<osubnode>{0}</osubnode>\r\n", SecurityElement.Escape(osubnode));
            if (!string.IsNullOrEmpty(oseqid))
                builder.AppendFormat("<oseqid>{0}</oseqid>\r\n", SecurityElement.Escape(oseqid));
            builder.Append("</InfoTransQuery>");
            return builder.ToString();
        }
        #endregion

        #region 将接收的XML报文反解出相应的对象
        /// <summary>将接收的XML报文反解出相应的对象</summary>
        /// <param name="msg">XML报文字符串</param>
        /// <remarks>解析结果作为函数对象返回</remarks>
        public ITransEntity FromMsgString(string msg)
        {
            // The flag is set on the calling instance, while the returned res keeps false.
            validate = true; //默认校验是成功的
            InfoTransQueryEntity res = new InfoTransQueryEntity();
            byte[] bytes = StrUtil.StrToBytes(msg);
            using (MemoryStream buf = new MemoryStream(bytes))
            {
                using (XmlTextReader reader = new XmlTextReader(buf))
                {
                    // With no resolver and DTDs prohibited, a DOCTYPE makes reading throw an
                    // XmlException, which propagates to the caller like any malformed-XML error.
                    reader.XmlResolver = null;
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Only direct children of the root are read, and deeper elements and
                            // whitespace nodes are passed over.
                            if (reader.Depth == 1)
                            {
                                // Names are compared exactly, case included. If an element appears
                                // twice, the later value overwrites the earlier one.
                                if (reader.Name == "omsgtype")
                                    res.omsgtype = reader.ReadElementContentAsString();
                                else if (reader.Name == "oversion")
                                    res.oversion = reader.ReadElementContentAsString();
                                else if (reader.Name == "osubnode")
                                    res.osubnode = reader.ReadElementContentAsString();
                                else if (reader.Name == "oseqid")
                                    res.oseqid = reader.ReadElementContentAsString();
                            }
                        }
                    }
                }
            }
            // Fields absent from msg stay null, while an empty element gives an empty string.
            return res;
        }
        #endregion
    }
}
