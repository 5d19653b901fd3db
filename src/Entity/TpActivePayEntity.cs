/*
 * Models a payment request: payer account, bill identifiers and three separate amounts. It
 * converts the request to and from an XML message. ToMsgString builds the message by string
 * concatenation and leaves out empty strings and zero amounts. FromMsgString reads the direct
 * children of the root into a new instance and never checks the root's name. ToString produces a
 * fixed labelled dump. The methods share only the fields, so no call order is needed;
 * FromMsgString also sets validate on the instance it is called on.
 */
using System.Linq;
using System.Text;
using System.Security;
using System.Xml;
using System.Globalization;
using System.IO;


//补缴
namespace IxroTra.Entity {
    /// <summary>
    /// Properties are plain pass-throughs with no checks, so billmoney, feemoney and paymoney are
    /// independent values. Nothing here enforces, for example, that paymoney equals billmoney plus
    /// feemoney.
    /// </summary>
    public class TpActivePayEntity: ITransEntity {

        /// <summary>
        /// Stored as given; nothing in this class checks the YYYYMMDD form named in the comment.
        /// </summary>
        private string _subdate;        //提交日期YYYYMMDD

        public string subdate {
            get { return _subdate; }
            set { _subdate = value; }
        }

        private string _outid;

        public string outid {
            get { return _outid; }
            set { _outid = value; }
        }
  
        private string _corpno;    //协议客户号
        public string corpno {
            get { return _corpno; }
            set { _corpno = value; }
        }

        private string _transcode;
        public string transcode {
            get { return _transcode; }
            set { _transcode = value; }
        }

        private string _productcode;         //产品代码
        public string productcode {
            get { return _productcode; }
            set { _productcode = value; }
        }

        private string _billcorpno;         //缴费单位编号
        public string billcorpno {
            get { return _billcorpno; }
            set { _billcorpno = value; }
        }

        private string _billtype;           //险种类型
        public string billtype {
            get { return _billtype; }
            set { _billtype = value; }
        }

        private string _feeitem;        //收费项目
        public string feeitem {
            get { return _feeitem; }
            set { _feeitem = value; }
        }

        private string _billno;             //缴费单编号
        public string billno {
            get { return _billno; }
            set { _billno = value; }
        }

        private string _billperiod;         //缴费期号
        public string billperiod {
            get { return _billperiod; }
            set { _billperiod = value; }
        }

        private string _paybankno;          //付款开户行行号
        public string paybankno {
            get { return _paybankno; }
            set { _paybankno = value; }
        }

        private string _payaccbankno;       //付款开户行联行号
        public string payaccbankno {
            get { return _payaccbankno; }
            set { _payaccbankno = value; }
        }

        private string _payaccno;           //付款账户账号
        public string payaccno {
            get { return _payaccno; }
            set { _payaccno = value; }
        }

        private string _payaccname;         //付款账户名称
        public string payaccname {
            get { return _payaccname; }
            set { _payaccname = value; }
        }

        private string _currency;           //币种
        public string currency {
            get { return _currency; }
            set { _currency = value; }
        }

        private decimal _billmoney;         //缴费单金额
        public decimal billmoney {
            get { return _billmoney; }
            set { _billmoney = value; }
        }

        private decimal _feemoney;          //手续费
        public decimal feemoney {
            get { return _feemoney; }
            set { _feemoney = value; }
        }

        private decimal _paymoney;          //实缴金额
        public decimal paymoney {
            get { return _paymoney; }
            set { _paymoney = value; }
        }

        private string _billremark;         //缴费摘要
        public string billremark {
            get { return _billremark; }
            set { _billremark = value; }
        }

        private string _memo;               //备注
        public string memo {
            get { return _memo; }
            set { _memo = value; }
        }

        private bool _validate;
        public bool validate { get { return _validate; } set { _validate = value; } }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();

