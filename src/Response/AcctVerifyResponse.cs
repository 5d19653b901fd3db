/*
 * Reads an account verification reply into fields. ParseFromString keeps the raw text, then walks
 * the XML with a forward reader, copying the text of the status, procode, remark and acctname
 * elements directly under the root. Other names and deeper elements are ignored, and elements that
 * are absent leave their field unchanged.
 */
using System.Xml;
using System.IO;
namespace IxroTra.Response
{
	public class AcctVerifyResponse : TransResponse
	{
		/// <summary>
		/// 银行户名
		/// </summary>
		public string acctname{get;set;}
		public override void ParseFromString(string msg)
		{
			this.orignalMsg = msg;
			byte[] msgBytes = StrUtil.StrToBytes(msg);
			using (MemoryStream stream = new MemoryStream(msgBytes))
			using (XmlTextReader reader = new XmlTextReader(stream))
			{	
			     // With no resolver and DTDs prohibited, a message carrying a DTD makes the reader
			     // throw instead of having the DTD processed.
			     reader.XmlResolver = null;
			     reader.DtdProcessing = DtdProcessing.Prohibit;
			     bool moved = false;
			     // ReadElementContentAsString already leaves the reader on the node after the end
			     // tag. The moved flag skips the next Read, which would otherwise jump over an
			     // adjacent sibling.
			     while (moved || reader.Read())
			     {
			          moved = false;
			          if (reader.NodeType == XmlNodeType.Element )
			          {
			          	if(reader.Depth ==1)
			          	{
				               if (reader.Name == "status")
				              {
				                 this.status = reader.ReadElementContentAsString();
				                 moved = true;
				                 continue;
				             }
				                  
				             if (reader.Name == "procode")
				             {
				                 this.procode = reader.ReadElementContentAsString();
				                 moved = true;
				                 continue;
				                 }
				                 
				                  
				             if (reader.Name == "remark")
				             {
				                 this.remark = reader.ReadElementContentAsString();
				                 moved = true;
				                 continue;
				             }
				             if(reader.Name =="acctname")
				             {
				              	this.acctname = reader.ReadElementContentAsString();
				              moved = true;
				              continue;
				             }				             
			          	}

			          }

			     }				
			}

		}
	}
}
