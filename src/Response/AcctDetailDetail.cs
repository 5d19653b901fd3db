/*
 * Holds one account movement and builds a list of them from an XML fragment. ParseDetailList walks
 * the reader it is given. For each element named "detail" it finds at any depth, it opens a
 * subtree reader and fills a new object from that element's children by name. Children it does not
 * recognise are skipped. A missing child leaves its property at the default, null for strings and
 * 0 for numbers. Objects are added in document order, so two detail elements give a two-item list.
 */
#region Using Directives

using System.Collections.Generic;
using System.Xml;

#endregion

namespace IxroTra.Response
{
    public class AcctDetailDetail
    {
        #region Attributes

        #region Public Attributes
        public string wrkdate { get; set; }

	    /// <summary>
	    /// Parsed as an integer; text that is not a valid int makes the read throw, which aborts
	    /// building the whole list.
	    /// </summary>
	    public int lstno { get; set; }

	    public string chgtime { get; set; }

	    public string acctno { get; set; }

	    public string chgtype { get; set; }

	    public string currency { get; set; }

	    /// <summary>
	    /// chgmoney and avlmoney are read as decimals, so non-numeric text in either one throws.
	    /// </summary>
	    public decimal chgmoney { get; set; }

	    public decimal avlmoney { get; set; }

	    public string reftrn { get; set; }

        #endregion

        #endregion

        #region Functions

        #region Public Functions

        /// <summary>
        /// The caller hands in a subtree reader over the details element. The returned list is
        /// empty, not null, when no detail element appears inside it.
        /// </summary>
        public static List<AcctDetailDetail> ParseDetailList(XmlReader subreader)
        {
            List<AcctDetailDetail> details = new List<AcctDetailDetail>();
            while (subreader.Read())
            {
                if (subreader.NodeType == XmlNodeType.Element && subreader.Name == "detail")
                {
                    AcctDetailDetail cell = new AcctDetailDetail();
                    // The outer reader is not moved again until this inner reader has been read to
                    // its end, because XmlReader forbids moving the parent while a subtree reader
                    // is in use.
                    XmlReader sub = subreader.ReadSubtree();
                    XmlUtil nodes = new XmlUtil(sub);
                    while (nodes.Read())
                    {
                        if (sub.NodeType == XmlNodeType.Element)
                        {
                            if (sub.Name == "wrkdate")
                            {
                                cell.wrkdate = sub.ReadElementContentAsString();
                            }
                            else if (sub.Name == "lstno")
                            {
                                cell.lstno = sub.ReadElementContentAsInt();
                            }
                            else if (sub.Name == "chgtime")
                            {
                                cell.chgtime = sub.ReadElementContentAsString();
                            }
                            else if (sub.Name == "acctno")
                            {
                                cell.acctno = sub.ReadElementContentAsString();
                            }
                            else if (sub.Name == "chgtype")
                            {
                                cell.chgtype = sub.ReadElementContentAsString();
                            }
                            else if (sub.Name == "currency")
                            {
                                cell.currency = sub.ReadElementContentAsString();
                            }
                            else if (sub.Name == "chgmoney")
                            {
                                cell.chgmoney = sub.ReadElementContentAsDecimal();
                            }
                            else if (sub.Name == "avlmoney")
                            {
                                cell.avlmoney = sub.ReadElementContentAsDecimal();
                            }
                            else if (sub.Name == "reftrn")
                            {
                                cell.reftrn = sub.ReadElementContentAsString();
                            } 
                        }
                    }
                    // Added only after the inner loop ends, so each object carries every field
                    // found inside its own detail element.
                    details.Add(cell);
                }
            }
            return details;
        }
        #endregion

        #endregion
    }
}
