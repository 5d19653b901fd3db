/*
 * Models a batch payment request made of header fields plus a list of per-item details, and
 * converts it to and from an XML message. ToMsgString writes the non-empty header elements, then
 * wraps each detail's own ToMsgString output in a details element. FromMsgString reads the direct
 * children of the root into a new instance and hands the details element to
 * BatSinglePayDetailEntity.ParseDetailList. ToString gives a labelled, multi-line text dump. The
 * methods share nothing but the fields, so they can be called in any order; FromMsgString also
 * sets validate on the instance it is called on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security;
using System.Xml;
using System.Globalization;
using System.IO;


//个人薪酬缴费
namespace IxroTra.Entity {
    /// <summary>
    /// Every property is a plain get/set with no checks, so any value, including null strings or
    /// negative totals, is accepted; filtering happens only when the message is built.
    /// </summary>
    public class BatSinglePayEntity : ITransEntity {

        private string _subdate;        //提交日期YYYYMMDD

        public string subdate {
            get { return _subdate; }
            set { _subdate = value; }
        }

        private string _batno;          //流水号

        public string batno {
            get { return _batno; }
            set { _batno = value; }
        }

        private string _corpno;  //协议客户号

        public string corpno {
            get { return _corpno; }
            set { _corpno = value; }
        }

        private string _transcode;

        public string transcode {
            get { return _transcode; }
            set { _transcode = value; }
        }

        private string _productcode;    //产品代码

        public string productcode {
            get { return _productcode; }
            set { _productcode = value; }
        }

        private string _feeitem;        //收费项目

        public string feeitem {
            get { return _feeitem; }
            set { _feeitem = value; }
        }

        private string _bankno;         //款账户开户行行号
        public string bankno {
            get { return _bankno; }
            set { _bankno = value; }
        }

        private string _accbankno;      //款账户开户行联行号
        public string accbankno {
            get { return _accbankno; }
            set { _accbankno = value; }
        }

        private string _accno;          //款账户账号
        public string accno {
            get { return _accno; }
            set { _accno = value; }
        }

        private string _accname;        //款账户名称
        public string accname {
            get { return _accname; }
            set { _accname = value; }
        }

        private string _currency;       //币种
        public string currency {
            get { return _currency; }
            set { _currency = value; }
        }

        /// <summary>
        /// Stored as given; nothing in this class compares it with the number of entries in
        /// details.
        /// </summary>
        private int _totalnum;          //总笔数
        public int totalnum {
            get { return _totalnum; }
            set { _totalnum = value; }
        }

        /// <summary>
        /// Stored as given; nothing here checks it against the sum of the detail amounts.
        /// </summary>
        private decimal _totalmoney;    //缴费总金额
        public decimal totalmoney {
            get { return _totalmoney; }
            set { _totalmoney = value; }
        }

        /// <summary>
        /// Null until set or parsed. ToString and ToMsgString both accept null, and FromMsgString
        /// leaves it null when the message has no details element.
        /// </summary>
        private List<BatSinglePayDetailEntity> _details;
        public List<BatSinglePayDetailEntity> details {
            get { return _details; }
            set { _details = value; }
        }


        /// <summary>
        /// 是否符合必须输入和长度限制的条件
        /// </summary>
        private bool validate { get; set; }


      

        #region IEntity Members

        /// <summary>
        /// A null details list prints as empty braces.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("BatSinglePay:\r\n");
            // Null and empty strings both print as a blank value after the label, so this output
            // cannot tell them apart.
            sb.AppendFormat("subdate      :{0}\r\n", string.IsNullOrEmpty(subdate) ? "" : subdate);
            sb.AppendFormat("batno        :{0}\r\n", string.IsNullOrEmpty(batno) ? "" : batno);
            sb.AppendFormat("corpno       :{0}\r\n", string.IsNullOrEmpty(corpno) ? "" : corpno);
            sb.AppendFormat("transcode    :{0}\r\n", string.IsNullOrEmpty(transcode) ? "" : transcode);
            sb.AppendFormat("productcode  :{0}\r\n", string.IsNullOrEmpty(productcode) ? "" : productcode);
            sb.AppendFormat("Feeitem      :{0}\r\n", string.IsNullOrEmpty(feeitem) ? "" : feeitem);
            sb.AppendFormat("bankno       :{0}\r\n", string.IsNullOrEmpty(bankno) ? "" : bankno);
            sb.AppendFormat("accbankno    :{0}\r\n", string.IsNullOrEmpty(accbankno) ? "" : accbankno);
            sb.AppendFormat("accno        :{0}\r\n", string.IsNullOrEmpty(accno) ? "" : accno);
            sb.AppendFormat("accname      :{0}\r\n", string.IsNullOrEmpty(accname) ? "" : accname);
            sb.AppendFormat("currency     :{0}\r\n", string.IsNullOrEmpty(currency) ? "" : currency);
            // Numbers here use the current culture's default formatting, unlike the invariant F2
            // in ToMsgString, so a total of 1234.5m may print as 1234,5.
            sb.AppendFormat("totalnum     :{0}\r\n", totalnum);
            sb.AppendFormat("totalmoney   :{0}\r\n", totalmoney);

            sb.AppendFormat("details      :\r\n");
            // Doubled braces are format-string escapes, and each pair produces one literal brace.
            sb.AppendFormat("{{\r\n");
            if (this.details != null) {
                foreach (var item in this.details) {
                    // Each detail's ToString is appended as is, with no separator added between
                    // items.
                    sb.Append(item.ToString());
                }
            }
            sb.AppendFormat("}}");
            return sb.ToString();
        }


        /// <summary>
        /// Same rules as the single payment: empty strings and zero totals are left out, and values
        /// are escaped.
        /// </summary>
        public string ToMsgString() {
            StringBuilder sb = new StringBuilder();
            // The declaration and root are fixed text. The root carries a default namespace, so
            // the unprefixed child elements below belong to it.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            sb.Append("<BatSinglePay xmlns=\"mellerel.tws.pay.batsinglepay\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");

            // A non-empty value is escaped before insertion, so an accname of A&B goes out as
            // A&amp;B and the element stays well-formed.
            if (!string.IsNullOrEmpty(subdate)) sb.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));      //提交日期YYYYMMDD
            if (!string.IsNullOrEmpty(batno)) sb.AppendFormat("<batno>{0}</batno>\r\n", SecurityElement.Escape(batno));         //流水号
            if (!string.IsNullOrEmpty(corpno)) sb.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno)); //协议客户号
            if (!string.IsNullOrEmpty(transcode)) sb.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(transcode));
            if (!string.IsNullOrEmpty(productcode)) sb.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(productcode));    //产品代码
            if (!string.IsNullOrEmpty(feeitem)) sb.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(feeitem));       //收费项目
            if (!string.IsNullOrEmpty(bankno)) sb.AppendFormat("<bankno>{0}</bankno>\r\n", SecurityElement.Escape(bankno));         //款账户开户行行号
            if (!string.IsNullOrEmpty(accbankno)) sb.AppendFormat("<accbankno>{0}</accbankno>\r\n", SecurityElement.Escape(accbankno));     //款账户开户行联行号
            if (!string.IsNullOrEmpty(accno)) sb.AppendFormat("<accno>{0}</accno>\r\n", SecurityElement.Escape(accno));         //款账户账号
            if (!string.IsNullOrEmpty(accname)) sb.AppendFormat("<accname>{0}</accname>\r\n", SecurityElement.Escape(accname));            //款账户名称
            if (!string.IsNullOrEmpty(currency)) sb.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(currency));            //币种
            // A count of 0 drops the element, but a negative count is still written.
            if (totalnum != 0) sb.AppendFormat("<totalnum>{0}</totalnum>\r\n", totalnum);             //总笔数
            // F2 with the invariant culture writes exactly two decimals and a dot, so 1000m
            // becomes 1000.00.
            if (totalmoney != 0) sb.AppendFormat("<totalmoney>{0}</totalmoney>\r\n", totalmoney.ToString("F2", CultureInfo.InvariantCulture));        //缴费总金额


            // A null or empty list leaves out the details element entirely.
            if (details != null && details.Count > 0) {
                // AppendLine ends with Environment.NewLine rather than the literal \r\n used for
                // the other elements.
                sb.AppendLine("<details>");
                foreach (var item in details) {
                    // Each item's output is inserted inside this document, so it has to be a bare
                    // element fragment with no XML declaration of its own.
                    sb.Append(item.ToMsgString());
                }
                sb.AppendLine("</details>");
            }
            sb.Append("</BatSinglePay>");
            return sb.ToString();
        }


        /// <summary>
        /// Same rule as the single payment parse: only depth-1 elements are read and a new instance
        /// is returned. When no details element is present, details stays null.
        /// </summary>
        public ITransEntity FromMsgString(string msg) {
            // Sets validate on the instance this is called on. The returned entity e keeps its
            // default false.
            validate = true;
            // The parsed values go into a fresh object, so calling this on a filled instance
            // leaves that instance's fields unchanged.
            BatSinglePayEntity e = new BatSinglePayEntity();
            byte[] bs = StrUtil.StrToBytes(msg);
            using (MemoryStream sm = new MemoryStream(bs)) {
                using (XmlTextReader rd = new XmlTextReader(sm)) {
                    // With no resolver and DTDs prohibited, a message carrying a DOCTYPE makes the
                    // reader throw instead of loading external content.
                    rd.XmlResolver = null;
                    rd.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(rd);
                    while (nodes.Read()) {
                        //报文头
                        if (rd.NodeType == XmlNodeType.Element && rd.Depth == 1) {

                            // Names are matched exactly and case-sensitively. Depth-1 elements
                            // with other names fall through every branch and are ignored. A
                            // repeated element overwrites the earlier value.
                            if (rd.Name == "subdate") {      //提交日期YYYYMMDD
                                e.subdate = rd.ReadElementContentAsString();
                            } else if (rd.Name == "batno") { //流水号
                                e.batno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "corpno") { //协议客户号
                                e.corpno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "transcode") {
                                e.transcode = rd.ReadElementContentAsString();
                            } else if (rd.Name == "productcode") {    //产品代码
                                e.productcode = rd.ReadElementContentAsString();
                            } else if (rd.Name == "feeitem") {       //收费项目
                                e.feeitem = rd.ReadElementContentAsString();

                            } else if (rd.Name == "bankno") {         //款账户开户行行号
                                e.bankno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "accbankno") {     //款账户开户行联行号
                                e.accbankno = rd.ReadElementContentAsString();

                            } else if (rd.Name == "accno") {         //款账户账号
                                e.accno = rd.ReadElementContentAsString();
                            } else if (rd.Name == "accname") {            //款账户名称
                                e.accname = rd.ReadElementContentAsString();

                            } else if (rd.Name == "currency") {            //币种
                                e.currency = rd.ReadElementContentAsString();
                            }


                            else if (rd.Name == "totalnum") {             //总笔数
                                // The content must be valid XML integer text. A value such as abc,
                                // or one beyond int range, makes the read throw and aborts the
                                // whole parse.
                                e.totalnum = rd.ReadElementContentAsInt();
                            } else if (rd.Name == "totalmoney") {        //缴费总金额
                                // XML decimal syntax does not depend on culture, so 1000.00 parses
                                // to 1000.00m in any locale.
                                e.totalmoney = rd.ReadElementContentAsDecimal();
                            } else if (rd.Name == "details") {
                                // ReadSubtree gives a reader limited to the details element and
                                // its descendants, so ParseDetailList cannot consume later header
                                // elements.
                                var subReader = rd.ReadSubtree();
                                e.details = BatSinglePayDetailEntity.ParseDetailList(subReader);

                            }
                        }
                    }
                    // Returning inside the using blocks still disposes the reader and the stream.
                    // e holds only strings, numbers and the list already built.
                    return e;
                }
            }

        }
    }
    #endregion
}