            // Every field is printed, with null and empty both shown as blank, so the result is
            // always 21 lines: the header plus 20 fields.
            sb.AppendFormat("TpActivePayEntity:\r\n");
            sb.AppendFormat("subdate      :{0}\r\n", string.IsNullOrEmpty(subdate) ? "" : subdate);
            sb.AppendFormat("outid        :{0}\r\n", string.IsNullOrEmpty(outid) ? "" : outid);
            sb.AppendFormat("corpno       :{0}\r\n", string.IsNullOrEmpty(corpno) ? "" : corpno);
            sb.AppendFormat("transcode    :{0}\r\n", string.IsNullOrEmpty(transcode) ? "" : transcode);
            sb.AppendFormat("productcode  :{0}\r\n", string.IsNullOrEmpty(productcode) ? "" : productcode);
            sb.AppendFormat("billcorpno   :{0}\r\n", string.IsNullOrEmpty(billcorpno) ? "" : billcorpno);
            sb.AppendFormat("billtype     :{0}\r\n", string.IsNullOrEmpty(billtype) ? "" : billtype);
            sb.AppendFormat("feeitem      :{0}\r\n", string.IsNullOrEmpty(feeitem) ? "" : feeitem);
            sb.AppendFormat("billno       :{0}\r\n", string.IsNullOrEmpty(billno) ? "" : billno);
            sb.AppendFormat("billperiod   :{0}\r\n", string.IsNullOrEmpty(billperiod) ? "" : billperiod);
            sb.AppendFormat("paybankno    :{0}\r\n", string.IsNullOrEmpty(paybankno) ? "" : paybankno);
            sb.AppendFormat("payaccbankno :{0}\r\n", string.IsNullOrEmpty(payaccbankno) ? "" : payaccbankno);
            sb.AppendFormat("payaccno     :{0}\r\n", string.IsNullOrEmpty(payaccno) ? "" : payaccno);
            sb.AppendFormat("payaccname   :{0}\r\n", string.IsNullOrEmpty(payaccname) ? "" : payaccname);
            sb.AppendFormat("currency     :{0}\r\n", string.IsNullOrEmpty(currency) ? "" : currency);
            // Amounts print with the current culture and the value's own scale, so 12.5m shows as
            // 12.5, or 12,5 in a comma culture. ToMsgString sends 12.50.
            sb.AppendFormat("billmoney    :{0}\r\n", billmoney);
            sb.AppendFormat("feemoney     :{0}\r\n", feemoney);
            sb.AppendFormat("paymoney     :{0}\r\n", paymoney);
            sb.AppendFormat("billremark   :{0}\r\n", string.IsNullOrEmpty(billremark) ? "" : billremark);
            sb.AppendFormat("memo         :{0}\r\n", string.IsNullOrEmpty(memo) ? "" : memo);

            // Each line, including the memo line, ends with \r\n, whereas ToMsgString ends right
            // after its closing tag.
            return sb.ToString();
        }


