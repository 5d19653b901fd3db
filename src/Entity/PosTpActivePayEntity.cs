/*
 * Holds the fields of one offline POS card payment and turns them into three forms: a text dump
 * for logs with sensitive values masked, an XML request message, and back from an XML message into
 * a new instance. ToMsgString and FromMsgString are the two halves of the message form. The writer
 * emits one child element per set field under a single root element. The reader walks the children
 * of the root and assigns each element whose name it recognises to the matching property. Empty
 * strings and zero amounts are left out when writing, so they come back as null and 0. The two
 * conversions share nothing but the public properties.
 */
using System.Text;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;

namespace IxroTra.Entity
{
    /// <summary>
    /// 文化事业费线下POS刷卡缴款实体
    /// </summary>
    public class PosTpActivePayEntity : ITransEntity
    {
        /// <summary>
        /// 交费日期
        /// </summary>
        public string subdate { get; set; }
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string outid { get; set; }
        /// <summary>
        /// 采集单位编码
        /// </summary>
        public string corpno { get; set; }
        /// <summary>
        /// 交易代码
        /// </summary>
        public string transcode { get; set; }
        /// <summary>
        /// 交易商品编码
        /// </summary>
        public string productcode { get; set; }
        /// <summary>
        /// 票据采集单位编码
        /// </summary>
        public string billcorpno { get; set; }
        /// <summary>
        /// 票据种类
        /// </summary>
        public string billtype { get; set; }
        /// <summary>
        /// 项目标记
        /// </summary>
        public string feeitem { get; set; }
        /// <summary>
        /// 票据号码
        /// </summary>
        public string billno { get; set; }
        /// <summary>
        /// 票据所属期
        /// </summary>
        public string billperiod { get; set; }
        /// <summary>
        /// 交款人开户行行号
        /// </summary>
        public string paybankno { get; set; }
        /// <summary>
        /// 交款人账户开户行行号
        /// </summary>
        public string payaccbankno { get; set; }
        /// <summary>
        /// 交款人账户帐号
        /// </summary>
        public string payaccno { get; set; }
        /// <summary>
        /// 交款人账户户名
        /// </summary>
        public string payaccname { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        public string currency { get; set; }
        /// <summary>
        /// 票面金额
        /// </summary>
        public decimal billmoney { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal feemoney { get; set; }
        /// <summary>
        /// 交款人金额
        /// </summary>
        public decimal paymoney { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 账户类型
        /// </summary>
        public string accttype { get; set; }
        /// <summary>
        /// 密码类型
        /// </summary>
        public string pwdtype { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string pwd { get; set; }
        /// <summary>
        /// 卡类型
        /// </summary>
        public string cardtype { get; set; }
        /// <summary>
        /// 二磁道信息
        /// </summary>
        public string track2 { get; set; }
        /// <summary>
        /// 三磁道信息
        /// </summary>
        public string track3 { get; set; }
        /// <summary>
        /// IC卡信息
        /// </summary>
        public string icinfo { get; set; }
        /// <summary>
        /// IC卡22域值
        /// </summary>
        public string ic22 { get; set; }
        /// <summary>
        /// IC卡23域值
        /// </summary>
        public string ic23 { get; set; }
        /// <summary>
        /// IC卡中55域6022标签
        /// </summary>
        public string ic6022 { get; set; }
        /// <summary>
        /// IC卡中55域6023标签
        /// </summary>
        public string ic6023 { get; set; }
        /// <summary>
        /// IC卡中55域6027标签
        /// </summary>
        public string ic6027 { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public string idtype { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string idnum { get; set; }
        /// <summary>
        /// 交费时间
        /// </summary>
        public string wrkdate { get; set; }
        /// <summary>
        /// 银联商户号
        /// </summary>
        public string merchantid { get; set; }
        /// <summary>
        /// 银联商户名称
        /// </summary>
        public string merchantname { get; set; }
        /// <summary>
        /// 行业编码
        /// </summary>
        public string industrycode { get; set; }
        /// <summary>
        /// 是否需要冲正
        /// </summary>
        public bool validate { get; set; }



        #region 实体转换
        /// <summary>
        /// 实体对象转换为字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds a multi-line dump with one "name :value" line per field, each ending in CRLF,
            // and a header line naming the type. Null and empty strings both print as nothing
            // after the colon, so the two cannot be told apart here. The dump does not include
            // merchantid, merchantname, industrycode or validate, so a log of this text will not
            // show them even when they are set.
            StringBuilder strb = new StringBuilder();
            strb.AppendFormat("PosTpActivePayEntity:\r\n");
            strb.AppendFormat("subdate      :{0}\r\n", string.IsNullOrEmpty(this.subdate) ? "" : subdate);
            strb.AppendFormat("outid      :{0}\r\n", string.IsNullOrEmpty(this.outid) ? "" : outid);
            strb.AppendFormat("corpno       :{0}\r\n", string.IsNullOrEmpty(this.corpno) ? "" : corpno);
            strb.AppendFormat("transcode    :{0}\r\n", string.IsNullOrEmpty(this.transcode) ? "" : transcode);
            strb.AppendFormat("productcode  :{0}\r\n", string.IsNullOrEmpty(this.productcode) ? "" : productcode);
            strb.AppendFormat("billcorpno   :{0}\r\n", string.IsNullOrEmpty(this.billcorpno) ? "" : billcorpno);
            strb.AppendFormat("billtype     :{0}\r\n", string.IsNullOrEmpty(this.billtype) ? "" : billtype);
            strb.AppendFormat("feeitem      :{0}\r\n", string.IsNullOrEmpty(this.feeitem) ? "" : feeitem);
            strb.AppendFormat("billno       :{0}\r\n", string.IsNullOrEmpty(this.billno) ? "" : billno);
            strb.AppendFormat("billperiod   :{0}\r\n", string.IsNullOrEmpty(this.billperiod) ? "" : billperiod);
            strb.AppendFormat("paybankno    :{0}\r\n", string.IsNullOrEmpty(this.paybankno) ? "" : paybankno);
            strb.AppendFormat("payaccbankno :{0}\r\n", string.IsNullOrEmpty(this.payaccbankno) ? "" : payaccbankno);
            strb.AppendFormat("payaccno     :{0}\r\n", string.IsNullOrEmpty(this.payaccno) ? "" : payaccno);
            strb.AppendFormat("payaccname   :{0}\r\n", string.IsNullOrEmpty(this.payaccname) ? "" : payaccname);
            strb.AppendFormat("currency     :{0}\r\n", string.IsNullOrEmpty(this.currency) ? "" : currency);
            // Amounts use the default decimal formatting of the current culture, not the fixed F2
            // form the message uses. For example, 12.5m prints "12.5", while 12.50m prints
            // "12.50". A culture with a comma decimal separator prints "12,5". Zero prints "0" and
            // is never skipped, unlike in ToMsgString.
            strb.AppendFormat("billmoney    :{0}\r\n", billmoney);
            strb.AppendFormat("feemoney     :{0}\r\n", feemoney);
            strb.AppendFormat("paymoney     :{0}\r\n", paymoney);
            strb.AppendFormat("memo         :{0}\r\n", string.IsNullOrEmpty(this.memo) ? "" : memo);
            strb.AppendFormat("accttype     :{0}\r\n", string.IsNullOrEmpty(this.accttype) ? "" : accttype);
            strb.AppendFormat("pwdtype      :{0}\r\n", string.IsNullOrEmpty(this.pwdtype) ? "" : pwdtype);
            // The password, card tracks and ID number print as ****** when set.
            strb.AppendFormat("pwd          :{0}\r\n", string.IsNullOrEmpty(this.pwd) ? "" : "******");
            strb.AppendFormat("cardtype     :{0}\r\n", string.IsNullOrEmpty(this.cardtype) ? "" : cardtype);
            strb.AppendFormat("track2       :{0}\r\n", string.IsNullOrEmpty(this.track2) ? "" : "******");
            strb.AppendFormat("track3       :{0}\r\n", string.IsNullOrEmpty(this.track3) ? "" : "******");
            // From here on, only idnum is masked. icinfo, ic22, ic23 and the three IC tag fields
            // print their full values.
            strb.AppendFormat("icinfo       :{0}\r\n", string.IsNullOrEmpty(this.icinfo) ? "" : icinfo);
            strb.AppendFormat("ic22         :{0}\r\n", string.IsNullOrEmpty(this.ic22) ? "" : ic22);
            strb.AppendFormat("ic23         :{0}\r\n", string.IsNullOrEmpty(this.ic23) ? "" : ic23);
            strb.AppendFormat("ic6022       :{0}\r\n", string.IsNullOrEmpty(this.ic6022) ? "" : ic6022);
            strb.AppendFormat("ic6023       :{0}\r\n", string.IsNullOrEmpty(this.ic6023) ? "" : ic6023);
            strb.AppendFormat("ic6027       :{0}\r\n", string.IsNullOrEmpty(this.ic6027) ? "" : ic6027);
            strb.AppendFormat("idtype       :{0}\r\n", string.IsNullOrEmpty(this.idtype) ? "" : idtype);
            strb.AppendFormat("idnum        :{0}\r\n", string.IsNullOrEmpty(this.idnum) ? "" : "******");
            strb.AppendFormat("wrkdate      :{0}\r\n", string.IsNullOrEmpty(this.wrkdate) ? "" : wrkdate);
            // The result always ends with a CRLF after the wrkdate line.
            return strb.ToString();
        }

        /// <summary>
        /// 将实体类对象转换为xml字符串
        /// </summary>
        /// <returns></returns>
        public string ToMsgString()
        {
            // Elements are written in this fixed order, one per line, and the order of the appends
            // decides their order in the message. validate is never written, so setting it has no
            // effect on the message.
            StringBuilder strb = new StringBuilder();
            // The declaration names UTF-8, but this method returns a .NET string. The bytes are
            // only decided by whatever encoding the caller uses when it sends the string, and that
            // encoding has to agree with this declaration for a reader that trusts it.
            strb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // FromMsgString does not check this root name or its namespace. It only matches child
            // elements by name at depth 1, so a message with a different root is still read.
            strb.Append("<PosTpactivePay xmlns=\"mellerel.tws.pay.postpactivepay\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Each string element is written only when its value is neither null nor empty. Both
            // cases omit the element, so a round trip through FromMsgString turns "" into null.
            if (!string.IsNullOrEmpty(this.subdate))
                strb.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
            if (!string.IsNullOrEmpty(this.outid))
                strb.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));
            if (!string.IsNullOrEmpty(this.corpno))
                strb.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno));
            if (!string.IsNullOrEmpty(this.transcode))
                strb.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(this.transcode));
            if (!string.IsNullOrEmpty(this.productcode))
                strb.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(this.productcode));
            if (!string.IsNullOrEmpty(this.billcorpno))
                strb.AppendFormat("<billcorpno>{0}</billcorpno>\r\n", SecurityElement.Escape(this.billcorpno));
            if (!string.IsNullOrEmpty(this.billtype))
                strb.AppendFormat("<billtype>{0}</billtype>\r\n", SecurityElement.Escape(this.billtype));
            if (!string.IsNullOrEmpty(this.feeitem))
                strb.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(this.feeitem));
            if (!string.IsNullOrEmpty(this.billno))
                strb.AppendFormat("<billno>{0}</billno>\r\n", SecurityElement.Escape(this.billno));
            if (!string.IsNullOrEmpty(this.billperiod))
                strb.AppendFormat("<billperiod>{0}</billperiod>\r\n", SecurityElement.Escape(this.billperiod));
            if (!string.IsNullOrEmpty(this.paybankno))
                strb.AppendFormat("<paybankno>{0}</paybankno>\r\n", SecurityElement.Escape(this.paybankno));
            if (!string.IsNullOrEmpty(this.payaccbankno))
                strb.AppendFormat("<payaccbankno>{0}</payaccbankno>\r\n", SecurityElement.Escape(this.payaccbankno));
            if (!string.IsNullOrEmpty(this.payaccno))
                strb.AppendFormat("<payaccno>{0}</payaccno>\r\n", SecurityElement.Escape(this.payaccno));
            if (!string.IsNullOrEmpty(this.payaccname))
                strb.AppendFormat("<payaccname>{0}</payaccname>\r\n", SecurityElement.Escape(this.payaccname));
            if (!string.IsNullOrEmpty(this.currency))
                strb.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(this.currency));
            // A zero amount is left out rather than written as 0.00. Reading back leaves the
            // property at its default of 0, so the value survives a round trip. However, the
            // receiver cannot tell an explicit zero from a missing amount.
            if (this.billmoney != 0M)
                strb.AppendFormat("<billmoney>{0}</billmoney>\r\n", this.billmoney.ToString("F2", CultureInfo.InvariantCulture));
            if (this.feemoney != 0M)
                strb.AppendFormat("<feemoney>{0}</feemoney>\r\n", this.feemoney.ToString("F2", CultureInfo.InvariantCulture));
            if (this.paymoney != 0M)
                strb.AppendFormat("<paymoney>{0}</paymoney>\r\n", this.paymoney.ToString("F2", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(this.memo))
                strb.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(this.memo));
            if (!string.IsNullOrEmpty(this.accttype))
                strb.AppendFormat("<accttype>{0}</accttype>\r\n", SecurityElement.Escape(this.accttype));
            if (!string.IsNullOrEmpty(this.pwdtype))
                strb.AppendFormat("<pwdtype>{0}</pwdtype>\r\n", SecurityElement.Escape(this.pwdtype));
            // Unlike ToString, the message carries pwd, track2, track3 and idnum as they are. Any
            // log of ToMsgString output therefore exposes them.
            if (!string.IsNullOrEmpty(this.pwd))
                strb.AppendFormat("<pwd>{0}</pwd>\r\n", SecurityElement.Escape(this.pwd));
            if (!string.IsNullOrEmpty(this.cardtype))
                strb.AppendFormat("<cardtype>{0}</cardtype>\r\n", SecurityElement.Escape(this.cardtype));
            if (!string.IsNullOrEmpty(this.track2))
                strb.AppendFormat("<track2>{0}</track2>\r\n", SecurityElement.Escape(this.track2));
            if (!string.IsNullOrEmpty(this.track3))
                strb.AppendFormat("<track3>{0}</track3>\r\n", SecurityElement.Escape(this.track3));
            if (!string.IsNullOrEmpty(this.icinfo))
                strb.AppendFormat("<icinfo>{0}</icinfo>\r\n", SecurityElement.Escape(this.icinfo));
            if (!string.IsNullOrEmpty(this.ic22))
                strb.AppendFormat("<ic22>{0}</ic22>\r\n", SecurityElement.Escape(this.ic22));
            if (!string.IsNullOrEmpty(this.ic23))
                strb.AppendFormat("<ic23>{0}</ic23>\r\n", SecurityElement.Escape(this.ic23));
            if (!string.IsNullOrEmpty(this.ic6022))
                strb.AppendFormat("<ic6022>{0}</ic6022>\r\n", SecurityElement.Escape(this.ic6022));
            if (!string.IsNullOrEmpty(this.ic6023))
                strb.AppendFormat("<ic6023>{0}</ic6023>\r\n", SecurityElement.Escape(this.ic6023));
            if (!string.IsNullOrEmpty(this.ic6027))
                strb.AppendFormat("<ic6027>{0}</ic6027>\r\n", SecurityElement.Escape(this.ic6027));
            if (!string.IsNullOrEmpty(this.idtype))
                strb.AppendFormat("<idtype>{0}</idtype>\r\n", SecurityElement.Escape(this.idtype));
            if (!string.IsNullOrEmpty(this.idnum))
                strb.AppendFormat("<idnum>{0}</idnum>\r\n", SecurityElement.Escape(this.idnum));
            if (!string.IsNullOrEmpty(this.wrkdate))
                strb.AppendFormat("<wrkdate>{0}</wrkdate>\r\n", SecurityElement.Escape(this.wrkdate));
            // The three merchant and industry fields are part of the message even though ToString
            // leaves them out.
            if (!string.IsNullOrEmpty(this.merchantid))
                strb.AppendFormat("<merchantid>{0}</merchantid>\r\n", SecurityElement.Escape(this.merchantid));
            if (!string.IsNullOrEmpty(this.merchantname))
                strb.AppendFormat("<merchantname>{0}</merchantname>\r\n", SecurityElement.Escape(this.merchantname));
            if (!string.IsNullOrEmpty(this.industrycode))
                strb.AppendFormat("<industrycode>{0}</industrycode>\r\n", SecurityElement.Escape(this.industrycode));
            // The closing tag has no trailing CRLF, unlike every element line before it.
            strb.Append("</PosTpactivePay>");
            return strb.ToString();
        }

        /// <summary>
        /// 将xml字符串转换为实体类对象
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ITransEntity FromMsgString(string msg)
        {
            this.validate = true;

            // Parsed values go into this fresh object, not into the instance the method is called
            // on. Any field whose element is absent from the message keeps its default: null for
            // strings, 0 for amounts and false for validate.
            PosTpActivePayEntity entity = new PosTpActivePayEntity();
            // XmlTextReader works out the text encoding from a byte order mark or the XML
            // declaration in these bytes. The bytes StrToBytes produces must therefore match the
            // encoding the declaration names, or non-ASCII text such as payaccname or merchantname
            // may be decoded wrongly.
            byte[] msgData = StrUtil.StrToBytes(msg);
            using (System.IO.MemoryStream ms = new MemoryStream(msgData))
            {
                using (XmlTextReader xml = new XmlTextReader(ms))
                {
                    // With DTDs prohibited, a message containing a DOCTYPE makes the reader throw
                    // an XmlException. That exception leaves both usings and reaches the caller,
                    // so no entity is returned.
                    xml.DtdProcessing = DtdProcessing.Prohibit;
                    // The loop advances through nodes.Read(), while every test below reads the
                    // current node from the xml reader itself.
                    XmlUtil nodes = new XmlUtil(xml);
                    while (nodes.Read())
                    {
                        // Depth 1 means direct children of the root. The root sits at depth 0, and
                        // anything nested deeper is ignored. xml.Name includes any prefix, so an
                        // element written as "p:subdate" matches none of the names below. Elements
                        // with unknown names fall through and change nothing.
                        if (xml.NodeType == XmlNodeType.Element && xml.Depth == 1)
                        {
                            if (xml.Name == "subdate")
                            {
                                // ReadElementContentAsString returns the element's text with
                                // entities decoded and leaves the reader on the node after the end
                                // tag. An empty element such as <subdate/> gives "", not null. An
                                // element that holds child elements throws instead.
                                entity.subdate = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "outid")
                            {
                                entity.outid = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "corpno")
                            {
                                entity.corpno = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "transcode")
                            {
                                entity.transcode = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "productcode")
                            {
                                entity.productcode = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "billcorpno")
                            {
                                entity.billcorpno = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "billtype")
                            {
                                entity.billtype = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "feeitem")
                            {
                                entity.feeitem = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "billno")
                            {
                                entity.billno = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "billperiod")
                            {
                                entity.billperiod = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "paybankno")
                            {
                                entity.paybankno = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "payaccbankno")
                            {
                                entity.payaccbankno = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "payaccno")
                            {
                                entity.payaccno = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "payaccname")
                            {
                                entity.payaccname = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "currency")
                            {
                                entity.currency = xml.ReadElementContentAsString();
                            }
                            else if (xml.Name == "billmoney")
                            {
                                // The amount must be in xs:decimal form, so "12.50" becomes
                                // 12.50m. Content such as "1,000.00" or an empty element throws,
                                // and that aborts the whole parse rather than only this field.
                                entity.billmoney = xml.ReadElementContentAsDecimal();
                            }
                            else if (xml.Name == "feemoney")
                            {
                                entity.feemoney = xml.ReadElementContentAsDecimal();
                            }
                            else if (xml.Name == "paymoney")
                            {
                                entity.paymoney = xml.ReadElementContentAsDecimal();
                            }
                            else if (xml.Name == "memo")
                            {
                                entity.memo = xml.ReadElementContentAsString();
                            }
                            else
                            {
                                // Unlike the else-if chain above, these are separate ifs. After a
                                // read moves the reader on, each later test looks at whatever node
                                // the reader now sits on. Between the lines that ToMsgString
                                // writes, that node is the CRLF whitespace, whose empty name
                                // matches no test, so only one element is read per pass.
                                if (xml.Name == "accttype")
                                {
                                    entity.accttype = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "pwdtype")
                                {
                                    entity.pwdtype = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "pwd")
                                {
                                    entity.pwd = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "cardtype")
                                {
                                    entity.cardtype = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "track2")
                                {
                                    entity.track2 = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "track3")
                                {
                                    entity.track3 = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "icinfo")
                                {
                                    entity.icinfo = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "ic22")
                                {
                                    entity.ic22 = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "ic23")
                                {
                                    entity.ic23 = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "ic6022")
                                {
                                    entity.ic6022 = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "ic6023")
                                {
                                    entity.ic6023 = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "ic6027")
                                {
                                    entity.ic6027 = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "idtype")
                                {
                                    entity.idtype = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "idnum")
                                {
                                    entity.idnum = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "wrkdate")
                                {
                                    // A reply with duplicate elements keeps the value of the last
                                    // one, because each match overwrites the field.
                                    entity.wrkdate = xml.ReadElementContentAsString();
                                }
                                // The merchant and industry values are read back as well, even
                                // though ToString will not show them when the entity is logged.
                                if (xml.Name == "merchantid")
                                {
                                    entity.merchantid = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "merchantname")
                                {
                                    entity.merchantname = xml.ReadElementContentAsString();
                                }
                                if (xml.Name == "industrycode")
                                {
                                    entity.industrycode = xml.ReadElementContentAsString();
                                }
                            }
                        }
                    }
                    // Returning from inside both usings disposes the reader and the stream before
                    // the caller gets the entity. The result is typed as ITransEntity, so callers
                    // cast it to reach these properties.
                    return entity;
                }
            }
        }
        #endregion
    }
}
