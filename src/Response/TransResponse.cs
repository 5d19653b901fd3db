/*
 * Serves as the base reply type. It holds the raw message and the fields every reply shares, and
 * it parses status, procode and remark from the root element's direct children. Derived replies
 * override ParseFromString and read these three fields themselves, without calling this version.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;

#endregion

namespace IxroTra.Response
{
    public class TransResponse
    {
        #region Attributes

        #region Public Attributes
        /// <summary>
        /// Public field set from whatever message ParseFromString receives, null included; ToString
        /// returns it.
        /// </summary>
        public string orignalMsg;

        public string status { get; set; }

        public string procode { get; set; }

        public string remark { get; set; }

        public bool bodyEncrypt { get; set; }

        public string signature { get; set; }

        public bool bodyZip { get; set; }
        #endregion
        #endregion
        
        #region Functions

        #region Public Functions

        public virtual void ParseFromString(String msg)
        {
            // Assigned before the emptiness check, so even a null or empty message replaces the
            // previously stored text.
            orignalMsg = msg;

            // A null or empty message skips parsing, leaving status, procode and remark as they
            // were.
            if (!string.IsNullOrEmpty(orignalMsg))
            {
                byte[] data = StrUtil.StrToBytes(msg);

                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (XmlTextReader reader = new XmlTextReader(ms))
                    {
                        // A DOCTYPE makes the reader throw instead of being processed.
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
                            }
                        }
                    }
                }
            }
        }
        public override string ToString()
        {
            // Maps null to an empty string so callers never receive null; before any parse,
            // ToString returns an empty string.
            return string.IsNullOrEmpty(orignalMsg) ? "" : orignalMsg;
        }

        #endregion

        #endregion
    }
}
