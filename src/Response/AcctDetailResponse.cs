/*
 * Parses an account-movement reply into the common status fields, a total count and a list of
 * movements taken from a nested details element. The root's direct children are matched by name.
 * For details, the reader's subtree is passed to AcctDetailDetail.ParseDetailList, which builds
 * the list. totalnum is stored as received and is never compared with the number of parsed
 * movements.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;

#endregion

namespace IxroTra.Response
{
    public class AcctDetailResponse:TransResponse
    {
        #region Attributes

        #region Public Attributes

        /// <summary>
        /// Parsed as an int from the totalnum element; non-integer text makes the parse throw.
        /// </summary>
        public int totalnum { get; set; }

        /// <summary>
        /// The parsed movements. It stays null when the reply has no "details" element.
        /// </summary>
        public System.Collections.Generic.List<AcctDetailDetail> details { get; set; }

        #endregion

        #endregion

        #region Functions

        #region Public Functions

        public override void ParseFromString(String msg)
        {
            // Kept before parsing so ToString can return the raw text even when a read fails.
            orignalMsg = msg;

            byte[] data = StrUtil.StrToBytes(msg);

            using (MemoryStream ms = new MemoryStream(data))
            {
                using (XmlTextReader reader = new XmlTextReader(ms))
                {
                    // A DOCTYPE in the reply makes the reader throw rather than be processed.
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
                            else if (reader.Name == "totalnum")
                            {
                                totalnum = reader.ReadElementContentAsInt();
                            }
                            else if (reader.Name == "details")
                            {
                                // ReadSubtree limits the helper to the details element and its
                                // descendants. A second details element would replace the list
                                // rather than add to it.
                                details = AcctDetailDetail.ParseDetailList(reader.ReadSubtree());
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
