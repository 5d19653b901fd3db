/*
 * Holds one fund transfer application and turns it into, and back from, an XML message whose root
 * is FundProcApply with one child element per field. ToMsgString writes a string field only when
 * it is non-empty, an int field only when it is non-zero, and paymoney in every case.
 * FromMsgString reads the root's direct children into a new instance, so any field left out comes
 * back as null or 0. ToString gives a plain name = value listing that nothing in this class
 * parses. MsgReceiver reaches the parser through ITransEntity.FromMsgString once a body is
 * decoded.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace IxroTra.Entity
{
	/// <summary>
	/// The properties store whatever they are given, with no checks: null, empty strings, zero and
	/// negative amounts all pass straight through to ToMsgString.
	/// </summary>
	public class FundProcApplyEntity : ITransEntity
	{
		string _subdate; 
		/// <summary>
		/// Being an int, 0 doubles as "not set": ToMsgString leaves the element out and ToString
		/// shows a blank value.
		/// </summary>
		int _transno; 
		string _corpno; 
		string _fundtype; 
		string _reftranstype; 
		string _reftrnid; 
		string _wrkdate; 
		/// <summary>
		/// Left out of the message when it is 0, like transno, but ToString prints 0 here rather
		/// than a blank.
		/// </summary>
		int _netno; 
		string _paybankno; 
		string _payaccbankno; 
		string _payaccno; 
		string _payaccname; 
		string _acpbankno; 
		string _acpaccbankno; 
		string _acpaccno; 
		string _acpaccname; 
		string _currency; 
		/// <summary>
		/// The only field that ToMsgString always writes, so an unset amount goes out as 0.00.
		/// </summary>
		decimal _paymoney; 
		string _rectype; 
		string _trigtype; 
		string _trigsetwrkdate; 
		/// <summary>
		/// Handled like netno: omitted from the message at 0, printed as 0 by ToString.
		/// </summary>
		int _trignetno; 
		string _memo; 


		/// <summary>
		/// 委托日期
		/// </summary>
		public string subdate
		{
			get { return _subdate; }
			set { _subdate = value; }

		} 

		/// <summary>
		/// 流水号
		/// </summary>
		public int transno
		{
			get { return _transno; }
			set { _transno = value; }

		} 

		/// <summary>
		/// CorpNo
		/// </summary>
		public string corpno
		{
			get { return _corpno; }
			set { _corpno = value; }

		} 

		/// <summary>
		/// 资金调拨类型
		/// </summary>
		public string fundtype
		{
			get { return _fundtype; }
			set { _fundtype = value; }

		} 

		/// <summary>
		/// 原交易业务类型
		/// </summary>
		public string reftranstype
		{
			get { return _reftranstype; }
			set { _reftranstype = value; }

		} 

		/// <summary>
		/// 原交易流水号
		/// </summary>
		public string reftrnid
		{
			get { return _reftrnid; }
			set { _reftrnid = value; }

		} 

		/// <summary>
		/// 委托工作日
		/// </summary>
		public string wrkdate
		{
			get { return _wrkdate; }
			set { _wrkdate = value; }

		} 

		/// <summary>
		/// 报盘批号
		/// </summary>
		public int netno
		{
			get { return _netno; }
			set { _netno = value; }

		} 

		/// <summary>
		/// 付款人银行号
		/// </summary>
		public string paybankno
		{
			get { return _paybankno; }
			set { _paybankno = value; }

		} 

		/// <summary>
		/// 付款人银行账号
		/// </summary>
		public string payaccbankno
		{
			get { return _payaccbankno; }
			set { _payaccbankno = value; }

		} 

		/// <summary>
		/// 付款人子账号
		/// </summary>
		public string payaccno
		{
			get { return _payaccno; }
			set { _payaccno = value; }

		} 

		/// <summary>
		/// 付款人名称
		/// </summary>
		public string payaccname
		{
			get { return _payaccname; }
			set { _payaccname = value; }

		} 

		/// <summary>
		/// 收款人银行号
		/// </summary>
		public string acpbankno
		{
			get { return _acpbankno; }
			set { _acpbankno = value; }

		} 

		/// <summary>
		/// 收款人银行账号
		/// </summary>
		public string acpaccbankno
		{
			get { return _acpaccbankno; }
			set { _acpaccbankno = value; }

		} 

		/// <summary>
		/// 收款人银行子账号
		/// </summary>
		public string acpaccno
		{
			get { return _acpaccno; }
			set { _acpaccno = value; }

		} 

		/// <summary>
		/// 收款人在银行的账户名称
		/// </summary>
		public string acpaccname
		{
			get { return _acpaccname; }
			set { _acpaccname = value; }

		} 

		/// <summary>
		/// 币种（暂时保留字段，默认只支持人民币）
		/// </summary>
		public string currency
		{
			get { return _currency; }
			set { _currency = value; }

		} 

		/// <summary>
		/// 付款金额
		/// </summary>
		public decimal paymoney
		{
			get { return _paymoney; }
			set { _paymoney = value; }

		} 

		/// <summary>
		/// 操作类型
		/// </summary>
		public string rectype
		{
			get { return _rectype; }
			set { _rectype = value; }

		} 

		/// <summary>
		/// 触发条件
		/// </summary>
		public string trigtype
		{
			get { return _trigtype; }
			set { _trigtype = value; }

		} 

		/// <summary>
		/// 设定触发日期
		/// </summary>
		public string trigsetwrkdate
		{
			get { return _trigsetwrkdate; }
			set { _trigsetwrkdate = value; }

		} 

		/// <summary>
		/// 设定触发批号
		/// </summary>
		public int trignetno
		{
			get { return _trignetno; }
			set { _trignetno = value; }

		} 

		/// <summary>
		/// 备注
		/// </summary>
		public string memo
		{
			get { return _memo; }
			set { _memo = value; }

		} 

		/// <summary>
		/// 解析Entity为指定格式字符串
		/// </summary>
		/// <returns>指定格式字符串</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder();

			// AppendFormat with no arguments appends the text as it is, because the text contains
			// no braces.
			result.AppendFormat("FundProcApplyEntity:\r\n");
			// Null and empty strings both print as an empty value, so the listing cannot tell them
			// apart.
			result.AppendFormat("subdate          = {0}\r\n", String.IsNullOrEmpty(subdate) ? "" : subdate);
			// A transno of 0 shows as blank, in line with ToMsgString leaving it out, while netno
			// and trignetno below print 0 as 0.
			result.AppendFormat("transno          = {0}\r\n", transno == 0 ? "" : transno.ToString());
			result.AppendFormat("corpno           = {0}\r\n", String.IsNullOrEmpty(corpno) ? "" : corpno);
			result.AppendFormat("fundtype         = {0}\r\n", String.IsNullOrEmpty(fundtype) ? "" : fundtype);
			result.AppendFormat("reftranstype     = {0}\r\n", String.IsNullOrEmpty(reftranstype) ? "" : reftranstype);
			result.AppendFormat("reftrnid         = {0}\r\n", String.IsNullOrEmpty(reftrnid) ? "" : reftrnid);
			result.AppendFormat("wrkdate          = {0}\r\n", String.IsNullOrEmpty(wrkdate) ? "" : wrkdate);
			result.AppendFormat("netno            = {0}\r\n", netno);
			result.AppendFormat("paybankno        = {0}\r\n", String.IsNullOrEmpty(paybankno) ? "" : paybankno);
			result.AppendFormat("payaccbankno     = {0}\r\n", String.IsNullOrEmpty(payaccbankno) ? "" : payaccbankno);
			result.AppendFormat("payaccno         = {0}\r\n", String.IsNullOrEmpty(payaccno) ? "" : payaccno);
			result.AppendFormat("payaccname       = {0}\r\n", String.IsNullOrEmpty(payaccname) ? "" : payaccname);
			result.AppendFormat("acpbankno        = {0}\r\n", String.IsNullOrEmpty(acpbankno) ? "" : acpbankno);
			result.AppendFormat("acpaccbankno     = {0}\r\n", String.IsNullOrEmpty(acpaccbankno) ? "" : acpaccbankno);
			result.AppendFormat("acpaccno         = {0}\r\n", String.IsNullOrEmpty(acpaccno) ? "" : acpaccno);
			result.AppendFormat("acpaccname       = {0}\r\n", String.IsNullOrEmpty(acpaccname) ? "" : acpaccname);
			result.AppendFormat("currency         = {0}\r\n", String.IsNullOrEmpty(currency) ? "" : currency);
			// This line uses the current culture's default decimal format, so 1234.5 can appear as
			// 1234,5 under some cultures, unlike the fixed form used in the message.
			result.AppendFormat("paymoney         = {0}\r\n", paymoney);
			result.AppendFormat("rectype          = {0}\r\n", String.IsNullOrEmpty(rectype) ? "" : rectype);
			result.AppendFormat("trigtype         = {0}\r\n", String.IsNullOrEmpty(trigtype) ? "" : trigtype);
			result.AppendFormat("trigsetwrkdate   = {0}\r\n", String.IsNullOrEmpty(trigsetwrkdate) ? "" : trigsetwrkdate);
			result.AppendFormat("trignetno        = {0}\r\n", trignetno);
			result.AppendFormat("memo             = {0}\r\n", String.IsNullOrEmpty(memo) ? "" : memo);

			return result.ToString();
		}

		/// <summary>
		/// 将Entity转化为通讯报文字符串
		/// </summary>
		/// <returns>通讯报文字符串</returns>
		public string ToMsgString()
		{
			StringBuilder result = new StringBuilder();

			// The declaration states UTF-8, but this method only builds a string and does no
			// encoding of its own.
			result.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
			// Every child element inherits this default namespace, but FromMsgString matches on
			// element names alone, so reading a message back does not need the namespace.
			result.Append("<FundProcApply xmlns=\"lantato.tws.fundproc.apply\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");

			// Each field goes out in a fixed order, one per line, in a tag named after its
			// property; FromMsgString picks fields by name, so it does not depend on this order.
			if (!String.IsNullOrEmpty(subdate)) result.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(subdate));
			// Int values need no escaping, and 0 counts as absent, so nothing is written for it.
			if (transno != 0) result.AppendFormat("<transno>{0}</transno>\r\n", transno);
			// SecurityElement.Escape turns <, >, &, " and ' into entities. For example, "A&B" is
			// written as "A&amp;B".
			if (!String.IsNullOrEmpty(corpno)) result.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(corpno));
			if (!String.IsNullOrEmpty(fundtype)) result.AppendFormat("<fundtype>{0}</fundtype>\r\n", SecurityElement.Escape(fundtype));
			if (!String.IsNullOrEmpty(reftranstype)) result.AppendFormat("<reftranstype>{0}</reftranstype>\r\n", SecurityElement.Escape(reftranstype));
			if (!String.IsNullOrEmpty(reftrnid)) result.AppendFormat("<reftrnid>{0}</reftrnid>\r\n", SecurityElement.Escape(reftrnid));
			if (!String.IsNullOrEmpty(wrkdate)) result.AppendFormat("<wrkdate>{0}</wrkdate>\r\n", SecurityElement.Escape(wrkdate));
			if (netno != 0) result.AppendFormat("<netno>{0}</netno>\r\n", netno);
			if (!String.IsNullOrEmpty(paybankno)) result.AppendFormat("<paybankno>{0}</paybankno>\r\n", SecurityElement.Escape(paybankno));
			if (!String.IsNullOrEmpty(payaccbankno)) result.AppendFormat("<payaccbankno>{0}</payaccbankno>\r\n", SecurityElement.Escape(payaccbankno));
			if (!String.IsNullOrEmpty(payaccno)) result.AppendFormat("<payaccno>{0}</payaccno>\r\n", SecurityElement.Escape(payaccno));
			if (!String.IsNullOrEmpty(payaccname)) result.AppendFormat("<payaccname>{0}</payaccname>\r\n", SecurityElement.Escape(payaccname));
			if (!String.IsNullOrEmpty(acpbankno)) result.AppendFormat("<acpbankno>{0}</acpbankno>\r\n", SecurityElement.Escape(acpbankno));
			if (!String.IsNullOrEmpty(acpaccbankno)) result.AppendFormat("<acpaccbankno>{0}</acpaccbankno>\r\n", SecurityElement.Escape(acpaccbankno));
			if (!String.IsNullOrEmpty(acpaccno)) result.AppendFormat("<acpaccno>{0}</acpaccno>\r\n", SecurityElement.Escape(acpaccno));
			if (!String.IsNullOrEmpty(acpaccname)) result.AppendFormat("<acpaccname>{0}</acpaccname>\r\n", SecurityElement.Escape(acpaccname));
			if (!String.IsNullOrEmpty(currency)) result.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(currency));
			// Written every time with two decimals in the invariant culture: 1234.5 becomes
			// 1234.50 and 0 becomes 0.00, and any further digits are rounded to two places.
			result.AppendFormat("<paymoney>{0}</paymoney>\r\n", paymoney.ToString("F2", CultureInfo.InvariantCulture));
			if (!String.IsNullOrEmpty(rectype)) result.AppendFormat("<rectype>{0}</rectype>\r\n", SecurityElement.Escape(rectype));
			if (!String.IsNullOrEmpty(trigtype)) result.AppendFormat("<trigtype>{0}</trigtype>\r\n", SecurityElement.Escape(trigtype));
			if (!String.IsNullOrEmpty(trigsetwrkdate)) result.AppendFormat("<trigsetwrkdate>{0}</trigsetwrkdate>\r\n", SecurityElement.Escape(trigsetwrkdate));
			if (trignetno != 0) result.AppendFormat("<trignetno>{0}</trignetno>\r\n", trignetno);
			if (!String.IsNullOrEmpty(memo)) result.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(memo));

			// No line break follows the closing tag, so the string ends exactly at
			// </FundProcApply>.
			result.Append("</FundProcApply>");

			return result.ToString();
		}

		/// <summary>
		/// 从通讯报文字符串解析出FundProcApplyEntity对象
		/// </summary>
		/// <param name="msg">报文字符串</param>
		/// <returns>FundProcApplyEntity对象实例</returns>
		public ITransEntity FromMsgString(string msg)
		{
			// A new instance is filled and returned, and the object this method is called on stays
			// unchanged, so callers must use the return value.
			FundProcApplyEntity entity = new FundProcApplyEntity();
			byte[] buffer = StrUtil.StrToBytes(msg);

			using (MemoryStream ms = new MemoryStream(buffer))
			using (XmlTextReader reader = new XmlTextReader(ms))
			{
				reader.XmlResolver = null;
				// With no resolver and DTDs prohibited, a message that carries a DOCTYPE makes the
				// reader throw XmlException, and no external entity is fetched.
				reader.DtdProcessing = DtdProcessing.Prohibit;

				XmlUtil nodes = new XmlUtil(reader);
				// No exception is caught here: malformed XML or a value that fails to convert
				// below ends the parse, and no partly filled entity is returned.
				while (nodes.Read())
				{
					// Depth 1 means a direct child of the root, so this skips the root itself,
					// text, whitespace, end tags and anything nested deeper. For example, a
					// subdate inside a wrapper element under the root is ignored.
					if (reader.NodeType != XmlNodeType.Element || reader.Depth != 1)
					{
						// After ReadElementContentAs*, the reader already sits on the node after
						// the end tag, and the loop goes on from that node.
						continue;
					}

					// Names are compared exactly as written, case and any prefix included, so
					// SubDate, t:subdate or an unknown element matches nothing and is passed over.
					// If an element appears twice, the later value overwrites the earlier one.
					if (reader.Name == "subdate")
					{
						// An empty element such as <subdate/> gives an empty string, not null.
						entity.subdate = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "transno")
					{
						// If the content is not a valid integer, for example 12a, this call throws
						// and ends the whole parse.
						entity.transno = reader.ReadElementContentAsInt();
						continue;
					}
					if (reader.Name == "corpno")
					{
						entity.corpno = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "fundtype")
					{
						entity.fundtype = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "reftranstype")
					{
						entity.reftranstype = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "reftrnid")
					{
						entity.reftrnid = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "wrkdate")
					{
						entity.wrkdate = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "netno")
					{
						entity.netno = reader.ReadElementContentAsInt();
						continue;
					}
					if (reader.Name == "paybankno")
					{
						entity.paybankno = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "payaccbankno")
					{
						entity.payaccbankno = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "payaccno")
					{
						entity.payaccno = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "payaccname")
					{
						entity.payaccname = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "acpbankno")
					{
						entity.acpbankno = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "acpaccbankno")
					{
						entity.acpaccbankno = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "acpaccno")
					{
						entity.acpaccno = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "acpaccname")
					{
						entity.acpaccname = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "currency")
					{
						entity.currency = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "paymoney")
					{
						// The decimal is read by XML schema rules, which do not depend on culture,
						// so 1234.50 as written by ToMsgString reads back as 1234.50, while
						// 1234,50 fails.
						entity.paymoney = reader.ReadElementContentAsDecimal();
						continue;
					}
					if (reader.Name == "rectype")
					{
						entity.rectype = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "trigtype")
					{
						entity.trigtype = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "trigsetwrkdate")
					{
						entity.trigsetwrkdate = reader.ReadElementContentAsString();
						continue;
					}
					if (reader.Name == "trignetno")
					{
						entity.trignetno = reader.ReadElementContentAsInt();
						continue;
					}
					if (reader.Name == "memo")
					{
						entity.memo = reader.ReadElementContentAsString();
						continue;
					}
				}

				// Fields whose elements were absent keep their defaults, null for strings and 0
				// for numbers, so in a round trip an empty string comes back as null.
				return entity;
			}
		}

		/// <summary>
		/// Leaves every field at its default, which FromMsgString relies on when elements are
		/// missing.
		/// </summary>
		public FundProcApplyEntity()
		{
		}
	}
}
