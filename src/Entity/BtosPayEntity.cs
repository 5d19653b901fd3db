/*
 * Carries a batch payment request, made of header fields for account, codes and totals plus an
 * optional list of BatchTrnDetailEntity lines, and converts it to and from BtosPay XML text.
 * ToMsgString writes the header fields as children of the BtosPay root and then has each detail
 * write its own markup inside one details element. FromMsgString walks the root's direct children
 * into a new instance and hands the details element, as a sub-reader, to
 * BatchTrnDetailEntity.ParseDetailList. ToString renders the header fields plus each detail's
 * ToString between braces.
 */
using System.Collections.Generic;
using System.Text;

using System.Security;
using System.Xml;
using System.Globalization;
using System.IO;

namespace IxroTra.Entity
{
    /// <summary>
    /// The totals are value types, so an absent element and an explicit zero both become 0 after
    /// parsing, and ToMsgString writes neither of them.
    /// </summary>
    public class BtosPayEntity : ITransEntity
    {
        #region 字段
        /// <summary>
        /// 报文提交日期
        /// </summary>
        private string _subdate;
        /// <summary>
        /// 单位标识
        /// </summary>
        private string _corpno;
        /// <summary>
        /// 批次号
        /// </summary>
        private string _batno;
        /// <summary>
        /// 交易码
        /// </summary>
        private string _transcode;
        /// <summary>
        /// 代收付产品代码
        /// </summary>
        private string _productcode;
        /// <summary>
        /// 代征费种
        /// </summary>
        private string _feeitem;
        /// <summary>
        /// 付款方开户行
        /// </summary>
        private string _bankno;
        /// <summary>
        /// 付款方开户行行号
        /// </summary>
        private string _accbankno;
        /// <summary>
        /// 付款方账户账号
        /// </summary>
        private string _accno;
        /// <summary>
        /// 付款方账户名称
        /// </summary>
        private string _accname;
        /// <summary>
        /// 币种
        /// </summary>
        private string _currency;
        /// <summary>
        /// 支付总笔数
        /// </summary>
        private int _totalnum;
        /// <summary>
        /// 支付总金额
        /// </summary>
        private decimal _totalmoney;
        /// <summary>
        /// 备用代码标志
        /// </summary>
        private string _alternameflag;
        /// <summary>
        /// 财政同行账户末级代码
        /// </summary>
        private string _altersubcode;
        /// <summary>
        /// 支付明细列表
        /// </summary>
        private List<BatchTrnDetailEntity> _details;
        /// <summary>
        /// 校验标志
        /// </summary>
        private bool _validate;
        #endregion

        #region 属性
        /// <summary>
        /// 报文提交日期
        /// </summary>
        public string subdate
        {
            get { return _subdate; }
            set { _subdate = value; }
        }
        /// <summary>
        /// 单位标识
        /// </summary>
        public string corpno
        {
            get { return _corpno; }
            set { _corpno = value; }
        }
        /// <summary>
        /// 批次号
        /// </summary>
        public string batno
        {
            get { return _batno; }
            set { _batno = value; }
        }
        /// <summary>
        /// 交易码
        /// </summary>
        public string transcode
        {
            get { return _transcode; }
            set { _transcode = value; }
        }
        /// <summary>
        /// 代收付产品代码
        /// </summary>
        public string productcode
        {
            get { return _productcode; }
            set { _productcode = value; }
        }
        /// <summary>
        /// 代征费种
        /// </summary>
        public string feeitem
        {
            get { return _feeitem; }
            set { _feeitem = value; }
        }
        /// <summary>
        /// 付款方开户行
        /// </summary>
        public string bankno
        {
            get { return _bankno; }
            set { _bankno = value; }
        }
        /// <summary>
        /// 付款方开户行行号
        /// </summary>
        public string accbankno
        {
            get { return _accbankno; }
            set { _accbankno = value; }
        }
        /// <summary>
        /// 付款方账户账号
        /// </summary>
        public string accno
        {
            get { return _accno; }
            set { _accno = value; }
        }
        /// <summary>
        /// 付款方账户名称
        /// </summary>
        public string accname
        {
            get { return _accname; }
            set { _accname = value; }
        }
        /// <summary>
        /// 币种
        /// </summary>
        public string currency
        {
            get { return _currency; }
            set { _currency = value; }
        }
        /// <summary>
        /// 支付总笔数
        /// </summary>
        public int totalnum
        {
            // Nothing in this class checks totalnum or totalmoney against the number or sum of the
            // details. Both are carried exactly as they were set or parsed.
            get { return _totalnum; }
            set { _totalnum = value; }
        }
        /// <summary>
        /// 支付总金额
        /// </summary>
        public decimal totalmoney
        {
            get { return _totalmoney; }
            set { _totalmoney = value; }
        }
        /// <summary>
        /// 备用代码标志
        /// </summary>
        public string alternameflag
        {
            get { return _alternameflag; }
            set { _alternameflag = value; }
        }
        /// <summary>
        /// 财政同行账户末级代码
        /// </summary>
        public string altersubcode
        {
            get { return _altersubcode; }
            set { _altersubcode = value; }
        }
        /// <summary>
        /// 支付明细列表
        /// </summary>
        public List<BatchTrnDetailEntity> details
        {
            // The list is held by reference, so changes made through this property after it is
            // assigned show up in later ToMsgString and ToString output. FromMsgString assigns
            // whatever ParseDetailList returns.
            get { return _details; }
            set { _details = value; }
        }

