/*
 * Holds an account balance query and converts it between hand-built XML and object form.
 * ToMsgString writes only the fields that have text, escaping each value; FromMsgString reads the
 * root element's direct children back into a new instance. ToString gives a labelled plain-text
 * dump for display.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security;
using System.Xml;

namespace IxroTra.Entity
{
    /// <summary>
    /// 账户余额查询报文实体
    /// </summary>
    public class AcctBalQueryEntity:ITransEntity
    {
        /// <summary>
        /// 交易发送日期，格式：YYYYMMDD
        /// </summary>
        public string subdate
        { get; set; }

        /// <summary>
        /// 商户自定义报文流水号
        /// </summary>
        public string outid
        { get; set; }

        /// <summary>
        /// 企业代码
        /// </summary>
        public string corpno
        { get; set; }

        /// <summary>
        /// 账户账号
        /// </summary>
        public string acctno
        { get; set; }

        /// <summary>
        /// 报文验证位
        /// </summary>
        public bool validate
        { get; set; }
        /// <summary>
        /// 返回交易实体字符串形式。
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            var res = new StringBuilder();
            res.AppendFormat("AcctBalQueryEntity:\r\n");
            // Null and empty fields both print as an empty value after their label.
            res.AppendFormat("subdate: {0}\r\n", String.IsNullOrEmpty(this.subdate) ? "" : this.subdate);
            res.AppendFormat("outid: {0}\r\n", String.IsNullOrEmpty(this.outid) ? "" : this.outid);
            res.AppendFormat("corpno : {0}\r\n", String.IsNullOrEmpty(this.corpno) ? "" : this.corpno);
            res.AppendFormat("acctno : {0}\r\n", String.IsNullOrEmpty(this.acctno) ? "" : this.acctno);

            return res.ToString();
        }

        /// <summary>
        /// 将交易实体字符串形式。
        /// </summary>
        /// <returns>报文str</returns>
        public String ToMsgString()
        {
            var res = new StringBuilder();
            // The XML is assembled as text, with the child elements in a fixed order: subdate,
            // outid, corpno, acctno.
            res.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            res.Append("<AcctbalQuery xmlns=\"mellerel.tws.info.acctbalquery\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Null or empty fields are left out entirely rather than written as empty elements.
            // SecurityElement.Escape replaces <, >, &, quote and apostrophe with entities, so a
            // value A&B is written as A&amp;B.
            if (!String.IsNullOrEmpty(subdate))
                res.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
            if (!String.IsNullOrEmpty(outid))
                res.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));
            if (!String.IsNullOrEmpty(corpno))
                res.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno));
            if (!String.IsNullOrEmpty(acctno))
                res.AppendFormat("<acctno>{0}</acctno>\r\n", SecurityElement.Escape(this.acctno));
            res.Append("</AcctbalQuery>");
            return res.ToString();
        }

        /// <summary>
        /// 设置相应的值。
        /// </summary>
        /// <param name="msg">报文</param>
        public ITransEntity FromMsgString(String msg)
        {
            // validate is set on the instance this method is called on, while the parsed values go
            // into the new object that is returned.
            validate = true;
            var transEntity = new AcctBalQueryEntity();
            byte[] arr = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(arr))
            using (XmlTextReader xtr = new XmlTextReader(ms))
            {
                // DTDs are prohibited, so a message containing a DOCTYPE throws instead of being
                // processed.
                xtr.DtdProcessing = DtdProcessing.Prohibit;
                XmlUtil nodes = new XmlUtil(xtr);
                while (nodes.Read())
                {
                    // Depth 1 selects direct children of the root element. Unknown names are
                    // skipped, a repeated name overwrites the earlier value, and a missing one
                    // stays null.
                    if (xtr.NodeType == XmlNodeType.Element && xtr.Depth == 1)
                    {
                        if (xtr.Name == "subdate")
                        {
                            transEntity.subdate = xtr.ReadElementContentAsString();
                        }
                        else if (xtr.Name == "outid")
                        {
                            transEntity.outid = xtr.ReadElementContentAsString();
                        }
                        else if (xtr.Name == "corpno")
                        {
                            transEntity.corpno = xtr.ReadElementContentAsString();
                        }
                        else if (xtr.Name == "acctno")
                        {
                            transEntity.acctno = xtr.ReadElementContentAsString();
                        }
                    }
                }
            }
            // Because ToMsgString omits empty fields, a field that was empty when written comes
            // back as null here.
            return transEntity;
        }


    }
}
