/*
 * Holds a query made of three strings and an integer number, and converts it to and from a flat
 * XML message rooted at FundProcQuery. ToMsgString emits only the fields that are set.
 * FromMsgString reads the root's children into a new instance by element name. ToString lists
 * every field, including otransno when it is zero.
 */
using System.IO;
using System.Text;
using System.Security;
using System.Xml;
namespace IxroTra.Entity
{
    public class FundProcQueryEntity : ITransEntity
    {
        #region 基础属性定义
        private string _omsgtype;
        /// <summary>消息类型</summary>
        public string omsgtype
        {
            get { return _omsgtype; }
            set { _omsgtype = value; }
        }
        private string _osubnode;
        /// <summary>消息子节点(可选)</summary>
        public string osubnode
        {
            get { return _osubnode; }
            set { _osubnode = value; }
        }
        private string _osubdate;
        /// <summary>消息提交日期(可选)</summary>
        public string osubdate
        {
            get { return _osubdate; }
            set { _osubdate = value; }
        }
        /// <summary>
        /// Because this is an int, an unset value and an explicit 0 look the same, and ToMsgString
        /// treats 0 as absent.
        /// </summary>
        private int _otransno;
        /// <summary>流水号(可选)</summary>
        public int otransno
        {
            get { return _otransno; }
            set { _otransno = value; }
        }
        /// <summary>
        /// The flag is private, so only this class can touch it. FromMsgString sets it on the
        /// calling instance, and nothing reads it.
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
            builder.AppendFormat("FundProcQuery:\r\n");
            builder.AppendFormat("omsgtype\t: {0}\r\n", string.IsNullOrEmpty(omsgtype) ? "" : omsgtype);
            builder.AppendFormat("osubnode\t: {0}\r\n", string.IsNullOrEmpty(osubnode) ? "" : osubnode);
            builder.AppendFormat("osubdate\t: {0}\r\n", string.IsNullOrEmpty(osubdate) ? "" : osubdate);
            // otransno prints as a number even when 0, unlike the string fields, which print empty
            // when unset.
            builder.AppendFormat("otransno\t: {0}\r\n", otransno);

            return builder.ToString();
        }

        #region 请求转出XML报文
        /// <summary>请求转出XML报文</summary>
        public string ToMsgString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            builder.Append("<FundProcQuery xmlns=\"lantato.tws.fundproc.query\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            if (!string.IsNullOrEmpty(omsgtype))
                builder.AppendFormat("<omsgtype>{0}</omsgtype>\r\n", SecurityElement.Escape(omsgtype));
            if (!string.IsNullOrEmpty(osubnode))
                builder.AppendFormat("<osubnode>{0}</osubnode>\r\n", SecurityElement.Escape(osubnode));
            if (!string.IsNullOrEmpty(osubdate))
                builder.AppendFormat("<osubdate>{0}</osubdate>\r\n", SecurityElement.Escape(osubdate));
            // Zero is left out, and any other value, negatives included, is written as plain
            // digits. So 0 and a missing element both read back as 0.
            if (otransno != 0)
                builder.AppendFormat("<otransno>{0}</otransno>\r\n", otransno);
            builder.Append("</FundProcQuery>");
            return builder.ToString();
        }
        #endregion

        #region 将接收的XML报文反解出相应的对象
        /// <summary>将接收的XML报文反解出相应的对象</summary>
        /// <param name="msg">XML报文字符串</param>
        /// <remarks>解析结果作为函数对象返回</remarks>
        public ITransEntity FromMsgString(string msg)
        {
            // The flag is set on this instance, and the returned object keeps false.
            validate = true; //默认校验是成功的
            FundProcQueryEntity res = new FundProcQueryEntity();
            byte[] bytes = StrUtil.StrToBytes(msg);
            using (MemoryStream buf = new MemoryStream(bytes))
            {
                using (XmlTextReader reader = new XmlTextReader(buf))
                {
                    reader.XmlResolver = null;
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Depth == 1)
                            {
                                // Only unprefixed direct children of the root match, whatever the
                                // root is named. otransno is parsed with ReadElementContentAsInt,
                                // so content such as 12a, or a number beyond int range, throws out
                                // of this method instead of being skipped.
                                if (reader.Name == "omsgtype")
                                    res.omsgtype = reader.ReadElementContentAsString();
                                else if (reader.Name == "osubnode")
                                    res.osubnode = reader.ReadElementContentAsString();
                                else if (reader.Name == "osubdate")
                                    res.osubdate = reader.ReadElementContentAsString();
                                else if (reader.Name == "otransno")
                                    res.otransno = reader.ReadElementContentAsInt();
                            }
                        }
                    }
                }
            }
            // String fields missing from msg stay null in the result, and a missing otransno stays
            // 0.
            return res;
        }
        #endregion
    }
}
