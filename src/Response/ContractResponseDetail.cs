/*
 * Holds one contract record from a contract query reply and builds a list of them from the XML
 * details element. ParseDetailList finds each detail element and reads only its children through a
 * subtree reader. Every recognised child is copied into the property of the same name. The three
 * limit fields are converted to int or decimal, and everything else, dates included, is kept as
 * raw text. Unrecognised children are skipped, and absent ones leave null or 0.
 */
#region Using

using System.Collections.Generic;
using System.Xml;

#endregion

namespace IxroTra.Response {
    public class ContractResponseDetail {
        /// <summary>
        /// This is filled by ReadElementContentAsInt, so empty or non-integer content throws and no
        /// list is returned.
        /// </summary>
        private int _lstno;
        private string _custno;
        private string _corpno;
        private string _feeitem;
        private string _contractno;
        private string _acctname;
        private string _bankno;
        private string _acctno;
        private string _currency;
        /// <summary>
        /// The three limits stay 0 when their element is absent, which looks the same as a limit of
        /// zero.
        /// </summary>
        private decimal _oncelimit;
        /// <summary>
        /// This is a count held as int, unlike the two decimal amounts beside it.
        /// </summary>
        private int _monthnumlimit;
        private decimal _monthlimit;
        /// <summary>
        /// All four dates are plain strings: no date format is parsed or checked, and the reply's
        /// text is kept as is.
        /// </summary>
        private string _duedate;
        private string _signdate;
        private string _effectdate;
        private string _inputdate;
        private string _status;
        /// <summary>
        /// The contact and payer fields stay null when the reply omits them.
        /// </summary>
        private string _tel;
        private string _addr;
        private string _payername;
        private string _payeridtype;
        private string _payerid;
        private string _memo;

        //明细流水号
        public int lstno {
            get { return _lstno; }
            set { _lstno = value; }
        }

        //个人客户号
        public string custno {
            get { return _custno; }
            set { _custno = value; }
        }

        //单位客户号
        public string corpno {
            get { return _corpno; }
            set { _corpno = value; }
        }

        //收费项目
        public string feeitem {
            get { return _feeitem; }
            set { _feeitem = value; }
        }

        //合同号
        public string contractno {
            get { return _contractno; }
            set { _contractno = value; }
        }

        //账户名
        public string acctname {
            get { return _acctname; }
            set { _acctname = value; }
        }

        //银行编号
        public string bankno {
            get { return _bankno; }
            set { _bankno = value; }
        }

        //银行账号
        public string acctno {
            get { return _acctno; }
            set { _acctno = value; }
        }

        //币种
        public string currency {
            get { return _currency; }
            set { _currency = value; }
        }

        //GROSS限额
        public decimal oncelimit {
            get { return _oncelimit; }
            set { _oncelimit = value; }
        }

        //月交易笔数限额
        public int monthnumlimit {
            get { return _monthnumlimit; }
            set { _monthnumlimit = value; }
        }

        //月交易累计限额
        public decimal monthlimit {
            get { return _monthlimit; }
            set { _monthlimit = value; }
        }

        //到期日
        public string duedate {
            get { return _duedate; }
            set { _duedate = value; }
        }

        //签约日期
        public string signdate {
            get { return _signdate; }
            set { _signdate = value; }
        }

        //生效日期
        public string effectdate {
            get { return _effectdate; }
            set { _effectdate = value; }
        }

        //录入日期
        public string inputdate {
            get { return _inputdate; }
            set { _inputdate = value; }
        }

        //合同状态
        public string status {
            get { return _status; }
            set { _status = value; }
        }

        //联系电话
        public string tel {
            get { return _tel; }
            set { _tel = value; }
        }

        //地址
        public string addr {
            get { return _addr; }
            set { _addr = value; }
        }

        //付款人姓名
        public string payername {
            get { return _payername; }
            set { _payername = value; }
        }

        //凭证类型
        public string payeridtype {
            get { return _payeridtype; }
            set { _payeridtype = value; }
        }

        //凭证号码
        public string payerid {
            get { return _payerid; }
            set { _payerid = value; }
        }

        //备注
        public string memo {
            get { return _memo; }
            set { _memo = value; }
        }

        /// <summary>
        /// Walks every node under the reader it receives; ContractQueryResponse passes the subtree
        /// of its details element.
        /// </summary>
        public static List<ContractResponseDetail> ParseDetailList(XmlReader subreader) {
            List<ContractResponseDetail> list = new List<ContractResponseDetail>();
            while (subreader.Read()) {
                // This matches detail at any depth within that subtree.
                if (subreader.NodeType == XmlNodeType.Element && subreader.Name == "detail") {
                    ContractResponseDetail detail = new ContractResponseDetail();
                    // The subtree ends at this detail's end tag, so each object receives only its
                    // own children.
                    XmlReader detailReader = subreader.ReadSubtree();
                    XmlUtil nodes = new XmlUtil(detailReader);
                    // The loop advances with nodes.Read(), while names and values come from
                    // detailReader, the reader handed to XmlUtil.
                    while (nodes.Read()) {
                        if (detailReader.NodeType == XmlNodeType.Element) {
                            // Element names here match the property names one to one, so adding a
                            // field means adding a property and one more branch.
                            if (detailReader.Name == "lstno") {
                                detail.lstno = detailReader.ReadElementContentAsInt();
                            } else if (detailReader.Name == "custno") {
                                detail.custno = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "corpno") {
                                detail.corpno = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "feeitem") {
                                detail.feeitem = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "contractno") {
                                detail.contractno = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "acctname") {
                                detail.acctname = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "bankno") {
                                detail.bankno = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "acctno") {
                                detail.acctno = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "currency") {
                                detail.currency = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "oncelimit") {
                                // Decimal content is parsed with XML rules, independent of
                                // culture, so 5000.00 is accepted and 5,000.00 throws.
                                detail.oncelimit = detailReader.ReadElementContentAsDecimal();
                            } else if (detailReader.Name == "monthnumlimit") {
                                // Empty or non-integer content throws here and abandons the whole
                                // list.
                                detail.monthnumlimit = detailReader.ReadElementContentAsInt();
                            } else if (detailReader.Name == "monthlimit") {
                                detail.monthlimit = detailReader.ReadElementContentAsDecimal();
                            } else if (detailReader.Name == "duedate") {
                                detail.duedate = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "signdate") {
                                detail.signdate = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "effectdate") {
                                detail.effectdate = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "inputdate") {
                                detail.inputdate = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "status") {
                                // This is the detail's own status; the Depth 1 check in
                                // ContractQueryResponse keeps it from replacing the reply status.
                                detail.status = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "tel") {
                                detail.tel = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "addr") {
                                detail.addr = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "payername") {
                                detail.payername = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "payeridtype") {
                                detail.payeridtype = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "payerid") {
                                detail.payerid = detailReader.ReadElementContentAsString();
                            } else if (detailReader.Name == "memo") {
                                // A repeated child overwrites the value read earlier for the same
                                // detail.
                                detail.memo = detailReader.ReadElementContentAsString();
                            }
                        }
                    }
                    // The record is added even when no child matched, with every property at its
                    // default.
                    list.Add(detail);
                }
            }
            // An empty details element, or one without detail children, yields an empty list
            // rather than null.
            return list;
        }
    }
}
