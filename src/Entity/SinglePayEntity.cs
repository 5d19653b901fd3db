/*
 * Holds the fields of a single-payment message and converts them in both directions. ToMsgString
 * writes a SinglePay XML document with one child element for each field that has a value.
 * FromMsgString reads the root's direct children back into a new entity by exact element name.
 * Writing leaves out null or empty strings and a zero amount, and reading leaves a missing
 * element's field at null or 0, so those defaults round-trip. The amount is written with two fixed
 * decimals in the invariant culture, while ToString dumps every field one per line.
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
    /// <summary>
    /// Each string property maps to an XML element of the same name, and paymoney is the only
    /// numeric field.
    /// </summary>
    public class SinglePayEntity : ITransEntity
    {
        /// <summary>
        /// 报文提交日期
        /// required
        /// max length:8
        /// </summary>
        public string subdate { set; get; }
        /// <summary>
        /// 报文流水号
        /// required
        /// max length:33
        /// </summary>
        public string outid { set; get; }
        /// <summary>
        /// 企业编号
        /// optional
        /// max length:16
        /// </summary>
        public string corpno { set; get; }
        /// <summary>
        /// 交易编码
        /// required
        /// max length:20
        /// </summary>
        public string transcode { set; get; }
        /// <summary>
        /// 产品代码
        /// required
        /// max length:12
        /// </summary>
        public string productcode { set; get; }
        /// <summary>
        /// 费用项目
        /// optional
        /// max length:20
        /// </summary>
        public string feeitem { set; get; }
        /// <summary>
        /// 付款人银行号
        /// required
        /// max length:12
        /// </summary>
        public string paybankno { set; get; }
        /// <summary>
        /// 付款人开户行行号
        /// required
        /// max length:12
        /// </summary>
        public string payaccbankno { set; get; }
        /// <summary>
        /// 付款人账号
        /// required
        /// max length:32
        /// </summary>
        public string payaccno { set; get; }
        /// <summary>
        /// 付款人名称
        /// required
        /// max length:60
        /// </summary>
        public string payaccname { set; get; }
        /// <summary>
        /// 收款人银行号
        /// required
        /// max length:12
        /// </summary>
        public string acpbankno { set; get; }
        /// <summary>
        /// 收款人开户行行号
        /// required
        /// max length:12
        /// </summary>
        public string acpaccbankno { set; get; }
        /// <summary>
        /// 收款人账号
        /// required
        /// max length:32
        /// </summary>
        public string acpaccno { set; get; }
        /// <summary>
        /// 收款人名称
        /// required
        /// max length:60
        /// </summary>
        public string acpaccname { set; get; }
        /// <summary>
        /// 币种
        /// required
        /// max length:3
        /// </summary>
        public string currency { set; get; }
        /// <summary>
        /// 金额
        /// required
        /// max length:18,2
        /// </summary>
        public decimal paymoney { set; get; }
        /// <summary>
        /// 摘要
        /// optinal
        /// max length:64
        /// </summary>
        public string memo { set; get; }
        /// <summary>
        /// 费用项目直接添加
        /// optinal
        /// max length:1
        /// </summary>
        public string alternameflag { set; get; }
        /// <summary>
        /// 返回的费用项目代码
        /// required
        /// max length:60
        /// </summary>
        public string alteredname { set; get; }

        /// <summary>
        /// Within this class only FromMsgString writes this flag, and it sets it on the instance it
        /// is called on rather than on the entity it returns.
        /// </summary>
        public bool validate { get; set; }

        /// <summary>
        /// Prints all nineteen fields, including empty ones that ToMsgString would skip; null
        /// strings show as empty values.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strbui = new StringBuilder();
            strbui.AppendFormat("SinglePayEntity:\r\n");
            strbui.AppendFormat("subdate      :{0}\r\n", string.IsNullOrEmpty(subdate) ? "" : subdate);
            strbui.AppendFormat("outid        :{0}\r\n", string.IsNullOrEmpty(outid) ? "" : outid);
            strbui.AppendFormat("corpno       :{0}\r\n", string.IsNullOrEmpty(corpno) ? "" : corpno);
            strbui.AppendFormat("transcode    :{0}\r\n", string.IsNullOrEmpty(transcode) ? "" : transcode);
            strbui.AppendFormat("productcode  :{0}\r\n", string.IsNullOrEmpty(productcode) ? "" : productcode);
            strbui.AppendFormat("feeitem      :{0}\r\n", string.IsNullOrEmpty(feeitem) ? "" : feeitem);
            strbui.AppendFormat("paybankno    :{0}\r\n", string.IsNullOrEmpty(paybankno) ? "" : paybankno);
            strbui.AppendFormat("payaccbankno :{0}\r\n", string.IsNullOrEmpty(payaccbankno) ? "" : payaccbankno);
            strbui.AppendFormat("payaccno     :{0}\r\n", string.IsNullOrEmpty(payaccno) ? "" : payaccno);
            strbui.AppendFormat("payaccname   :{0}\r\n", string.IsNullOrEmpty(payaccname) ? "" : payaccname);
            strbui.AppendFormat("acpbankno    :{0}\r\n", string.IsNullOrEmpty(acpbankno) ? "" : acpbankno);
            strbui.AppendFormat("acpaccbankno :{0}\r\n", string.IsNullOrEmpty(acpaccbankno) ? "" : acpaccbankno);
            strbui.AppendFormat("acpaccno     :{0}\r\n", string.IsNullOrEmpty(acpaccno) ? "" : acpaccno);
            strbui.AppendFormat("acpaccname   :{0}\r\n", string.IsNullOrEmpty(acpaccname) ? "" : acpaccname);
            strbui.AppendFormat("currency     :{0}\r\n", string.IsNullOrEmpty(currency) ? "" : currency);
            // The amount uses the decimal's default formatting under the current culture, with no
            // fixed decimals. So 12.5m prints as 12.5, unlike the two-decimal form that
            // ToMsgString sends.
            strbui.AppendFormat("paymoney     :{0}\r\n", paymoney);
            strbui.AppendFormat("memo         :{0}\r\n", string.IsNullOrEmpty(memo) ? "" : memo);
            strbui.AppendFormat("alternameflag:{0}\r\n", string.IsNullOrEmpty(alternameflag) ? "" : alternameflag);
            strbui.AppendFormat("alteredname  :{0}\r\n", string.IsNullOrEmpty(alteredname) ? "" : alteredname);

            return strbui.ToString();
        }

        /// <summary>
        /// 生成报文字符串
        /// </summary>
        /// <returns></returns>
        public string ToMsgString()
        {
            // The element order follows the order of the appends below, with CRLF after each line.
            // The method returns a string and encodes nothing, whatever encoding the declaration
            // names.
            StringBuilder strbui = new StringBuilder();
            strbui.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // Child elements inherit this default namespace, and FromMsgString matches only
            // element names, so it ignores the namespace.
            strbui.Append("<SinglePay xmlns=\"mellerel.tws.pay.singlepay\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Every string field follows the same rule: it is written only when not null or empty,
            // and SecurityElement.Escape replaces <, >, &, " and ' with entity references. A payer
            // name such as A&B therefore goes out as A&amp;B.
            if (!string.IsNullOrEmpty(subdate))
                strbui.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
            if (!string.IsNullOrEmpty(outid))
                strbui.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));
            // No field is checked here for presence or length. An empty field marked required is
            // simply left out of the message, the same as an optional one.
            if (!string.IsNullOrEmpty(corpno))
                strbui.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno));
            if (!string.IsNullOrEmpty(transcode))
                strbui.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(this.transcode));
            if (!string.IsNullOrEmpty(productcode))
                strbui.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(this.productcode));
            if (!string.IsNullOrEmpty(feeitem))
                strbui.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(this.feeitem));
            if (!string.IsNullOrEmpty(paybankno))
                strbui.AppendFormat("<paybankno>{0}</paybankno>\r\n", SecurityElement.Escape(this.paybankno));
            if (!string.IsNullOrEmpty(payaccbankno))
                strbui.AppendFormat("<payaccbankno>{0}</payaccbankno>\r\n", SecurityElement.Escape(this.payaccbankno));
            if (!string.IsNullOrEmpty(payaccno))
                strbui.AppendFormat("<payaccno>{0}</payaccno>\r\n", SecurityElement.Escape(this.payaccno));
            if (!string.IsNullOrEmpty(payaccname))
                strbui.AppendFormat("<payaccname>{0}</payaccname>\r\n", SecurityElement.Escape(this.payaccname));
            if (!string.IsNullOrEmpty(acpbankno))
                strbui.AppendFormat("<acpbankno>{0}</acpbankno>\r\n", SecurityElement.Escape(this.acpbankno));
            if (!string.IsNullOrEmpty(acpaccbankno))
                strbui.AppendFormat("<acpaccbankno>{0}</acpaccbankno>\r\n", SecurityElement.Escape(this.acpaccbankno));
            if (!string.IsNullOrEmpty(acpaccno))
                strbui.AppendFormat("<acpaccno>{0}</acpaccno>\r\n", SecurityElement.Escape(this.acpaccno));
            if (!string.IsNullOrEmpty(acpaccname))
                strbui.AppendFormat("<acpaccname>{0}</acpaccname>\r\n", SecurityElement.Escape(this.acpaccname));
            if (!string.IsNullOrEmpty(currency))
                strbui.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(this.currency));
            // A zero amount is left out. F2 with the invariant culture always gives two decimals
            // and a dot, so 1500m becomes 1500.00, and a value with more than two decimals is
            // rounded to two places.
            if (paymoney != 0)
                strbui.AppendFormat("<paymoney>{0}</paymoney>\r\n", this.paymoney.ToString("F2", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(memo))
                strbui.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(this.memo));
            if (!string.IsNullOrEmpty(alternameflag))
                strbui.AppendFormat("<alternameflag>{0}</alternameflag>\r\n", SecurityElement.Escape(this.alternameflag));
            if (!string.IsNullOrEmpty(alteredname))
                strbui.AppendFormat("<alteredname>{0}</alteredname>\r\n", SecurityElement.Escape(this.alteredname));
            // The closing tag gets no trailing line break.
            strbui.Append("</SinglePay>");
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
            // Parsed values go into this new object, so this instance's own fields stay as they
            // were.
            SinglePayEntity entity = new SinglePayEntity();
            // using基本等价于：Object obj=null;try{ }finally{ obj.Dispose(); }
            byte[] bytesMsg = StrUtil.StrToBytes(msg);
            // The stream and the reader are both disposed when the block ends, including when a
            // read throws partway through.
            using (MemoryStream mStream = new MemoryStream(bytesMsg))
            using (XmlTextReader xmlReader = new XmlTextReader(mStream))
            {
                // With no resolver and DTDs prohibited, a message that contains a DOCTYPE makes
                // the reader throw an XmlException instead of processing entity definitions.
                xmlReader.XmlResolver = null;
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                
                // 读取第一层次的东西
                // 表示文字节点；
                // #text表示末端，XmlNodeType.Text
                // #whitespace间的空格，XmlNodeType.Whitespace 
                XmlUtil nodes = new XmlUtil(xmlReader);
                // The loop runs while nodes.Read() returns true. XmlUtil is built over the same
                // xmlReader, whose current node the checks below inspect.
                while (nodes.Read()) 
                {
                    // The root element sits at depth 0, so depth 1 selects only its direct
                    // children. Nested elements, text and whitespace fall through untouched, and
                    // names not listed below are skipped.
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Depth == 1)
                    {
                        if (xmlReader.Name == "subdate")
                        {
                            // Names compare exactly and case-sensitively, so an element written as
                            // SubDate would not be matched.
                            entity.subdate = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "outid")
                        {
                            // Only subdate and outid use the else-if form. Once either of them
                            // matches, none of the checks in the else block runs in that pass.
                            entity.outid = xmlReader.ReadElementContentAsString();
                        }
                        else
                        {
                            // These checks are separate ifs instead of else-ifs. After one read
                            // moves the reader onto a following sibling element, a check further
                            // down this chain can match that sibling in the same pass, and a check
                            // earlier in the chain matches it in the next pass.
                            if (xmlReader.Name == "corpno")
                            {
                                entity.corpno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "transcode")
                            {
                                entity.transcode = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "productcode")
                            {
                                entity.productcode = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "feeitem")
                            {
                                entity.feeitem = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "paybankno")
                            {
                                // Each check compares the whole name, so paybankno and
                                // payaccbankno never match each other despite their shared
                                // letters.
                                entity.paybankno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "payaccbankno")
                            {
                                entity.payaccbankno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "payaccno")
                            {
                                // Account numbers are kept as strings, so leading zeros and long
                                // digit runs pass through unchanged.
                                entity.payaccno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "payaccname")
                            {
                                entity.payaccname = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "acpbankno")
                            {
                                entity.acpbankno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "acpaccbankno")
                            {
                                entity.acpaccbankno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "acpaccno")
                            {
                                entity.acpaccno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "acpaccname")
                            {
                                entity.acpaccname = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "currency")
                            {
                                // The currency code is read as plain text; nothing checks it
                                // against the listed three-character length.
                                entity.currency = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "paymoney")
                            {
                                // ReadElementContentAsDecimal parses by XML schema rules,
                                // independent of culture, so 1500.00 reads as 1500.00m. Text with
                                // a thousands separator, such as 1,500.00, throws, and nothing
                                // here catches it.
                                entity.paymoney = xmlReader.ReadElementContentAsDecimal();
                            }
                            if (xmlReader.Name == "memo")
                            {
                                entity.memo = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "alternameflag")
                            {
                                // An element that appears twice overwrites the earlier value, so
                                // the last alternameflag in the message is the one kept.
                                entity.alternameflag = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "alteredname")
                            {
                                // alteredname is the last check in the chain, so a sibling the
                                // reader lands on after this read is matched in a later pass.
                                entity.alteredname = xmlReader.ReadElementContentAsString();
                            }
                        }

                    }
                }

            }
            // Fields whose elements were absent stay null, and paymoney stays 0, which ToMsgString
            // treats as no amount and leaves out when writing again.
            return entity;
        }      
    }
}
