/*
 * Holds the eleven string fields of an account verification request and converts them to and from
 * a flat XML message under an AcctVerify root. ToMsgString writes each non-empty field as a child
 * element in a fixed order. FromMsgString walks the root's direct children and copies recognized
 * element text into a new instance. ToString gives a labelled, one-line-per-field dump of the same
 * values. The methods share no state beyond the properties, so they can be called in any order.
 */
namespace IxroTra.Entity
{
    using System.IO;
    using System.Security;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Each property passes straight through to its backing field with no checking, so any value is
    /// accepted, including null; null and empty are treated alike by every method below.
    /// </summary>
    public class AcctVerifyEntity  : ITransEntity
    {
        /// <summary>
        /// Backing fields start null. A field that is never set is left out of the XML message and
        /// shown blank by ToString.
        /// </summary>
        private string _subdate;
        private string _outid;
        private string _type;
        private string _currency;
        private string _bankno;
        private string _acctno;
        private string _acctname;
        private string _idtype;
        private string _id;
        private string _phone;
        private string _memo;

        public string subdate
        {
            get {return _subdate;}
            set {_subdate=value;}
        }

        public string outid
        {
            get {return _outid;}
            set {_outid=value;}
        }

        public string type
        {
            get {return _type;}
            set {_type=value;}
        }

        public string currency
        {
            get {return _currency;}
            set {_currency=value;}
        }

        public string bankno
        {
            get {return _bankno;}
            set {_bankno=value;}
        }

        public string acctno
        {
            get {return _acctno;}
            set {_acctno=value;}
        }

        public string acctname
        {
            get {return _acctname;}
            set {_acctname=value;}
        }

        public string idtype
        {
            get {return _idtype;}
            set {_idtype=value;}
        }

        public string id
        {
            get {return _id;}
            set {_id=value;}
        }

        public string phone
        {
            get {return _phone;}
            set {_phone=value;}
        }

        public string memo
        {
            get {return _memo;}
            set {_memo=value;}
        }

        private bool validate {get;set;}

        /// <summary>
        /// Emits a header line, then one "label :value" line per field, each ended by CRLF. Null
        /// and empty fields both print as the label followed by nothing, so they cannot be told
        /// apart here. Field order matches ToMsgString, with bankno before currency.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb=new StringBuilder();

            sb.AppendFormat("AcctVerfifyEntity:\r\n");
            sb.AppendFormat("subdate  :{0}\r\n",string.IsNullOrEmpty(this.subdate)?"":this.subdate);
            sb.AppendFormat("outid  :{0}\r\n",string.IsNullOrEmpty(this.outid)?"":this.outid);
            sb.AppendFormat("type     :{0}\r\n",string.IsNullOrEmpty(this.type)?"":this.type);
            sb.AppendFormat("bankno   :{0}\r\n",string.IsNullOrEmpty(this.bankno)?"":this.bankno);
            sb.AppendFormat("currency :{0}\r\n",string.IsNullOrEmpty(this.currency)?"":this.currency);
            sb.AppendFormat("acctno   :{0}\r\n",string.IsNullOrEmpty(this.acctno)?"":this.acctno);
            sb.AppendFormat("acctname :{0}\r\n",string.IsNullOrEmpty(this.acctname)?"":this.acctname);
            sb.AppendFormat("idtype   :{0}\r\n",string.IsNullOrEmpty(this.idtype)?"":this.idtype);
            sb.AppendFormat("id       :{0}\r\n",string.IsNullOrEmpty(this.id)?"":this.id);
            sb.AppendFormat("phone    :{0}\r\n",string.IsNullOrEmpty(this.phone)?"":this.phone);
            sb.AppendFormat("memo     :{0}\r\n",string.IsNullOrEmpty(this.memo)?"":this.memo);

            return sb.ToString();
        }

