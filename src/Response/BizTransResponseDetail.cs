/*
 * Holds one detail record of a batch transaction reply and builds a list of them from XML.
 * ParseDetailList walks the reader it is given, and for each detail element opens a subtree reader
 * so that only that element's children fill one new object. Recognised child names are copied into
 * the matching properties, converted to int or decimal where the property is numeric. Unknown
 * children are skipped, and missing ones leave the property null or 0.
 */
#region Using

using System.Collections.Generic;
using System.Xml;

#endregion

namespace IxroTra.Response {
    public class BizTransResponseDetail {
        private int _lstno;
        private string _outid;
        private string _contractno;
        private string _status;
        private string _procode;
        private string _prodesc;
        /// <summary>
        /// Both amounts stay 0 when their element is absent, so a zero amount cannot be told apart
        /// from a missing one.
        /// </summary>
        private decimal _paymoney;
        private decimal _trnmoney;
        private string _custaccno;
        private string _remark;

        //明细流水号
        public int lstno {
            get { return _lstno; }
            set { _lstno = value; }
        }

        //外部流水号
        public string outid {
            get { return _outid; }
            set { _outid = value; }
        }

        //合同号
        public string contractno {
            get { return _contractno; }
            set { _contractno = value; }
        }

        //状态
        public string status {
            get { return _status; }
            set { _status = value; }
        }

        //处理码
        public string procode {
            get { return _procode; }
            set { _procode = value; }
        }

        //处理摘要
        public string prodesc {
            get { return _prodesc; }
            set { _prodesc = value; }
        }

        //协议金额
        public decimal paymoney {
            get { return _paymoney; }
            set { _paymoney = value; }
        }

        //真实扣款金额
        public decimal trnmoney {
            get { return _trnmoney; }
            set { _trnmoney = value; }
        }

        //客户账号(户口号、卡号)
        public string custaccno {
            get { return _custaccno; }
            set { _custaccno = value; }
        }

        //备注
        public string remark {
            get { return _remark; }
            set { _remark = value; }
        }


        public static List<BizTransResponseDetail> ParseDetailList(XmlReader subreader) {
            List<BizTransResponseDetail> list = new List<BizTransResponseDetail>();
            while (subreader.Read()) {
                // This matches a detail element at any depth of the reader passed in, not only
                // direct children.
                if (subreader.NodeType == XmlNodeType.Element && subreader.Name == "detail") {
                    BizTransResponseDetail detail = new BizTransResponseDetail();
                    // The subtree reader stops at this detail's end tag, so children of the next
                    // detail never land in this object.
                    XmlReader detailReader = subreader.ReadSubtree();
                    XmlUtil nodes = new XmlUtil(detailReader);
                    // If a child element appears twice, the later value overwrites the earlier
                    // one.
                    while (nodes.Read()) {
                        if (detailReader.NodeType == XmlNodeType.Element) {
                            if (detailReader.Name == "lstno") {
                                // ReadElementContentAsInt throws when the content is empty or not
                                // an integer, which abandons the whole list.
                                detail.lstno = detailReader.ReadElementContentAsInt();
                            } else if (detailReader.Name == "outid") {
                                detail.outid = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "contractno") {
                                detail.contractno = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "dtstatus") {
                                // Several XML names differ from the property names: dtstatus,
                                // dtprocode, dttrnmoney and dtremark fill status, procode,
                                // trnmoney and remark.
                                detail.status = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "dtprocode") {
                                detail.procode = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "prodesc") {
                                detail.prodesc = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "paymoney") {
                                // Decimal parsing follows XML rules rather than the current
                                // culture, so 12.50 is accepted but 12,50 throws.
                                detail.paymoney = detailReader.ReadElementContentAsDecimal();
                            } else if (detailReader.Name == "dttrnmoney") {
                                detail.trnmoney = detailReader.ReadElementContentAsDecimal();
                            } else if (detailReader.Name == "custaccno") {
                                detail.custaccno = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "dtremark") {
                                detail.remark = detailReader.ReadElementContentAsString();
                            }
                        }
                    }
                    // A detail element with no recognised children is still added, with every
                    // property at its default.
                    list.Add(detail);
                }
            }
            return list;
        }
    }
}
