/*
 * Holds the fields of one SingleAcp message as settable strings, a decimal amount and a flag, and
 * converts between that object and XML text. ToMsgString writes a SingleAcp root in a fixed
 * namespace, with one escaped child element for each non-empty field. FromMsgString reads such
 * text back by matching child names at depth one into a fresh instance, which it returns as
 * ITransEntity. ToString gives a plain dump with one line per field. The only state the methods
 * share is the validate flag, which FromMsgString sets on the instance it is called on.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Security;

namespace IxroTra.Entity {
public class SingleAcpEntity: ITransEntity {
	public SingleAcpEntity() { }

	public string subdate { get; set; }

	public string outid { get; set; }

	public string corpno { get; set; }

	public string transcode { get; set; }

	public string productcode { get; set; }

	public string feeitem { get; set; }

	public string paybankno { get; set; }
	public string payaccbankno { get; set; }

	public string payaccno { get; set; }

	public string payaccname { get; set; }

	public string acpbankno { get; set; }
	public string acpaccbankno { get; set; }

	public string acpaccno { get; set; }

	public string acpaccname { get; set; }

	public string currency { get; set; }

	/// <summary>
	/// Written to XML with two decimals and left out of the XML entirely when it is 0, so reading a
	/// message without paymoney leaves it 0.
	/// </summary>
	public decimal paymoney { get; set; }


	public string memo { get; set; }

	public string alternameflag { get; set; }

	public string alteredname { get; set; }

	/// <summary>
	/// ToString and ToMsgString never write this flag and it is never read from XML; FromMsgString
	/// sets it to true on the instance it is called on, not on the entity it returns.
	/// </summary>
	public bool validate { get; set; }

	public string contractno { get; set; }

	/// <summary>
	/// Produces one "name:value" line per field, each ending in CRLF, and shows null as empty;
	/// validate is left out and paymoney uses the current culture's default decimal format.
	/// </summary>
	public override string ToString() {
		StringBuilder sb =
			new StringBuilder();

		sb.AppendFormat("SinglePayEntity:\r\n");
		sb.AppendFormat("subdate      :{0}\r\n", (String.IsNullOrEmpty(subdate) ? "" : this.subdate));
		sb.AppendFormat("outid        :{0}\r\n", (String.IsNullOrEmpty(outid) ? "" : this.outid));
		sb.AppendFormat("corpno       :{0}\r\n", (String.IsNullOrEmpty(corpno) ? "" : this.corpno));
		sb.AppendFormat("transcode    :{0}\r\n", (String.IsNullOrEmpty(transcode) ? "" : this.transcode));
		sb.AppendFormat("productcode  :{0}\r\n", (String.IsNullOrEmpty(productcode) ? "" : this.productcode));
		sb.AppendFormat("feeitem      :{0}\r\n", (String.IsNullOrEmpty(feeitem) ? "" : this.feeitem));
		sb.AppendFormat("paybankno    :{0}\r\n", (String.IsNullOrEmpty(paybankno) ? "" : this.paybankno));
		sb.AppendFormat("payaccbankno :{0}\r\n", (String.IsNullOrEmpty(payaccbankno) ? "" : this.payaccbankno));
		sb.AppendFormat("payaccno     :{0}\r\n", (String.IsNullOrEmpty(payaccno) ? "" : this.payaccno));
		sb.AppendFormat("payaccname   :{0}\r\n", (String.IsNullOrEmpty(payaccname) ? "" : this.payaccname));
		sb.AppendFormat("acpbankno    :{0}\r\n", (String.IsNullOrEmpty(acpbankno) ? "" : this.acpbankno));
		sb.AppendFormat("acpaccbankno :{0}\r\n", (String.IsNullOrEmpty(acpaccbankno) ? "" : this.acpaccbankno));
		sb.AppendFormat("acpaccno     :{0}\r\n", (String.IsNullOrEmpty(acpaccno) ? "" : this.acpaccno));
		sb.AppendFormat("acpaccname   :{0}\r\n", (String.IsNullOrEmpty(acpaccname) ? "" : this.acpaccname));
		sb.AppendFormat("currency     :{0}\r\n", (String.IsNullOrEmpty(currency) ? "" : this.currency));
		sb.AppendFormat("paymoney     :{0}\r\n", this.paymoney);
		sb.AppendFormat("contractno   :{0}\r\n", (String.IsNullOrEmpty(contractno) ? "" : this.contractno));
		sb.AppendFormat("memo         :{0}\r\n", (String.IsNullOrEmpty(memo) ? "" : this.memo));
		sb.AppendFormat("alternameflag:{0}\r\n", (String.IsNullOrEmpty(alternameflag) ? "" : this.alternameflag));
		sb.AppendFormat("alteredname  :{0}\r\n", (String.IsNullOrEmpty(alteredname) ? "" : this.alteredname));

		return sb.ToString();
	}

	/// <summary>
	/// Builds the XML by string concatenation, so each value passes through SecurityElement.Escape,
	/// which replaces &lt;, &gt;, &amp;, double quote and apostrophe with entities; a memo of
	/// A&amp;B is written as A&amp;amp;B. Null or empty fields produce no element at all, so a
	/// default instance yields only the declaration and an empty root.
	/// </summary>
	public String ToMsgString() {
		StringBuilder sb = new StringBuilder();

		sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
		sb.Append("<SingleAcp xmlns=\"mellerel.tws.pay.singleacp\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");

		if (!String.IsNullOrEmpty(this.subdate)) {
			sb.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
		}
		if (!String.IsNullOrEmpty(this.outid)) {
			sb.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));
		}
		if (!String.IsNullOrEmpty(this.corpno)) {
			sb.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno));
		}
		if (!String.IsNullOrEmpty(this.transcode)) {
			sb.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(this.transcode));
		}
		if (!String.IsNullOrEmpty(this.productcode)) {
			sb.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(this.productcode));
		}
		if (!String.IsNullOrEmpty(this.feeitem)) {
			sb.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(this.feeitem));
		}
		// This places the acp fields before the pay fields, unlike the ToString listing;
		// FromMsgString matches children by name, so the order does not affect reading.
		if (!String.IsNullOrEmpty(this.acpbankno)) {
			sb.AppendFormat("<acpbankno>{0}</acpbankno>\r\n", SecurityElement.Escape(this.acpbankno));
		}
		if (!String.IsNullOrEmpty(this.acpaccbankno)) {
			sb.AppendFormat("<acpaccbankno>{0}</acpaccbankno>\r\n", SecurityElement.Escape(this.acpaccbankno));
		}
		if (!String.IsNullOrEmpty(this.acpaccno)) {
			sb.AppendFormat("<acpaccno>{0}</acpaccno>\r\n", SecurityElement.Escape(this.acpaccno));
		}
		if (!String.IsNullOrEmpty(this.acpaccname)) {
			sb.AppendFormat("<acpaccname>{0}</acpaccname>\r\n", SecurityElement.Escape(this.acpaccname));
		}
		if (!String.IsNullOrEmpty(this.paybankno)) {
			sb.AppendFormat("<paybankno>{0}</paybankno>\r\n", SecurityElement.Escape(this.paybankno));
		}
		if (!String.IsNullOrEmpty(this.payaccbankno)) {
			sb.AppendFormat("<payaccbankno>{0}</payaccbankno>\r\n", SecurityElement.Escape(this.payaccbankno));
		}
		if (!String.IsNullOrEmpty(this.payaccno)) {
			sb.AppendFormat("<payaccno>{0}</payaccno>\r\n", SecurityElement.Escape(this.payaccno));
		}
		if (!String.IsNullOrEmpty(this.payaccname)) {
			sb.AppendFormat("<payaccname>{0}</payaccname>\r\n", SecurityElement.Escape(this.payaccname));
		}
		if (!String.IsNullOrEmpty(this.currency)) {
			sb.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(this.currency));
		}
		// Only zero is skipped, so negative amounts are still written; F2 with the invariant
		// culture gives a dot and exactly two decimals, so 1234.5 becomes 1234.50 and 3 becomes
		// 3.00.
		if (this.paymoney != 0) {
			sb.AppendFormat("<paymoney>{0}</paymoney>\r\n", this.paymoney.ToString("F2", CultureInfo.InvariantCulture));
		}
		if (!String.IsNullOrEmpty(this.contractno)) {
			sb.AppendFormat("<contractno>{0}</contractno>\r\n", SecurityElement.Escape(this.contractno));
		}
		if (!String.IsNullOrEmpty(this.memo)) {
			sb.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(this.memo));
		}
		if (!String.IsNullOrEmpty(this.alternameflag)) {
			sb.AppendFormat("<alternameflag>{0}</alternameflag>\r\n", SecurityElement.Escape(this.alternameflag));
		}
		if (!String.IsNullOrEmpty(this.alteredname)) {
			sb.AppendFormat("<alteredname>{0}</alteredname>\r\n", SecurityElement.Escape(this.alteredname));
		}
		sb.Append("</SingleAcp>");
		return sb.ToString();
	}

	/// <summary>
	/// Parses msg into a new entity and leaves this instance's fields untouched; elements absent
	/// from the message stay null, or 0 for paymoney, and a repeated element overwrites the earlier
	/// value.
	/// </summary>
	public ITransEntity FromMsgString(String msg) {
		validate =
			true;

		SingleAcpEntity entity =
			new SingleAcpEntity();

		byte[] buffer =
			StrUtil.StrToBytes(msg);

		using (MemoryStream ms = new MemoryStream(buffer)) {
			using (XmlTextReader reader = new XmlTextReader(ms)) {
				// With the resolver cleared and DTDs prohibited, a message containing a DOCTYPE
				// throws XmlException during reading instead of loading outside definitions.
				reader.XmlResolver = null;
				reader.DtdProcessing = DtdProcessing.Prohibit;
				XmlUtil nodes = new XmlUtil(reader);
				// The loop advances through XmlUtil wrapping the same reader, while the checks
				// below look at the reader's own current node.
				while (nodes.Read()) {
					// Depth 1 limits matching to direct children of the root; the root's name and
					// namespace are not checked, and Name includes any prefix, so a prefixed child
					// matches none of the names below.
					if (((reader.NodeType == XmlNodeType.Element)
						&& (reader.Depth == 1))) {
						if (reader.Name == "subdate") {
							// ReadElementContentAsString consumes through the end tag and leaves
							// the reader on the node after it, so continue goes back to the loop's
							// next Read from that position.
							entity.subdate = reader.ReadElementContentAsString();
							continue;
						} else if (reader.Name == "outid") {
							entity.outid = reader.ReadElementContentAsString();
							continue;
						} else if (reader.Name == "corpno") {
							entity.corpno = reader.ReadElementContentAsString();
						}
						// These are separate ifs, not else-ifs, so after one element is read the
						// later checks test whichever node the reader now sits on, and a sibling
						// that follows directly can be read in the same pass.
						if (reader.Name == "transcode") {
							entity.transcode = reader.ReadElementContentAsString();
						}
						if (reader.Name == "productcode") {
							entity.productcode = reader.ReadElementContentAsString();
						}
						if (reader.Name == "feeitem") {
							entity.feeitem = reader.ReadElementContentAsString();
						}
						if (reader.Name == "paybankno") {
							entity.paybankno = reader.ReadElementContentAsString();
						}
						if (reader.Name == "payaccbankno") {
							entity.payaccbankno = reader.ReadElementContentAsString();
						}
						if (reader.Name == "payaccno") {
							entity.payaccno = reader.ReadElementContentAsString();
						}
						if (reader.Name == "payaccname") {
							entity.payaccname = reader.ReadElementContentAsString();
						}
						if (reader.Name == "acpbankno") {
							entity.acpbankno = reader.ReadElementContentAsString();
						}
						if (reader.Name == "acpaccbankno") {
							entity.acpaccbankno = reader.ReadElementContentAsString();
						}
						if (reader.Name == "acpaccno") {
							entity.acpaccno = reader.ReadElementContentAsString();
						}
						if (reader.Name == "acpaccname") {
							entity.acpaccname = reader.ReadElementContentAsString();
						}
						if (reader.Name == "currency") {
							entity.currency = reader.ReadElementContentAsString();
						}
						if (reader.Name == "paymoney") {
							// The text must be in XmlConvert decimal form, such as 12.30; content
							// such as 1,000.00 or an empty element throws out of this method
							// rather than leaving paymoney at 0.
							entity.paymoney = reader.ReadElementContentAsDecimal();
						}
						if (reader.Name == "contractno") {
							entity.contractno = reader.ReadElementContentAsString();
						}
						if (reader.Name == "memo") {
							entity.memo = reader.ReadElementContentAsString();
						}
						if (reader.Name == "alternameflag") {
							entity.alternameflag = reader.ReadElementContentAsString();
						}
						if (reader.Name == "alteredname") {
							entity.alteredname = reader.ReadElementContentAsString();
						}
					}
				}

				// Returned from inside both using blocks, which dispose the reader and then the
				// stream as the method exits.
				return entity;
			}
		}
	}
}
}
