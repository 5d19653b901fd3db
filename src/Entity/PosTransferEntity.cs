/*
 * Holds the fields of one POS transfer request and converts them to and from a flat XML message
 * whose root element carries a default namespace and whose fields are its direct child elements.
 * ToMsgString writes each non-empty string field, escaped, plus a non-zero amount with two
 * decimals, in a fixed order. FromMsgString reads such a message into a new instance and matches
 * child elements by name in any order. ToString gives a one-line-per-field text dump in which the
 * card and identity secrets are masked. Empty strings and a zero amount are never written, so
 * after a round trip an empty string comes back as null and a zero amount as 0.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
namespace IxroTra.Entity
{
    /// <summary>
	/// 自定义外转协议报文实体类
	/// </summary>
    public class PosTransferEntity : ITransEntity
    {
        /// <summary>
        /// subdate
        /// </summary>		
        private string _subdate;
        /// <summary>
        /// Like every other field, this is a bare property over a private field with no checks, so
        /// any text can be stored, including text with &amp; or &lt;. Escaping happens only when
        /// ToMsgString builds the message.
        /// </summary>
        public string subdate
        {
            get { return _subdate; }
            set { _subdate = value; }
        }
        /// <summary>
        /// outid
        /// </summary>		
        private string _outid;
        public string outid
        {
            get { return _outid; }
            set { _outid = value; }
        }
        /// <summary>
        /// corpno
        /// </summary>		
        private string _corpno;
        public string corpno
        {
            get { return _corpno; }
            set { _corpno = value; }
        }
        /// <summary>
        /// transcode
        /// </summary>		
        private string _transcode;
        public string transcode
        {
            get { return _transcode; }
            set { _transcode = value; }
        }
        /// <summary>
        /// productcode
        /// </summary>		
        private string _productcode;
        public string productcode
        {
            get { return _productcode; }
            set { _productcode = value; }
        }
        /// <summary>
        /// feeitem
        /// </summary>		
        private string _feeitem;
        public string feeitem
        {
            get { return _feeitem; }
            set { _feeitem = value; }
        }
        /// <summary>
        /// paybankno
        /// </summary>		
        private string _paybankno;
        public string paybankno
        {
            get { return _paybankno; }
            set { _paybankno = value; }
        }
        /// <summary>
        /// payaccbankno
        /// </summary>		
        private string _payaccbankno;
        public string payaccbankno
        {
            get { return _payaccbankno; }
            set { _payaccbankno = value; }
        }
        /// <summary>
        /// payaccno
        /// </summary>		
        private string _payaccno;
        public string payaccno
        {
            get { return _payaccno; }
            set { _payaccno = value; }
        }
        /// <summary>
        /// payaccname
        /// </summary>		
        private string _payaccname;
        public string payaccname
        {
            get { return _payaccname; }
            set { _payaccname = value; }
        }
        /// <summary>
        /// acpbankno
        /// </summary>		
        private string _acpbankno;
        public string acpbankno
        {
            get { return _acpbankno; }
            set { _acpbankno = value; }
        }
        /// <summary>
        /// acpaccbankno
        /// </summary>		
        private string _acpaccbankno;
        public string acpaccbankno
        {
            get { return _acpaccbankno; }
            set { _acpaccbankno = value; }
        }
        /// <summary>
        /// acpaccno
        /// </summary>		
        private string _acpaccno;
        public string acpaccno
        {
            get { return _acpaccno; }
            set { _acpaccno = value; }
        }
        /// <summary>
        /// acpaccname
        /// </summary>		
        private string _acpaccname;
        public string acpaccname
        {
            get { return _acpaccname; }
            set { _acpaccname = value; }
        }
        /// <summary>
        /// currency
        /// </summary>		
        private string _currency;
        public string currency
        {
            get { return _currency; }
            set { _currency = value; }
        }
        /// <summary>
        /// paymoney
        /// </summary>		
        private decimal _paymoney;
        /// <summary>
        /// Zero doubles as "no amount" in the message. ToMsgString leaves the element out when this
        /// is 0, and FromMsgString leaves it at 0 when the element is missing, so a zero amount and
        /// an absent one look the same after a round trip.
        /// </summary>
        public decimal paymoney
        {
            get { return _paymoney; }
            set { _paymoney = value; }
        }
        /// <summary>
        /// memo
        /// </summary>		
        private string _memo;
        public string memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
        /// <summary>
        /// alternameflag
        /// </summary>		
        private string _alternameflag;
        public string alternameflag
        {
            get { return _alternameflag; }
            set { _alternameflag = value; }
        }
        /// <summary>
        /// alteredname
        /// </summary>		
        private string _alteredname;
        public string alteredname
        {
            get { return _alteredname; }
            set { _alteredname = value; }
        }
        /// <summary>
        /// accttype
        /// </summary>		
        private string _accttype;
        public string accttype
        {
            get { return _accttype; }
            set { _accttype = value; }
        }
        /// <summary>
        /// pwdtype
        /// </summary>		
        private string _pwdtype;
        public string pwdtype
        {
            get { return _pwdtype; }
            set { _pwdtype = value; }
        }
        /// <summary>
        /// pwd
        /// </summary>		
        private string _pwd;
        /// <summary>
        /// Stored and returned as given; only XML escaping is applied to it when the message is
        /// built.
        /// </summary>
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }
        /// <summary>
        /// cardtype
        /// </summary>		
        private string _cardtype;
        public string cardtype
        {
            get { return _cardtype; }
            set { _cardtype = value; }
        }
        /// <summary>
        /// track2
        /// </summary>		
        private string _track2;
        /// <summary>
        /// This is sent as stored, escaped in the XML message. ToString masks it.
        /// </summary>
        public string track2
        {
            get { return _track2; }
            set { _track2 = value; }
        }
        /// <summary>
        /// track3
        /// </summary>		
        private string _track3;
        public string track3
        {
            get { return _track3; }
            set { _track3 = value; }
        }
        /// <summary>
        /// icinfo
        /// </summary>		
        private string _icinfo;
        public string icinfo
        {
            get { return _icinfo; }
            set { _icinfo = value; }
        }
        /// <summary>
        /// ic22
        /// </summary>		
        private string _ic22;
        public string ic22
        {
            get { return _ic22; }
            set { _ic22 = value; }
        }
        /// <summary>
        /// ic23
        /// </summary>		
        private string _ic23;
        public string ic23
        {
            get { return _ic23; }
            set { _ic23 = value; }
        }
        /// <summary>
        /// ic6022
        /// </summary>		
        private string _ic6022;
        public string ic6022
        {
            get { return _ic6022; }
            set { _ic6022 = value; }
        }
        /// <summary>
        /// ic6023
        /// </summary>		
        private string _ic6023;
        public string ic6023
        {
            get { return _ic6023; }
            set { _ic6023 = value; }
        }
        /// <summary>
        /// ic6027
        /// </summary>		
        private string _ic6027;
        public string ic6027
        {
            get { return _ic6027; }
            set { _ic6027 = value; }
        }
        /// <summary>
        /// idtype
        /// </summary>		
        private string _idtype;
        public string idtype
        {
            get { return _idtype; }
            set { _idtype = value; }
        }
        /// <summary>
        /// idnum
        /// </summary>		
        private string _idnum;
        public string idnum
        {
            get { return _idnum; }
            set { _idnum = value; }
        }
        /// <summary>
        /// wrkdate
        /// </summary>		
        private string _wrkdate;
        public string wrkdate
        {
            get { return _wrkdate; }
            set { _wrkdate = value; }
        }
        /// <summary>
        /// 通讯成功标志
        /// </summary>
        private bool _validate;
        /// <summary>
        /// Appears in neither ToString nor the XML message; FromMsgString sets the backing field on
        /// the instance it is called on.
        /// </summary>
        public bool validate
        {
            get { return _validate; }
            set { _validate = value; }
        }

        /// <summary>
        /// 获取相关信息
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Lines follow the same field order as ToMsgString, and each label is padded to 13
            // characters so the colons line up. Unlike the message, every field gets a line even
            // when null or empty, with nothing after the colon.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("PosTransferEntity:\r\n");
            sb.AppendFormat("subdate      :{0}\r\n", string.IsNullOrEmpty(subdate) ? "" : subdate);
            sb.AppendFormat("outid        :{0}\r\n", string.IsNullOrEmpty(outid) ? "" : outid);
            sb.AppendFormat("corpno       :{0}\r\n", string.IsNullOrEmpty(corpno) ? "" : corpno);
            sb.AppendFormat("transcode    :{0}\r\n", string.IsNullOrEmpty(transcode) ? "" : transcode);
            sb.AppendFormat("productcode  :{0}\r\n", string.IsNullOrEmpty(productcode) ? "" : productcode);
            sb.AppendFormat("feeitem      :{0}\r\n", string.IsNullOrEmpty(feeitem) ? "" : feeitem);
            sb.AppendFormat("paybankno    :{0}\r\n", string.IsNullOrEmpty(paybankno) ? "" : paybankno);
            sb.AppendFormat("payaccbankno :{0}\r\n", string.IsNullOrEmpty(payaccbankno) ? "" : payaccbankno);
            sb.AppendFormat("payaccno     :{0}\r\n", string.IsNullOrEmpty(payaccno) ? "" : payaccno);
            sb.AppendFormat("payaccname   :{0}\r\n", string.IsNullOrEmpty(payaccname) ? "" : payaccname);
            sb.AppendFormat("acpbankno    :{0}\r\n", string.IsNullOrEmpty(acpbankno) ? "" : acpbankno);
            sb.AppendFormat("acpaccbankno :{0}\r\n", string.IsNullOrEmpty(acpaccbankno) ? "" : acpaccbankno);
            sb.AppendFormat("acpaccno     :{0}\r\n", string.IsNullOrEmpty(acpaccno) ? "" : acpaccno);
            sb.AppendFormat("acpaccname   :{0}\r\n", string.IsNullOrEmpty(acpaccname) ? "" : acpaccname);
            sb.AppendFormat("currency     :{0}\r\n", string.IsNullOrEmpty(currency) ? "" : currency);
            // No format provider and no format string are given, so the current culture picks the
            // decimal separator and the decimal's own scale sets the digits. 12.5m prints as 12.5,
            // 12.50m as 12.50, and in some cultures as 12,50, while the message always carries
            // 12.50.
            sb.AppendFormat("paymoney     :{0}\r\n", paymoney);
            sb.AppendFormat("memo         :{0}\r\n", string.IsNullOrEmpty(memo) ? "" : memo);
            sb.AppendFormat("alternameflag:{0}\r\n", string.IsNullOrEmpty(alternameflag) ? "" : alternameflag);
            sb.AppendFormat("alteredname  :{0}\r\n", string.IsNullOrEmpty(alteredname) ? "" : alteredname);
            sb.AppendFormat("accttype     :{0}\r\n", string.IsNullOrEmpty(accttype) ? "" : accttype);
            sb.AppendFormat("pwdtype      :{0}\r\n", string.IsNullOrEmpty(pwdtype) ? "" : pwdtype);
            // pwd, track2, track3 and idnum print as ****** when set.
            sb.AppendFormat("pwd          :{0}\r\n", string.IsNullOrEmpty(pwd) ? "" : "******");
            // Card type and the IC chip fields print in full; only the fields named in the comment
            // above are masked.
            sb.AppendFormat("cardtype     :{0}\r\n", string.IsNullOrEmpty(cardtype) ? "" : cardtype);
            sb.AppendFormat("track2       :{0}\r\n", string.IsNullOrEmpty(track2) ? "" : "******");
            sb.AppendFormat("track3       :{0}\r\n", string.IsNullOrEmpty(track3) ? "" : "******");
            sb.AppendFormat("icinfo       :{0}\r\n", string.IsNullOrEmpty(icinfo) ? "" : icinfo);
            sb.AppendFormat("ic22         :{0}\r\n", string.IsNullOrEmpty(ic22) ? "" : ic22);
            sb.AppendFormat("ic23         :{0}\r\n", string.IsNullOrEmpty(ic23) ? "" : ic23);
            sb.AppendFormat("ic6022       :{0}\r\n", string.IsNullOrEmpty(ic6022) ? "" : ic6022);
            sb.AppendFormat("ic6023       :{0}\r\n", string.IsNullOrEmpty(ic6023) ? "" : ic6023);
            sb.AppendFormat("ic6027       :{0}\r\n", string.IsNullOrEmpty(ic6027) ? "" : ic6027);
            sb.AppendFormat("idtype       :{0}\r\n", string.IsNullOrEmpty(idtype) ? "" : idtype);
            sb.AppendFormat("idnum        :{0}\r\n", string.IsNullOrEmpty(idnum) ? "" : "******");
            sb.AppendFormat("wrkdate      :{0}\r\n", string.IsNullOrEmpty(wrkdate) ? "" : wrkdate);

            // The dump ends with a line break after wrkdate, so several dumps can be appended one
            // after another.
            return sb.ToString();
        }

        /// <summary>
        /// 将实体转换为xml格式的报文
        /// </summary>
        /// <returns></returns>
        public String ToMsgString()
        {
            // The message is built as plain text rather than with an XML writer, so well-formed
            // output depends on every value going through SecurityElement.Escape and on the fixed
            // tag literals matching the names FromMsgString compares.
            StringBuilder sb = new StringBuilder();
            // The declaration names UTF-8, but this method returns a .NET string; the bytes
            // actually sent depend on how the caller encodes it.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // The namespace is declared as the default, with no prefix, so the child elements
            // below carry bare names. That is why FromMsgString can compare the reader's Name with
            // plain field names.
            sb.Append(@"<PosTransfer xmlns=""mellerel.tws.pay.postransfer"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">" + "\r\n");
            // A string field is written only when it is neither null nor empty. Its text passes
            // through SecurityElement.Escape, which replaces & < > " ' with entities: a memo of
            // A&B is sent as A&amp;B and read back as A&B.
            if (!string.IsNullOrEmpty(subdate)) sb.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));
            // Elements come out in this fixed order with a line break after each one;
            // FromMsgString accepts them in any order.
            if (!string.IsNullOrEmpty(outid)) sb.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(outid));
            if (!string.IsNullOrEmpty(corpno)) sb.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno));
            if (!string.IsNullOrEmpty(transcode)) sb.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(transcode));
            if (!string.IsNullOrEmpty(productcode)) sb.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(productcode));
            if (!string.IsNullOrEmpty(feeitem)) sb.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(feeitem));
            if (!string.IsNullOrEmpty(paybankno)) sb.AppendFormat("<paybankno>{0}</paybankno>\r\n", SecurityElement.Escape(paybankno));
            if (!string.IsNullOrEmpty(payaccbankno)) sb.AppendFormat("<payaccbankno>{0}</payaccbankno>\r\n", SecurityElement.Escape(payaccbankno));
            if (!string.IsNullOrEmpty(payaccno)) sb.AppendFormat("<payaccno>{0}</payaccno>\r\n", SecurityElement.Escape(payaccno));
            if (!string.IsNullOrEmpty(payaccname)) sb.AppendFormat("<payaccname>{0}</payaccname>\r\n", SecurityElement.Escape(payaccname));
            if (!string.IsNullOrEmpty(acpbankno)) sb.AppendFormat("<acpbankno>{0}</acpbankno>\r\n", SecurityElement.Escape(acpbankno));
            if (!string.IsNullOrEmpty(acpaccbankno)) sb.AppendFormat("<acpaccbankno>{0}</acpaccbankno>\r\n", SecurityElement.Escape(acpaccbankno));
            if (!string.IsNullOrEmpty(acpaccno)) sb.AppendFormat("<acpaccno>{0}</acpaccno>\r\n", SecurityElement.Escape(acpaccno));
            if (!string.IsNullOrEmpty(acpaccname)) sb.AppendFormat("<acpaccname>{0}</acpaccname>\r\n", SecurityElement.Escape(acpaccname));
            if (!string.IsNullOrEmpty(currency)) sb.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(currency));
            // A zero amount is left out of the message entirely, the same way as an empty string
            // field. F2 always writes two decimals, so 12.5 becomes "12.50" and 12.345 becomes
            // "12.35". The separator is always '.', which FromMsgString reads.
            if (paymoney != 0) sb.AppendFormat("<paymoney>{0}</paymoney>\r\n", paymoney.ToString("F2", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(memo)) sb.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(memo));
            if (!string.IsNullOrEmpty(alternameflag)) sb.AppendFormat("<alternameflag>{0}</alternameflag>\r\n", SecurityElement.Escape(alternameflag));
            if (!string.IsNullOrEmpty(alteredname)) sb.AppendFormat("<alteredname>{0}</alteredname>\r\n", SecurityElement.Escape(alteredname));
            if (!string.IsNullOrEmpty(accttype)) sb.AppendFormat("<accttype>{0}</accttype>\r\n", SecurityElement.Escape(accttype));
            if (!string.IsNullOrEmpty(pwdtype)) sb.AppendFormat("<pwdtype>{0}</pwdtype>\r\n", SecurityElement.Escape(pwdtype));
            // Unlike ToString, the message carries pwd, track2, track3 and idnum in full, changed
            // only by escaping.
            if (!string.IsNullOrEmpty(pwd)) sb.AppendFormat("<pwd>{0}</pwd>\r\n", SecurityElement.Escape(pwd));
            if (!string.IsNullOrEmpty(cardtype)) sb.AppendFormat("<cardtype>{0}</cardtype>\r\n", SecurityElement.Escape(cardtype));
            if (!string.IsNullOrEmpty(track2)) sb.AppendFormat("<track2>{0}</track2>\r\n", SecurityElement.Escape(track2));
            if (!string.IsNullOrEmpty(track3)) sb.AppendFormat("<track3>{0}</track3>\r\n", SecurityElement.Escape(track3));
            if (!string.IsNullOrEmpty(icinfo)) sb.AppendFormat("<icinfo>{0}</icinfo>\r\n", SecurityElement.Escape(icinfo));
            if (!string.IsNullOrEmpty(ic22)) sb.AppendFormat("<ic22>{0}</ic22>\r\n", SecurityElement.Escape(ic22));
            if (!string.IsNullOrEmpty(ic23)) sb.AppendFormat("<ic23>{0}</ic23>\r\n", SecurityElement.Escape(ic23));
            if (!string.IsNullOrEmpty(ic6022)) sb.AppendFormat("<ic6022>{0}</ic6022>\r\n", SecurityElement.Escape(ic6022));
            if (!string.IsNullOrEmpty(ic6023)) sb.AppendFormat("<ic6023>{0}</ic6023>\r\n", SecurityElement.Escape(ic6023));
            if (!string.IsNullOrEmpty(ic6027)) sb.AppendFormat("<ic6027>{0}</ic6027>\r\n", SecurityElement.Escape(ic6027));
            if (!string.IsNullOrEmpty(idtype)) sb.AppendFormat("<idtype>{0}</idtype>\r\n", SecurityElement.Escape(idtype));
            if (!string.IsNullOrEmpty(idnum)) sb.AppendFormat("<idnum>{0}</idnum>\r\n", SecurityElement.Escape(idnum));
            // wrkdate is the last field element; nothing after it but the closing root tag.
            if (!string.IsNullOrEmpty(wrkdate)) sb.AppendFormat("<wrkdate>{0}</wrkdate>\r\n", SecurityElement.Escape(wrkdate));

            // No line break follows the closing tag, so the returned string ends exactly at
            // </PosTransfer>.
            sb.Append("</PosTransfer>");

            return sb.ToString();
        }


        /// <summary>
        /// 将xml格式的字符串转换为实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ITransEntity FromMsgString(String msg)
        {
            _validate = true;
            // Parsing fills a fresh instance, not this one, so any field missing from msg stays at
            // its default (null strings, paymoney 0), whatever values this instance holds.
            PosTransferEntity entity = new PosTransferEntity();
            // The text is turned into bytes and read back through a MemoryStream. XmlTextReader
            // then chooses the text encoding from a byte-order mark or the XML declaration.
            byte[] msg_buff = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(msg_buff))
            using (XmlTextReader xmlReader = new XmlTextReader(ms))
            {
                // With no resolver, the reader does not fetch external entities or documents the
                // message refers to.
                xmlReader.XmlResolver = null;
                // A message containing a DOCTYPE makes the reader throw XmlException instead of
                // processing it.
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                // Iteration goes through XmlUtil, which is constructed on this same xmlReader;
                // each pass then inspects xmlReader's current node directly.
                XmlUtil nodes = new XmlUtil(xmlReader);
                // Malformed XML shows up as an exception thrown from inside this loop. Nothing in
                // this method catches it, so the caller gets the exception, not a partly filled
                // entity.
                while (nodes.Read())
                {
                    // Depth 1 selects direct children of the root, whatever the root element is
                    // named. The root itself is at depth 0, and elements nested inside a field are
                    // never matched. Unknown names at this depth are passed over without being
                    // read.
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Depth == 1)
                    {
                        // Name is the qualified name and the comparison is exact and
                        // case-sensitive. A child written as p:subdate or as SubDate does not
                        // match, and the field stays null.
                        if (xmlReader.Name == "subdate")
                        {
                            // ReadElementContentAsString returns the text with entities decoded
                            // and moves the reader past the end tag. An empty element such as
                            // <subdate/> gives an empty string, and an element that contains child
                            // elements makes the reader throw.
                            entity.subdate = xmlReader.ReadElementContentAsString();
                        }
                        else if (xmlReader.Name == "outid")
                        {
                            entity.outid = xmlReader.ReadElementContentAsString();
                        }
                        else
                        {
                            // The remaining names are tested with separate ifs rather than
                            // else-ifs. After a read, the reader sits on the node that follows the
                            // end tag. When the next element follows with no whitespace in
                            // between, a later if in this block can match it in the same pass.
                            // With the line breaks ToMsgString writes, the reader lands on
                            // whitespace instead.
                            if (xmlReader.Name == "corpno")
                            {
                                // If an element name appears twice, each occurrence is read and
                                // the later value overwrites the earlier one.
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
                                entity.paybankno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "payaccbankno")
                            {
                                entity.payaccbankno = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "payaccno")
                            {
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
                                entity.currency = xmlReader.ReadElementContentAsString();
                            }
                            // The amount is the only field not read as text.
                            if (xmlReader.Name == "paymoney")
                            {
                                // ReadElementContentAsDecimal parses the XML Schema decimal form
                                // and ignores the current culture. <paymoney>12.50</paymoney>
                                // gives 12.50m and -5.00 gives -5.00m, while 12,50, an exponent
                                // such as 1.2E1, or an empty element makes it throw rather than
                                // leave the amount at 0.
                                entity.paymoney = xmlReader.ReadElementContentAsDecimal();
                            }
                            if (xmlReader.Name == "memo")
                            {
                                entity.memo = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "alternameflag")
                            {
                                entity.alternameflag = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "alteredname")
                            {
                                entity.alteredname = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "accttype")
                            {
                                entity.accttype = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "pwdtype")
                            {
                                entity.pwdtype = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "pwd")
                            {
                                // Read back as given, with entities decoded; nothing here masks or
                                // checks it.
                                entity.pwd = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "cardtype")
                            {
                                entity.cardtype = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "track2")
                            {
                                entity.track2 = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "track3")
                            {
                                entity.track3 = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "icinfo")
                            {
                                entity.icinfo = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "ic22")
                            {
                                entity.ic22 = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "ic23")
                            {
                                entity.ic23 = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "ic6022")
                            {
                                entity.ic6022 = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "ic6023")
                            {
                                entity.ic6023 = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "ic6027")
                            {
                                entity.ic6027 = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "idtype")
                            {
                                entity.idtype = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "idnum")
                            {
                                entity.idnum = xmlReader.ReadElementContentAsString();
                            }
                            if (xmlReader.Name == "wrkdate")
                            {
                                // Date fields such as subdate and wrkdate are kept as the raw
                                // text; no date format is checked.
                                entity.wrkdate = xmlReader.ReadElementContentAsString();
                            }
                        }
                    }
                }
                // Returning inside the using blocks disposes the reader and the stream once the
                // entity is built. The declared type is ITransEntity, but the object returned here
                // is always a PosTransferEntity.
                return entity;
            }
            
        }
    }
}
