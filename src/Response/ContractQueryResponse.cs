/*
 * Parses a contract query reply into the inherited status, procode and remark, plus a record count
 * and a list of contract details. The raw text is stored in orignalMsg before parsing, then
 * converted to bytes and read forward-only. The details element is handed as a subtree to
 * ContractResponseDetail.ParseDetailList.
 */
#region Using

using System.Collections.Generic;
using System.IO;
using System.Xml;

#endregion

namespace IxroTra.Response {
    public class ContractQueryResponse : TransResponse {
        private int _totalnum;
        private List<ContractResponseDetail> _details;

        //总记录数
        public int totalnum {
            get { return _totalnum; }
            set { _totalnum = value; }
        }

        //明细数据
        public List<ContractResponseDetail> details {
            get { return _details; }
            set { _details = value; }
        }

        //解析返回报文
        public override void ParseFromString(string msg) {
            orignalMsg = msg;
            byte[] byteStr = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(byteStr))
            using (XmlTextReader reader = new XmlTextReader(ms)) {
                // A DOCTYPE in the reply makes the reader throw instead of being processed.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                XmlUtil nodes = new XmlUtil(reader);
                while (nodes.Read()) {
                    // Depth 1 restricts matches to children of the root, so the status inside each
                    // contract detail never replaces the reply status.
                    if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1) {
                        if (reader.Name == "status") {
                            status = reader.ReadElementContentAsString();
                        } else if (reader.Name == "procode") {
                            procode = reader.ReadElementContentAsString();
                        } else if (reader.Name == "remark") {
                            remark = reader.ReadElementContentAsString();
                        } else if (reader.Name == "totalnum") {
                            totalnum = reader.ReadElementContentAsInt();
                        } else if (reader.Name == "details") {
                            details = ContractResponseDetail.ParseDetailList(reader.ReadSubtree());
                        }
                    }
                }
            }
        }
    }
}
