/*
 * Holds the fields of a reverse-apply message and converts them in both directions. ToMsgString
 * writes a ReversApply XML document with one child element for each field that has a value.
 * FromMsgString reads the root's direct children back into a new entity by exact element name, so
 * element order does not matter and unknown names are ignored. Writing skips null or empty strings
 * and a zero amount, and reading leaves a missing element's field at null or 0, so those defaults
 * survive a round trip. ToString dumps every field, one per line.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Security;

namespace IxroTra.Entity
{
    ///<summary>
    ///费用返冲进账单查询实体类
    ///</summary>
    public class ReverseApplyEntity : ITransEntity
    {
        /// <summary>
        /// 报文提交日期 yyyyMMdd
        /// required
        /// max length:8
        /// </summary>
        public string subdate { get; set; }
        /// <summary>
        /// 原始报文类型
        /// required
        /// max length:25
        /// </summary>
        public string omsgtype { get; set; }
        /// <summary>
        /// 接口版本
        /// required
        /// </summary>
        public string oversion { get; set; }
        /// <summary>
        /// 原始报文发送节点
        /// required
        /// max length:15
        /// </summary>
        public string osubnode { get; set; }
        /// <summary>
        /// 原始报文发送日期 yyyyMMdd
        /// required
        /// max length:8
        /// </summary>
        public string osubdate { get; set; }
        /// <summary>
        /// 原始报文序号
        /// required
        /// max length:33
        /// </summary>
        public string outid { get; set; }
        /// <summary>
        /// 付款人银行号
        /// required
        /// max length:12
        /// </summary>
        public string opaybankno { get; set; }
        /// <summary>
        /// 收款人银行号
        /// required
        /// max length:12
        /// </summary>
        public string oacpbankno { get; set; }
        /// <summary>
        /// 币种
        /// required
        /// max length:3
        /// </summary>
        public string ocurrency { get; set; }
        /// <summary>
        /// 付款金额
        /// required
        /// max length:18,2
        /// </summary>
        public decimal opaymoney { get; set; }
        /// <summary>
        /// 摘要
        /// optional
        /// max length:64
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// Within this class only FromMsgString writes this flag, and it sets it on the instance
        /// the method is called on.
        /// </summary>
        public bool validate { get; set; }

        /// <summary>
        /// Lists every field, one per line with CRLF endings, including fields that ToMsgString
        /// would leave out; a null string prints as an empty value.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strbui = new StringBuilder();
            strbui.AppendFormat("ReversApplyEntity:\r\n");
            strbui.AppendFormat("subdate    : {0}\r\n", string.IsNullOrEmpty(subdate) ? "" : subdate);
            strbui.AppendFormat("omsgtype   : {0}\r\n", string.IsNullOrEmpty(omsgtype) ? "" : omsgtype);
            strbui.AppendFormat("oversion   : {0}\r\n", string.IsNullOrEmpty(oversion) ? "" : oversion);
            strbui.AppendFormat("osubnode   : {0}\r\n", string.IsNullOrEmpty(osubnode) ? "" : osubnode);
            strbui.AppendFormat("osubdate   : {0}\r\n", string.IsNullOrEmpty(osubdate) ? "" : osubdate);
            strbui.AppendFormat("outid      : {0}\r\n", string.IsNullOrEmpty(outid) ? "" : outid);
            strbui.AppendFormat("opaybankno : {0}\r\n", string.IsNullOrEmpty(opaybankno) ? "" : opaybankno);
            strbui.AppendFormat("oacpbankno : {0}\r\n", string.IsNullOrEmpty(oacpbankno) ? "" : oacpbankno);
            strbui.AppendFormat("ocurrency  : {0}\r\n", string.IsNullOrEmpty(ocurrency) ? "" : ocurrency);
            // F2 always shows two decimals and uses the current culture, so 1234.5 prints as
            // 1234.50 where the culture's separator is a dot. Unlike ToMsgString, this also prints
            // a zero amount, as 0.00.
            strbui.AppendFormat("opaymoney  : {0}\r\n", opaymoney.ToString("F2"));
            strbui.AppendFormat("memo       : {0}\r\n", string.IsNullOrEmpty(memo) ? "" : memo);

            return strbui.ToString();
        }


        /// <summary>
        /// 生成报文字符串
        /// </summary>
        /// <returns></returns>
        public string ToMsgString()
        {
            // The XML is built by plain string appends, so the element order is fixed by the order
            // of the appends below, and each line ends in CRLF.
            StringBuilder strbui = new StringBuilder();
            // The declaration names UTF-8, but this method only returns a string and does no byte
            // encoding itself.
            strbui.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // Child elements inherit this default namespace; FromMsgString compares only element
            // names, so it does not check the namespace.
            strbui.Append("<ReversApply xmlns=\"mellerel.tws.info.reverseapply\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Each string element is written only when its value is neither null nor empty.
            // SecurityElement.Escape turns <, >, &, " and ' into entity references, so A&B is
            // written as A&amp;B and cannot break the markup.
            if (!string.IsNullOrEmpty(subdate))
                strbui.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
            if (!string.IsNullOrEmpty(omsgtype))
                strbui.AppendFormat("<omsgtype>{0}</omsgtype>\r\n", SecurityElement.Escape(this.omsgtype));
            if (!string.IsNullOrEmpty(oversion))
                strbui.AppendFormat("<oversion>{0}</oversion>\r\n", SecurityElement.Escape(this.oversion));
            if (!string.IsNullOrEmpty(osubnode))
                strbui.AppendFormat("<osubnode>{0}</osubnode>\r\n", SecurityElement.Escape(this.osubnode));
            if (!string.IsNullOrEmpty(osubdate))
                strbui.AppendFormat("<osubdate>{0}</osubdate>\r\n", SecurityElement.Escape(this.osubdate));
            if (!string.IsNullOrEmpty(outid))
                strbui.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));
            if (!string.IsNullOrEmpty(opaybankno))
                strbui.AppendFormat("<opaybankno>{0}</opaybankno>\r\n", SecurityElement.Escape(this.opaybankno));
            if (!string.IsNullOrEmpty(oacpbankno))
                strbui.AppendFormat("<oacpbankno>{0}</oacpbankno>\r\n", SecurityElement.Escape(this.oacpbankno));
            if (!string.IsNullOrEmpty(ocurrency))
                strbui.AppendFormat("<ocurrency>{0}</ocurrency>\r\n", SecurityElement.Escape(this.ocurrency));
            // A zero amount counts as absent and is left out. The invariant culture keeps a dot as
            // the separator, and with no format string the decimal keeps its own scale: 12.5m
            // gives 12.5 and 12.50m gives 12.50.
            if (opaymoney != 0)
                strbui.AppendFormat("<opaymoney>{0}</opaymoney>\r\n", this.opaymoney.ToString(CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(memo))
                strbui.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(this.memo));
            // The closing tag gets no trailing line break.
            strbui.Append("</ReversApply>");
            return strbui.ToString();
        }

        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ITransEntity FromMsgString(string msg)
        {
            // The flag is set on the instance the method is called on. The parsed values go into
            // the separate new object created next.
            this.validate = true;
            // A fresh entity receives the parsed values, so parsing does not touch this instance's
            // fields.
            ReverseApplyEntity entity = new ReverseApplyEntity();
            // using基本等价于：Object obj=null;try{ }finally{ obj.Dispose(); }
            byte[] bytesMsg = StrUtil.StrToBytes(msg);
            // The stream and the reader are both disposed when the block ends, including when
            // parsing throws.
            using (MemoryStream mStream = new MemoryStream(bytesMsg))
            using (XmlTextReader xmlReader = new XmlTextReader(mStream))
            {
                // With no resolver and DTDs prohibited, a message that carries a DOCTYPE makes the
                // reader throw an XmlException rather than load external or entity definitions.
                xmlReader.XmlResolver = null;
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;

                // 读取第一层次的东西
                // 表示文字节点；
                // #text表示末端，XmlNodeType.Text
                // #whitespace间的空格，XmlNodeType.Whitespace 
                XmlUtil nodes = new XmlUtil(xmlReader);
                // The loop runs while nodes.Read() returns true. The checks inside look at
                // xmlReader's current node directly.
                while (nodes.Read())
                {
                    // The root element is at depth 0, so depth 1 picks out only its direct
                    // children; deeper elements, text and whitespace are passed over. If an
                    // element appears twice, the later value overwrites the earlier one, and an
                    // unmatched name is skipped.
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Depth == 1)
                    {
                        if (xmlReader.Name == "subdate")
                        {
                            // ReadElementContentAsString moves the reader past the end tag, so the
                            // loop goes on from the node after this element.
                            entity.subdate = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "omsgtype")
                        {
                            entity.omsgtype = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "oversion")
                        {
                            entity.oversion = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "osubnode")
                        {
                            entity.osubnode = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "osubdate")
                        {
                            entity.osubdate = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "outid")
                        {
                            entity.outid = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "opaybankno")
                        {
                            entity.opaybankno = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "oacpbankno")
                        {
                            entity.oacpbankno = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "ocurrency")
                        {
                            entity.ocurrency = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "opaymoney")
                        {
                            // ReadElementContentAsDecimal parses by XML schema rules, independent
                            // of culture, so 100.50 reads as 100.50m. Text such as 1,000.00
                            // throws, and since nothing here catches the exception, it leaves
                            // FromMsgString.
                            entity.opaymoney = xmlReader.ReadElementContentAsDecimal();
                        }
                        else if (xmlReader.Name == "memo")
                        {
                            entity.memo = xmlReader.ReadElementContentAsString();
                        }

                    }
                }

            }
            // Fields whose elements were absent stay null, and opaymoney stays 0, the same value
            // ToMsgString treats as absent.
            return entity;
        }
    }
}
