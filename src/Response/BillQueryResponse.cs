/*
 * Parses a bill-query reply into the shared status fields plus a customer name, a currency, a bill
 * amount and a fee amount. Only the root element's direct children are matched, by name and in any
 * order. Other elements are ignored, and absent ones leave their properties unchanged. Both
 * amounts are read as decimals, so non-numeric text in either makes the parse throw.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;

#endregion

namespace IxroTra.Response
{
    public class BillQueryResponse:TransResponse
    {
        #region Attributes

        #region Public Attributes

        public string custname { get; set; }

        public string currency { get; set; }

        public decimal billmoney { get; set; }

        /// <summary>
        /// Filled from a feemoney element and kept apart from billmoney; neither value is derived
        /// from the other.
        /// </summary>
        public decimal feemoney { get; set; }

        #endregion

        #endregion

        #region Functions

        #region Public Functions

        public override void ParseFromString(String msg)
        {
            // Saved first so the raw reply is kept for ToString even if a later read fails.
            orignalMsg = msg;

            byte[] data = StrUtil.StrToBytes(msg);

            using (MemoryStream ms = new MemoryStream(data))
            {
                using (XmlTextReader reader = new XmlTextReader(ms))
                {
                    // DTD processing is prohibited, so a reply that carries a DOCTYPE throws.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(reader);
                    while (nodes.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Depth == 1)
                        {
                            if (reader.Name == "status")
                            {
                                status = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "procode")
                            {
                                procode = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "remark")
                            {
                                remark = reader.ReadElementContentAsString();
                            }
                            else if (reader.Name == "custname")
                            {
                                custname = reader.ReadElementContentAsString();
                            }
                            else
                            {
                                // These are separate ifs rather than an else-if chain. Once one
                                // element is read the reader has moved on, and the next check
                                // tests the name of that new node. So currency, billmoney and
                                // feemoney, when they directly follow one another in this order,
                                // can all be taken in one pass.
                                if (reader.Name == "currency")
                                {
                                    currency = reader.ReadElementContentAsString();
                                }
                                if (reader.Name == "billmoney")
                                {
                                    billmoney = reader.ReadElementContentAsDecimal();
                                }
                                if (reader.Name == "feemoney")
                                {
                                    feemoney = reader.ReadElementContentAsDecimal();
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