        /// <summary>
        /// Builds the request XML by hand. Empty strings and zero amounts are left out entirely, so
        /// a value of exactly 0 can never be sent and the receiver sees it as absent. Values are
        /// escaped, so a name or remark may contain &amp; or &lt;.
        /// </summary>
        public string ToMsgString() {
            StringBuilder sb = new StringBuilder();
            // The declaration says UTF-8, but this method returns a .NET string. The bytes are
            // UTF-8 only if the caller encodes the string that way.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // The root is written as TpactivePay with its own default namespace. FromMsgString
            // never checks the root name, so a message with any root is parsed.
            sb.Append("<TpactivePay xmlns=\"mellerel.tws.pay.tpactivepay\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Each string element appears only when non-empty. An empty memo is therefore dropped,
            // and after a round trip through FromMsgString it comes back as null rather than
            // empty.
            if (!string.IsNullOrEmpty(subdate)) sb.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));//提交日期YYYYMMDD
            if (!string.IsNullOrEmpty(outid)) sb.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(outid));
            if (!string.IsNullOrEmpty(corpno)) sb.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno));
            if (!string.IsNullOrEmpty(transcode)) sb.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(transcode));
            if (!string.IsNullOrEmpty(productcode)) sb.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(productcode));//产品代码
            if (!string.IsNullOrEmpty(billcorpno)) sb.AppendFormat("<billcorpno>{0}</billcorpno>\r\n", SecurityElement.Escape(billcorpno));//缴费单位编号
            if (!string.IsNullOrEmpty(billtype)) sb.AppendFormat("<billtype>{0}</billtype>\r\n", SecurityElement.Escape(billtype));//险种类型
            if (!string.IsNullOrEmpty(feeitem)) sb.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(feeitem));//收费项目
            if (!string.IsNullOrEmpty(billno)) sb.AppendFormat("<billno>{0}</billno>\r\n", SecurityElement.Escape(billno));//缴费单编号
            if (!string.IsNullOrEmpty(billperiod)) sb.AppendFormat("<billperiod>{0}</billperiod>\r\n", SecurityElement.Escape(billperiod));//缴费期号
            if (!string.IsNullOrEmpty(paybankno)) sb.AppendFormat("<paybankno>{0}</paybankno>\r\n", SecurityElement.Escape(paybankno));//付款开户行行号
            if (!string.IsNullOrEmpty(payaccbankno)) sb.AppendFormat("<payaccbankno>{0}</payaccbankno>\r\n", SecurityElement.Escape(payaccbankno));//付款开户行联行号
            if (!string.IsNullOrEmpty(payaccno)) sb.AppendFormat("<payaccno>{0}</payaccno>\r\n", SecurityElement.Escape(payaccno));//付款账户账号
            if (!string.IsNullOrEmpty(payaccname)) sb.AppendFormat("<payaccname>{0}</payaccname>\r\n", SecurityElement.Escape(payaccname));//付款账户名称
            if (!string.IsNullOrEmpty(currency)) sb.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(currency));//币种
            // "F2" always writes two decimals, so 12.5 goes out as 12.50, with a dot whatever the
            // current culture.
            if (billmoney != 0) sb.AppendFormat("<billmoney>{0}</billmoney>\r\n", billmoney.ToString("F2", CultureInfo.InvariantCulture));//缴费单金额
            // Any zero amount is omitted, but negative amounts are written, for example -3.5m as
            // -3.50. A value with more than two decimals is rounded to two.
            if (feemoney != 0) sb.AppendFormat("<feemoney>{0}</feemoney>\r\n", feemoney.ToString("F2", CultureInfo.InvariantCulture));//手续费
            if (paymoney != 0) sb.AppendFormat("<paymoney>{0}</paymoney>\r\n", paymoney.ToString("F2", CultureInfo.InvariantCulture));//实缴金额
            // A remark such as fee < 5 is escaped to fee &lt; 5, so free text cannot break the
            // element structure.
            if (!string.IsNullOrEmpty(billremark)) sb.AppendFormat("<billremark>{0}</billremark>\r\n", SecurityElement.Escape(billremark));//缴费摘要
            if (!string.IsNullOrEmpty(memo)) sb.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(memo));
            // The closing tag is appended without a trailing line break.
            sb.Append("</TpactivePay>");
            return sb.ToString();
        }



        public ITransEntity FromMsgString(string msg) {
            // Sets validate on the instance this is called on. The returned entity e keeps its
            // default false.
            validate = true;
            // The parsed values go into a new entity, so calling this on a filled instance leaves
            // that instance's fields unchanged.
            TpActivePayEntity e = new TpActivePayEntity();

            // The string is turned into bytes and read through a stream. The XML reader then picks
            // the text encoding from the byte order mark or the XML declaration.
            byte[] bs = StrUtil.StrToBytes(msg);
            using (MemoryStream sm = new MemoryStream(bs)) {
                using (XmlTextReader rd = new XmlTextReader(sm)) {
                    rd.XmlResolver = null;
                    // Prohibit makes any DOCTYPE an error, and the null resolver stops external
                    // resources from being fetched.
                    rd.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(rd);
                    while (nodes.Read()) {
                        // Depth 1 means direct children of the root. The root itself and anything
                        // nested deeper are passed over.
                        if (rd.NodeType == XmlNodeType.Element && rd.Depth == 1) {
                            //提交日期YYYYMMDD
                            if (rd.Name == "subdate") {
                                // ReadElementContentAsString moves the reader past the end tag,
                                // and the loop goes on from there, so an element that directly
                                // follows a read one is still reached.
                                e.subdate = rd.ReadElementContentAsString();
                            } 
                            else if (rd.Name == "outid") {
                                e.outid = rd.ReadElementContentAsString();
                            }
                            else if (rd.Name == "corpno") {
                                // A repeated element, such as two corpno tags, leaves the last
                                // value, because each match simply assigns.
                                e.corpno = rd.ReadElementContentAsString();

                            }else if(rd.Name == "transcode") {
                                e.transcode = rd.ReadElementContentAsString();
                            } else if (rd.Name == "productcode") {
                                e.productcode = rd.ReadElementContentAsString();
                            }
                            else if (rd.Name == "billcorpno") {      //缴费单位编号
                                e.billcorpno = rd.ReadElementContentAsString();
                            }
                            else if (rd.Name == "billtype") {      //险种类型
                                e.billtype = rd.ReadElementContentAsString();
                            } else if (rd.Name == "feeitem") {  //收费项目
                                e.feeitem = rd.ReadElementContentAsString();
                            } else if (rd.Name == "billno") {
                                e.billno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "billperiod") {
                                e.billperiod = rd.ReadElementContentAsString();
                            }
                            else if (rd.Name == "paybankno") {      //付款开户行行号
                                e.paybankno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "payaccbankno") {      //付款开户行联行号
                                e.payaccbankno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "payaccno") {      //付款账户账号
                                e.payaccno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "payaccname") {      //付款账户名称
                                e.payaccname = rd.ReadElementContentAsString();
                            } else if (rd.Name == "currency") { //币种
                                e.currency = rd.ReadElementContentAsString();
                            }
                                            
                            else if (rd.Name == "billmoney") {  //  缴费单金额
                                // The content must be XML Schema decimal text. 12.50 works in any
                                // locale, but 12,50 or an empty element throws and aborts the
                                // parse.
                                e.billmoney = rd.ReadElementContentAsDecimal();
                            } else if (rd.Name == "feemoney") {
                                e.feemoney = rd.ReadElementContentAsDecimal();
                            } else if (rd.Name == "paymoney") {
                                e.paymoney = rd.ReadElementContentAsDecimal();
                            } else if (rd.Name == "billremark") {
                                e.billremark = rd.ReadElementContentAsString();
                            } else if (rd.Name == "memo") {
                                // A depth-1 element whose name matches no branch, such as a
                                // misspelled tag, is ignored, and its field stays null or zero.
                                e.memo = rd.ReadElementContentAsString();
                            }
                        }
                    }
                    // Leaving the using blocks after the return disposes the reader and the
                    // stream; e depends on neither.
                    return e;
                }
            }


        }

    }
}