        private bool validate
        {
            get { return _validate; }
            set { _validate = value; }
        }

        #endregion

        /// <summary>
        /// Unlike ToMsgString, this writes the totals even when they are zero and formats them with
        /// the current culture. So totalmoney 1234.5 shows as 1234.5, or as 1234,5 under a culture
        /// whose decimal separator is a comma, rather than as 1234.50.
        /// </summary>
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            buffer.AppendFormat(@"BtosPayEntity:" + "\r\n");
            buffer.AppendFormat(@"subdate      :{0}" + "\r\n", string.IsNullOrEmpty(subdate)?"":subdate);
            buffer.AppendFormat(@"batno        :{0}" + "\r\n", string.IsNullOrEmpty(batno)?"":batno);
            buffer.AppendFormat(@"corpno       :{0}" + "\r\n", string.IsNullOrEmpty(corpno) ? "" : corpno);
            buffer.AppendFormat(@"transcode    :{0}" + "\r\n", string.IsNullOrEmpty(transcode) ? "" : transcode);
            buffer.AppendFormat(@"productcode  :{0}" + "\r\n", string.IsNullOrEmpty(productcode) ? "" : productcode);
            buffer.AppendFormat(@"Feeitem      :{0}" + "\r\n", string.IsNullOrEmpty(feeitem)?"":feeitem);
            buffer.AppendFormat(@"bankno       :{0}" + "\r\n", string.IsNullOrEmpty(bankno)?"":bankno);
            buffer.AppendFormat(@"accbankno    :{0}" + "\r\n", string.IsNullOrEmpty(accbankno)?"":accbankno);
            buffer.AppendFormat(@"accno        :{0}" + "\r\n", string.IsNullOrEmpty(accno)?"":accno);
            buffer.AppendFormat(@"accname      :{0}" + "\r\n", string.IsNullOrEmpty(accname) ? "" : accname);
            buffer.AppendFormat(@"currency     :{0}" + "\r\n", string.IsNullOrEmpty(currency) ? "" : currency);
            buffer.AppendFormat(@"totalnum     :{0}" + "\r\n", totalnum);
            buffer.AppendFormat(@"totalmoney   :{0}" + "\r\n", totalmoney);
            buffer.AppendFormat(@"alternameflag:{0}" + "\r\n", string.IsNullOrEmpty(alternameflag)?"":alternameflag);
            buffer.AppendFormat(@"altersubcode :{0}" + "\r\n", string.IsNullOrEmpty(altersubcode) ? "" : altersubcode);
            buffer.AppendFormat(@"details      :" + "\r\n");
            // Append is used rather than AppendFormat because, as a format string, a lone brace
            // would throw a FormatException.
            buffer.Append(@"{" + "\r\n");
            // A null list prints an empty pair of braces. The result ends at the closing brace
            // with no line break after it.
            if (details != null)
            {
                foreach (BatchTrnDetailEntity detail in details)
                {
                    // Each detail's ToString output is appended unchanged, with no separator
                    // between details.
                    buffer.Append(detail.ToString());
                }
            }
            buffer.Append(@"}");
            return buffer.ToString();
        }

