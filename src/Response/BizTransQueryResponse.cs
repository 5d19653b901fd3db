/*
 * Parses a business-transaction query reply whose fields sit on two levels of the XML. The root's
 * direct children supply the reply status, the remark and the req* fields. Elements one level
 * deeper, under any depth-1 element whatever its name, supply procode, the o* fields, the payer
 * and payee fields, dates, counts, amounts, a second status and remark, and the detail list. The
 * same name can therefore land in different properties by depth: status at depth 1 goes to status,
 * at depth 2 to status2. BizTransResponseDetail.ParseDetailList builds the detail list from the
 * details subtree.
 */
#region Using Directives

using System.Collections.Generic;
using System.IO;
using System.Xml;

#endregion

namespace IxroTra.Response
{
    public class BizTransQueryResponse : TransResponse
    {
        #region Attributes

        #region Public Attributes

        /// <summary>
        /// Filled from the depth-1 reqmsgtype element; the whole req* group comes from the root's
        /// direct children.
        /// </summary>
        public string reqmsgtype { get; set; }

        public string reqversion { get; set; }

        public string reqsubnode { get; set; }

        public string reqmsgno { get; set; }

        /// <summary>
        /// The o* group, omsgtype through otransno, is read from depth-2 elements, not from the
        /// root's direct children.
        /// </summary>
        public string omsgtype { get; set; }

        public string oversion { get; set; }

        public string osubnode { get; set; }

        public string omsgno { get; set; }

        public string osubdate { get; set; }

        /// <summary>
        /// Read with ReadElementContentAsInt, so non-integer text throws and aborts the parse.
        /// </summary>
        public int otransno { get; set; }

        public string paybankno { get; set; }

        public string payaccno { get; set; }

        public string payaccname { get; set; }

        public string acpbankno { get; set; }

        public string acpaccno { get; set; }

        public string acpaccname { get; set; }

        public string chkdate { get; set; }

        public string setwrkdate { get; set; }

        public string netno { get; set; }

        /// <summary>
        /// totalnum and trnnum are ints, and totalmoney and trnmoney are decimals. All four come
        /// from depth-2 elements, and none is checked against the others or against detaillist.
        /// </summary>
        public int totalnum { get; set; }

        public decimal totalmoney { get; set; }

        public int trnnum { get; set; }

        public decimal trnmoney { get; set; }

        /// <summary>
        /// Set only when a depth-2 details element is met; otherwise it stays null.
        /// </summary>
        public List<BizTransResponseDetail> detaillist { get; set; }

        /// <summary>
        /// Holds a status element found at depth 2, kept apart from the root-level status so
        /// neither overwrites the other. remark2 works the same way for remark.
        /// </summary>
        public string status2 { get; set; }

        public string remark2 { get; set; }
        #endregion

        #endregion

        #region Functions

        #region Public Functions

        /// <summary>
        /// Replaces the base parse and reads status and remark itself, but procode is taken only
        /// from depth 2, so a procode directly under the root is ignored.
        /// </summary>
        public override void ParseFromString(string msg)
        {
            // Stored before parsing so ToString returns the raw text even if a later typed read
            // throws.
            orignalMsg = msg;

            byte[] data = StrUtil.StrToBytes(msg);

            using (MemoryStream ms = new MemoryStream(data))
            {
                using (XmlTextReader reader = new XmlTextReader(ms))
                {
                    // A DOCTYPE in the reply makes the reader throw.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1)
                        {
                            if (reader.Name == "status")
                            {
                                status = reader.ReadElementContentAsString();
                                // continue skips the depth-2 block for this pass, so the node the
                                // read left the reader on is not tested against the depth-2 names
                                // in this iteration.
                                continue;
                                
                            }
                            else if (reader.Name == "remark")
                            {
                                remark = reader.ReadElementContentAsString();
                                continue;
                                
                            }
                            else if (reader.Name == "reqmsgtype")
                            {
                                reqmsgtype = reader.ReadElementContentAsString();
                                continue;
                                
                            }
                            else if (reader.Name == "reqversion")
                            {
                                reqversion = reader.ReadElementContentAsString();
                                continue;
                                
                            }
                            else if (reader.Name == "reqsubnode")
                            {
                                reqsubnode = reader.ReadElementContentAsString();
                                continue;
                                
                            }
                            else if (reader.Name == "reqmsgno")
                            {
                                reqmsgno = reader.ReadElementContentAsString();
                                continue;
                                
                            }

                        }
                        //多层
                        if (reader.NodeType == XmlNodeType.Element && reader.Depth == 2)
                        {
                            if (reader.Name == "procode")
                            {
                                procode = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "omsgtype")
                            {
                                omsgtype = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "oversion")
                            {
                                oversion = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "osubnode")
                            {
                                osubnode = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "omsgno")
                            {
                                omsgno = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "osubdate")
                            {
                                osubdate = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "otransno")
                            {
                                otransno = reader.ReadElementContentAsInt();
                            }
                            else if (reader.Name == "paybankno")
                            {
                                paybankno = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "payaccno")
                            {
                                payaccno = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "payaccname")
                            {
                                payaccname = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "acpbankno")
                            {
                                acpbankno = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "acpaccno")
                            {
                                acpaccno = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "acpaccname")
                            {
                                acpaccname = reader.ReadElementContentAsString();
                            }
                            else
                            {
                                // From here the checks are separate ifs. After one element is
                                // consumed, the next check sees the node the reader moved to, so
                                // elements that directly follow one another in this order can be
                                // taken in the same pass.
                                if (reader.Name == "chkdate")
                                {
                                    chkdate = reader.ReadElementContentAsString();
                                }
                                if (reader.Name == "setwrkdate")
                                {
                                    setwrkdate = reader.ReadElementContentAsString();
                                }
                                if (reader.Name == "netno")
                                {
                                    netno = reader.ReadElementContentAsString();
                                }
                                if (reader.Name == "totalnum")
                                {
                                    totalnum = reader.ReadElementContentAsInt();
                                }
                                if (reader.Name == "totalmoney")
                                {
                                    totalmoney = reader.ReadElementContentAsDecimal();
                                }
                                if (reader.Name == "trnnum")
                                {
                                    trnnum = reader.ReadElementContentAsInt();
                                }
                                if (reader.Name == "trnmoney")
                                {
                                    trnmoney = reader.ReadElementContentAsDecimal();
                                }
                                if (reader.Name == "details")
                                {
                                    // The subtree reader confines the helper to the details
                                    // element and its descendants.
                                    detaillist = BizTransResponseDetail.ParseDetailList(reader.ReadSubtree());
                                }
                                // This if starts a new chain, so a depth-2 status goes to status2
                                // and a depth-2 remark to remark2, leaving the root-level values
                                // intact.
                                if (reader.Name == "status")
                                {
                                    status2 = reader.ReadElementContentAsString();
                                }
                                else if (reader.Name == "remark")
                                {
                                    remark2 = reader.ReadElementContentAsString();
                                }
                            }
                        }
                    }
                }
            }

        }

        #endregion

        #endregion
    }
}
