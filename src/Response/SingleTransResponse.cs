/*
 * Parses the reply to a single transaction into the inherited status, procode and remark, plus
 * settlement date, work date, account set number and amount. The raw message is stored in
 * orignalMsg first, then read forward-only as XML, taking values only from direct children of the
 * root.
 */
#region Using

using System.IO;
using System.Xml;

#endregion

namespace IxroTra.Response {
    public class SingleTransResponse : TransResponse {
        private string _chkdate;
        private string _setwrkdate;
        private int _netno;
        /// <summary>
        /// netno and trnmoney stay 0, and the two dates stay null, when the reply leaves them out.
        /// </summary>
        private decimal _trnmoney;

        //清算日期 （清算成功的时候返回）
        public string chkdate {
            get { return _chkdate; }
            set { _chkdate = value; }
        }

        //工作日期 （清算成功的时候返回）
        public string setwrkdate {
            get { return _setwrkdate; }
            set { _setwrkdate = value; }
        }

        //银行清算帐套号 （清算成功的时候返回）
        public int netno {
            get { return _netno; }
            set { _netno = value; }
        }

        //清算金额 （清算成功的时候返回）
        public decimal trnmoney {
            get { return _trnmoney; }
            set { _trnmoney = value; }
        }

        public override void ParseFromString(string msg) {
            orignalMsg = msg;
            byte[] byteStr = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(byteStr))
            using (XmlTextReader reader = new XmlTextReader(ms)) {
                // A DOCTYPE declaration makes the reader throw rather than being processed.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                XmlUtil nodes = new XmlUtil(reader);
                while (nodes.Read()) {
                    // Depth 1 limits matching to children of the root element.
                    if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1) {
                        if (reader.Name == "status") {
                            status = reader.ReadElementContentAsString();
                        } else if (reader.Name == "procode") {
                            procode = reader.ReadElementContentAsString();
                        } else if (reader.Name == "remark") {
                            remark = reader.ReadElementContentAsString();
                        } else {
                            // These are separate ifs, not else-ifs. Each ReadElementContentAs call
                            // moves the reader to the following node, and if that node is, say,
                            // netno right after setwrkdate, the next check reads it in the same
                            // pass.
                            if (reader.Name == "setwrkdate") {
                                setwrkdate = reader.ReadElementContentAsString();
                            }
                            if (reader.Name == "netno") {
                                netno = reader.ReadElementContentAsInt();
                            }
                            if (reader.Name == "chkdate") {
                                chkdate = reader.ReadElementContentAsString();
                            }
                            if (reader.Name == "trnmoney") {
                                // This is parsed with XML decimal rules, so 100.00 is accepted and
                                // empty content throws.
                                trnmoney = reader.ReadElementContentAsDecimal();
                            }
                        }
                    }
                }
            }
        }
    }
}