        /// <summary>
        /// Builds the BtosPay message in a fixed element order. Null or empty string fields are
        /// left out, and values are escaped.
        /// </summary>
        public string ToMsgString()
        {
            StringBuilder buffer = new StringBuilder();
            // The declaration names UTF-8, but the result is a .NET string, so the caller's
            // encoding decides whether the declaration holds.
            buffer.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            // Every child element inherits this default namespace. The parser below matches on the
            // unprefixed Name only.
            buffer.Append("<BtosPay xmlns=\"mellerel.tws.pay.btospay\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Null and empty strings are skipped alike, so after a round trip through
            // FromMsgString such a field comes back as null.
            if (!string.IsNullOrEmpty(subdate))
                buffer.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));
            // The output puts batno before corpno, which differs from the order the fields are
            // declared in. FromMsgString matches by name, so it accepts the elements in any order.
            if (!string.IsNullOrEmpty(batno))
                buffer.AppendFormat("<batno>{0}</batno>\r\n", SecurityElement.Escape(batno));
            if (!string.IsNullOrEmpty(corpno))
                buffer.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno));
            if (!string.IsNullOrEmpty(transcode))
                buffer.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(transcode));
            if (!string.IsNullOrEmpty(productcode))
                buffer.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(productcode));
            if (!string.IsNullOrEmpty(feeitem))
                buffer.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(feeitem));
            if (!string.IsNullOrEmpty(bankno))
                buffer.AppendFormat("<bankno>{0}</bankno>\r\n", SecurityElement.Escape(bankno));
            if (!string.IsNullOrEmpty(accbankno))
                buffer.AppendFormat("<accbankno>{0}</accbankno>\r\n", SecurityElement.Escape(accbankno));
            if (!string.IsNullOrEmpty(accno))
                buffer.AppendFormat("<accno>{0}</accno>\r\n", SecurityElement.Escape(accno));
            if (!string.IsNullOrEmpty(accname))
                buffer.AppendFormat("<accname>{0}</accname>\r\n", SecurityElement.Escape(accname));
            if (!string.IsNullOrEmpty(currency))
                buffer.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(currency));
            // Each total is left out when it is zero.
            if (totalnum != 0)
                buffer.AppendFormat("<totalnum>{0}</totalnum>\r\n", totalnum);
            // F2 with the invariant culture always gives a dot and exactly two decimals: 1234.5
            // becomes 1234.50, 7 becomes 7.00 and 1.239 becomes 1.24. Negative amounts are also
            // written, since only zero is skipped.
            if (totalmoney != 0)
                buffer.AppendFormat("<totalmoney>{0}</totalmoney>\r\n", totalmoney.ToString("F2", CultureInfo.InvariantCulture));
            if (!string.IsNullOrEmpty(alternameflag))
                buffer.AppendFormat("<alternameflag>{0}</alternameflag>\r\n", SecurityElement.Escape(alternameflag));
            if (!string.IsNullOrEmpty(altersubcode))
                buffer.AppendFormat("<altersubcode>{0}</altersubcode>\r\n", SecurityElement.Escape(altersubcode));
            // The details wrapper appears only for a non-null, non-empty list. An empty list and
            // null therefore read back alike, because FromMsgString then never sets details and it
            // stays null.
            if (details != null && details.Count > 0)
            {
                // AppendLine ends with Environment.NewLine, while the other elements end with an
                // explicit CRLF. The two are identical only where the platform newline is CRLF.
                buffer.AppendLine("<details>");
                foreach (BatchTrnDetailEntity entity in details)
                {
                    // Each detail's markup comes entirely from its own ToMsgString and is appended
                    // unchanged, with nothing added in between.
                    buffer.Append(entity.ToMsgString());
                }
                buffer.AppendLine("</details>");
            }
            buffer.Append("</BtosPay>");
            return buffer.ToString();
        }

        /// <summary>
        /// 将报文字符串转换为报文实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public ITransEntity FromMsgString(string msg)
        {
            validate = true;

            // On this new object, fields absent from msg keep their defaults: null for the strings
            // and for details, and 0 for totalnum and totalmoney.
            BtosPayEntity entity = new BtosPayEntity();
            // The reader works out the encoding from these bytes and any declaration in msg, so
            // the two have to agree.
            byte[] bytes = StrUtil.StrToBytes(msg);
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (XmlTextReader reader = new XmlTextReader(ms))
                {
                    // A DOCTYPE makes the reader throw rather than process it. With no resolver
                    // set, no external resource is fetched.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    // The loop advances through the XmlUtil wrapper built on this reader, but it
                    // inspects the reader's own NodeType, Depth and Name.
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        // Only direct children of the root at depth 1 are considered. Detail
                        // elements nested inside details sit at depth 2 or deeper and are left to
                        // ParseDetailList, and unknown names are ignored.
                        if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1)
                        {
                            // If an element name occurs twice, the later value overwrites the
                            // earlier one. Entities such as &amp; come back as plain characters.
                            if (reader.Name == "subdate")
                            {
                                entity.subdate = reader.ReadElementContentAsString();
                                continue;
                            }


                            if (reader.Name == "batno")
                            {
                                entity.batno = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "corpno")
                            {
                                entity.corpno = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "transcode")
                            {
                                entity.transcode=reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "productcode")
                            {
                                entity.productcode = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "feeitem")
                            {
                                entity.feeitem = reader.ReadElementContentAsString();
                                continue;
                            }
                            if (reader.Name == "bankno")
                            {
                                entity.bankno = reader.ReadElementContentAsString();
                                continue;
                            }
                            if(reader.Name=="accbankno")
                            {
                                entity.accbankno = reader.ReadElementContentAsString();
                                continue;
                            }
                            if(reader.Name=="accno")
                            {
                                entity.accno = reader.ReadElementContentAsString();
                                continue;
                            }
                            if(reader.Name=="accname")
                            {
                                entity.accname = reader.ReadElementContentAsString();
                                continue;
                            }
                            if(reader.Name=="currency")
                            {
                                entity.currency = reader.ReadElementContentAsString();
                                continue;
                            }
                            if(reader.Name=="totalnum")
                            {
                                // This parses with XML Schema rules, not the current culture. Text
                                // such as 3 works, while 3.0, an empty element or a number beyond
                                // the int range makes the call throw, and the exception leaves the
                                // method.
                                entity.totalnum=reader.ReadElementContentAsInt();
                                continue;
                            }
                            if(reader.Name=="totalmoney")
                            {
                                // Decimal content also follows XML Schema rules. The 1234.50
                                // written by ToMsgString reads back as the same value, while
                                // 1,234.50 or an empty element makes the call throw.
                                entity.totalmoney = reader.ReadElementContentAsDecimal();
                                continue;
                            }
                            if (reader.Name == "alternameflag")
                            {
                                entity.alternameflag = reader.ReadElementContentAsString();
                                continue;
                            }
                            if(reader.Name=="altersubcode")
                            {
                                entity.altersubcode = reader.ReadElementContentAsString();
                                continue;
                            }

                            if (reader.Name == "details")
                            {
                                // ReadSubtree returns a reader limited to the details element and
                                // its descendants, which ParseDetailList uses to build the list.
                                // This branch has no continue, but it is the last check, so the
                                // loop moves on the same way.
                                XmlReader elementReader = reader.ReadSubtree();
                                entity.details = BatchTrnDetailEntity.ParseDetailList(elementReader);
                            }

                        }
                    }
                }
            }

            // A malformed message or an unconvertible number reaches the caller as an exception
            // instead of a partly filled entity.
            return entity;
        }

        
    }
}
