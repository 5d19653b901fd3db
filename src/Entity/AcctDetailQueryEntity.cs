/*
 * Holds an account detail query, which has the balance query's fields plus a change date and start
 * and end values, and converts it to and from XML. ToMsgString emits the root element with one
 * child per non-empty field in a fixed order. FromMsgString walks the root's direct children to
 * fill a fresh instance. ToString renders padded labels for reading.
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
    /// 账户明细查询请求实体。
    /// </summary>
    public class AcctDetailQueryEntity : ITransEntity
    {
        /// <summary>
        /// 交易发送日期，格式：YYYYMMDD。
        /// </summary>
        public string subdate { get; set; }

        /// <summary>
        /// 商户自定义报文流水号。
        /// </summary>
        public string outid { get; set; }

        /// <summary>
        /// 企业代码。
        /// </summary>
        public string corpno { get; set; }

        /// <summary>
        /// 账户账号
        /// </summary>
        public string acctno
        { get; set; }

        /// <summary>
        /// 交易流水起始日期】商户如果需要九天前查询交易信息，必须指定此交易日期进行查询。格式：YYYYMMDD。
        /// </summary>
        public string chgdate
        { get; set; }

        /// <summary>
        /// 起始交易流水号】商户如果需要九天前查询交易信息，必须指定此交易流水起始日期与起始时间进行查询。
        /// </summary>
        public string starttime
        { get; set; }

        /// <summary>
        /// 结束交易流水号】
        /// </summary>
        public string endtime
        { get; set; }

        /// <summary>
        /// 是否存在验证位。
        /// </summary>
        public bool validate
        { get; set; }


        /// <summary>
        /// 返回交易实体字符串。
        /// </summary>
        /// <returns>交易实体字符串。</returns>
        public override string ToString()
        {
            var res = new StringBuilder();
            res.AppendFormat("AcctDetailQueryEntity:\r\n");
            // The labels are padded to one width so that the values line up in a column.
            res.AppendFormat("subdate  : {0}\r\n", String.IsNullOrEmpty(this.subdate) ? "" : this.subdate);
            res.AppendFormat("outid    : {0}\r\n", String.IsNullOrEmpty(this.outid) ? "" : this.outid);
            res.AppendFormat("corpno   : {0}\r\n", String.IsNullOrEmpty(this.corpno) ? "" : this.corpno);
            res.AppendFormat("acctno   : {0}\r\n", String.IsNullOrEmpty(this.acctno) ? "" : this.acctno);
            res.AppendFormat("chgdate  : {0}\r\n", String.IsNullOrEmpty(this.chgdate) ? "" : this.chgdate);
            res.AppendFormat("starttime: {0}\r\n", String.IsNullOrEmpty(this.starttime) ? "" : this.starttime);
            res.AppendFormat("endtime  : {0}\r\n", String.IsNullOrEmpty(this.endtime) ? "" : this.endtime);

            return res.ToString();
        }

        /// <summary>
        /// 将交易实体字符串形式。
        /// </summary>
        /// <returns>报文str</returns>
        public String ToMsgString()
        {
            var res = new StringBuilder();
            res.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // The root element and namespace differ from the balance query. Child order is
            // subdate, outid, corpno, acctno, chgdate, starttime, endtime.
            res.Append("<AcctdetailQuery xmlns=\"mellerel.tws.info.acctdetailquery\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Each field is written only when it has text, and values are escaped, so an outid of
            // a<b becomes a&lt;b.
            if (!String.IsNullOrEmpty(subdate))
                res.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
            if (!String.IsNullOrEmpty(outid))
                res.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));
            if (!String.IsNullOrEmpty(corpno))
                res.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno));
            if (!String.IsNullOrEmpty(acctno))
                res.AppendFormat("<acctno>{0}</acctno>\r\n", SecurityElement.Escape(this.acctno));
            if (!String.IsNullOrEmpty(chgdate))
                res.AppendFormat("<chgdate>{0}</chgdate>\r\n", SecurityElement.Escape(this.chgdate));
            if (!String.IsNullOrEmpty(starttime))
                res.AppendFormat("<starttime>{0}</starttime>\r\n", SecurityElement.Escape(this.starttime));
            if (!String.IsNullOrEmpty(endtime))
                res.AppendFormat("<endtime>{0}</endtime>\r\n", SecurityElement.Escape(this.endtime));
            res.Append("</AcctdetailQuery>");
            return res.ToString();
        }

        /// <summary>
        /// 设置相应的值。
        /// </summary>
        /// <param name="msg">报文</param>
        public ITransEntity FromMsgString(String msg)
        {
            // Only this instance's validate flag is set; the returned object is a new one whose
            // validate keeps its default of false.
            validate = true;
            var transEntity = new AcctDetailQueryEntity();
            byte[] arr = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(arr))
            using (XmlTextReader xtr = new XmlTextReader(ms))
            {
                // Prohibiting DTDs makes a message with a DOCTYPE throw rather than be expanded.
                xtr.DtdProcessing = DtdProcessing.Prohibit;
                XmlUtil nodes = new XmlUtil(xtr);
                // The loop advances through nodes.Read() and then inspects the state of xtr, the
                // reader that nodes was built on.
                while (nodes.Read())
                {
                    // Only elements directly under the root are matched. Unrecognised names are
                    // ignored, a repeated element keeps its last value, and absent ones leave
                    // their property null.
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
                        else if (xtr.Name == "chgdate")
                        {
                            // chgdate, starttime and endtime are taken as plain strings with no
                            // format or range check, so any text is accepted.
                            transEntity.chgdate = xtr.ReadElementContentAsString();
                        }
                        else if (xtr.Name == "starttime")
                        {
                            transEntity.starttime = xtr.ReadElementContentAsString();
                        }
                        else if (xtr.Name == "endtime")
                        {
                            transEntity.endtime = xtr.ReadElementContentAsString();
                        }
                    }
                }
            }
            // Fields never seen in the message remain null on the returned entity, which matters
            // when it is written back out, since null fields are then omitted.
            return transEntity;
        }


    }
}
