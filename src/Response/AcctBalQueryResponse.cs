/*
 * Parses a balance-query reply from raw XML text into the shared status fields plus a currency and
 * a balance amount. Only the root element's direct children are examined. They are matched by name
 * in any order, and unknown elements are ignored. The parse replaces the base version instead of
 * extending it, so it reads status, procode and remark itself. Elements that are absent leave
 * their properties unchanged.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;

#endregion

namespace IxroTra.Response
{
    public class AcctBalQueryResponse:TransResponse
    {
        #region Attributes

        #region Public Attributes

        public string currency { get; set; }

        /// <summary>
        /// Read as a decimal, so "12.50" becomes 12.50m, while non-numeric text such as "abc" makes
        /// the typed read throw and stops the parse.
        /// </summary>
        public decimal balmoney { get; set; }

        #endregion

        #endregion


        #region Functions

        #region Public Functions

        public override void ParseFromString(String msg)
        {
            // Stored before any parsing so ToString still returns the raw reply even if a later
            // read throws.
            orignalMsg = msg;

            byte[] data = StrUtil.StrToBytes(msg);

            using (MemoryStream ms = new MemoryStream(data))
            {
                using (XmlTextReader reader = new XmlTextReader(ms))
                {
                    // A reply carrying a DOCTYPE makes the reader throw instead of being
                    // processed.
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
                            else
                            {
                                // These are two separate ifs. Once currency is consumed the reader
                                // has moved on, and the balmoney check then tests whatever node it
                                // now sits on.
                                if (reader.Name == "currency")
                                {
                                    currency = reader.ReadElementContentAsString();
                                }
                                if (reader.Name == "balmoney")
                                {
                                    balmoney = reader.ReadElementContentAsDecimal();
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