        /// <summary>
        /// Builds the message by plain string concatenation: a fixed declaration, then the root tag
        /// carrying the default namespace, then one line per field that is neither null nor empty,
        /// then the closing root tag.
        /// </summary>
        public string ToMsgString()
        {
            StringBuilder sb=new StringBuilder();

            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            sb.Append("<AcctVerify xmlns=\"mellerel.tws.info.acctverify\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            // Each value goes through SecurityElement.Escape, which turns &, <, >, " and ' into
            // entities; for example, acctname "A&B" is written as <acctname>A&amp;B</acctname>.
            // Without the escape, such characters would break the XML. Since empty values are
            // omitted like null ones, the reader below gets null for either.
            if(!string.IsNullOrEmpty(this.subdate)) sb.AppendFormat("<subdate>{0}</subdate>\r\n",SecurityElement.Escape(this.subdate));
            if(!string.IsNullOrEmpty(this.outid)) sb.AppendFormat("<outid>{0}</outid>\r\n",SecurityElement.Escape(this.outid));
            if(!string.IsNullOrEmpty(this.type)) sb.AppendFormat("<type>{0}</type>\r\n",SecurityElement.Escape(this.type));
            if(!string.IsNullOrEmpty(this.bankno)) sb.AppendFormat("<bankno>{0}</bankno>\r\n",SecurityElement.Escape(this.bankno));
            if(!string.IsNullOrEmpty(this.currency)) sb.AppendFormat("<currency>{0}</currency>\r\n",SecurityElement.Escape(this.currency));
            if(!string.IsNullOrEmpty(this.acctno)) sb.AppendFormat("<acctno>{0}</acctno>\r\n",SecurityElement.Escape(this.acctno));
            if(!string.IsNullOrEmpty(this.acctname)) sb.AppendFormat("<acctname>{0}</acctname>\r\n",SecurityElement.Escape(this.acctname));
            if(!string.IsNullOrEmpty(this.idtype)) sb.AppendFormat("<idtype>{0}</idtype>\r\n",SecurityElement.Escape(this.idtype));
            if(!string.IsNullOrEmpty(this.id)) sb.AppendFormat("<id>{0}</id>\r\n",SecurityElement.Escape(this.id));
            if(!string.IsNullOrEmpty(this.phone)) sb.AppendFormat("<phone>{0}</phone>\r\n",SecurityElement.Escape(this.phone));
            if(!string.IsNullOrEmpty(this.memo)) sb.AppendFormat("<memo>{0}</memo>\r\n",SecurityElement.Escape(this.memo));
            sb.Append("</AcctVerify>");

            return sb.ToString();
        }

        /// <summary>
        /// Parses into a fresh AcctVerifyEntity and returns it; the instance it is called on keeps
        /// its own property values. Elements absent from the message leave the matching property
        /// null, a repeated element overwrites the earlier value, and unknown element names are
        /// skipped.
        /// </summary>
        public ITransEntity FromMsgString(string msg)
        {
            this.validate=true;

            AcctVerifyEntity ret=new AcctVerifyEntity();

            byte[] xmlBuf=StrUtil.StrToBytes(msg);

            // Both the stream and the reader are disposed when parsing ends or throws.
            using(MemoryStream ms=new MemoryStream(xmlBuf))
            {
                using (XmlTextReader xr = new XmlTextReader(ms))
                {
                    // With no resolver, external resources are not fetched. Prohibit makes any
                    // DOCTYPE in msg raise an XmlException instead of being processed.
                    xr.XmlResolver = null;
                    xr.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(xr);
                    while (nodes.Read())
                    {
                        //is element ,with xpath depth==1
                        if (xr.NodeType == XmlNodeType.Element && xr.Depth == 1)
                        {
                            // Depth 1 means a direct child of the root; the root's own name and
                            // namespace are not checked. xr.Name is the qualified name, so a
                            // prefixed element such as <a:subdate> matches nothing.
                            if (xr.Name == "subdate")
                            {
                                // ReadElementContentAsString returns the element's text, which is
                                // empty for <subdate/>, and moves the reader past the end tag. It
                                // throws if the element holds child elements.
                                ret.subdate = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "outid")
                            {
                                ret.outid = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "type")
                            {
                                ret.type = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "bankno")
                            {
                                ret.bankno = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "currency")
                            {
                                ret.currency = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "acctno")
                            {
                                ret.acctno = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "acctname")
                            {
                                ret.acctname = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "idtype")
                            {
                                ret.idtype = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "id")
                            {
                                ret.id = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "phone")
                            {
                                ret.phone = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "memo")
                            {
                                ret.memo = xr.ReadElementContentAsString();
                            }
                        }
                    }
                }
            }

            // The result is typed as ITransEntity, so callers need a cast to reach the properties.
            return ret;
        }
    }
}
