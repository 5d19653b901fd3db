/*
 * Holds five string fields plus an optional integer lstno, and converts them to and from a flat
 * XML message under a BizTransQuery root. ToMsgString writes each present field as a child element
 * in a fixed order. FromMsgString reads the root's direct children back into a new instance.
 * ToString gives a tab-aligned labelled dump. The methods share only the properties, so they can
 * be called in any order.
 */
namespace IxroTra.Entity
{
    using System.IO;
    using System.Security;
    using System.Text;
    using System.Xml;

    public class BizTransQueryEntity : ITransEntity
    {
        private string _querytype;
        private string _omsgtype;
        private string _oversion;
        private string _osubnode;
        private string _oseqid;
        /// <summary>
        /// Nullable so that an unset lstno can be left out of the message instead of being sent as
        /// 0.
        /// </summary>
        private int? _lstno;

        public string querytype
        {
            get {return _querytype;}
            set {_querytype=value;}
        }

        public string omsgtype
        {
            get {return _omsgtype;}
            set {_omsgtype=value;}
        }

        public string oversion
        {
            get {return _oversion;}
            set {_oversion=value;}
        }

        public string osubnode
        {
            get {return _osubnode;}
            set {_osubnode=value;}
        }

        public string oseqid
        {
            get {return _oseqid;}
            set {_oseqid=value;}
        }

        public int? lstno
        {
            get {return _lstno;}
            set {_lstno=value;}
        }

        private bool validate {get;set;}

        public override string ToString()
        {
            StringBuilder sb=new StringBuilder();

            sb.AppendFormat("BizTransQueryEntity:\r\n");
            // Null and empty strings both print as a blank value after the label.
            sb.AppendFormat("querytype\t: {0}\r\n",string.IsNullOrEmpty(this.querytype)?"":this.querytype);
            sb.AppendFormat("omsgtype\t: {0}\r\n",string.IsNullOrEmpty(this.omsgtype)?"":this.omsgtype);
            sb.AppendFormat("oversion\t: {0}\r\n",string.IsNullOrEmpty(this.oversion)?"":this.oversion);
            sb.AppendFormat("osubnode\t: {0}\r\n",string.IsNullOrEmpty(this.osubnode)?"":this.osubnode);
            sb.AppendFormat("oseqid\t: {0}\r\n",string.IsNullOrEmpty(this.oseqid)?"":this.oseqid);
            // A missing lstno shows blank; for 5 the line reads "lstno\t: 5".
            sb.AppendFormat("lstno\t: {0}\r\n",this.lstno.HasValue?this.lstno.ToString():"");

            return sb.ToString();
        }

        /// <summary>
        /// Uses the same layout as the account message: declaration, root tag with the default
        /// namespace, then one escaped line per string field that is neither null nor empty.
        /// </summary>
        public string ToMsgString()
        {
            StringBuilder sb=new StringBuilder();

            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
            sb.Append("<BizTransQuery xmlns=\"mellerel.tws.actqry.biztransquery.v2\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
            if(!string.IsNullOrEmpty(this.querytype)) sb.AppendFormat("<querytype>{0}</querytype>\r\n",SecurityElement.Escape(this.querytype));
            if(!string.IsNullOrEmpty(this.omsgtype)) sb.AppendFormat("<omsgtype>{0}</omsgtype>\r\n",SecurityElement.Escape(this.omsgtype));
            if(!string.IsNullOrEmpty(this.oversion)) sb.AppendFormat("<oversion>{0}</oversion>\r\n",SecurityElement.Escape(this.oversion));
            if(!string.IsNullOrEmpty(this.osubnode)) sb.AppendFormat("<osubnode>{0}</osubnode>\r\n",SecurityElement.Escape(this.osubnode));
            if(!string.IsNullOrEmpty(this.oseqid)) sb.AppendFormat("<oseqid>{0}</oseqid>\r\n",SecurityElement.Escape(this.oseqid));
            // lstno is written unescaped, since an integer's text holds no markup characters. 0
            // counts as a value and is written, so only null omits the element; 12 gives
            // <lstno>12</lstno>.
            if(this.lstno.HasValue) sb.AppendFormat("<lstno>{0}</lstno>\r\n",this.lstno);
            sb.Append("</BizTransQuery>");

            return sb.ToString();
        }

        /// <summary>
        /// Parses into a new instance and leaves the receiver unchanged. Missing elements stay
        /// null, repeated elements overwrite earlier ones, and unknown names are skipped.
        /// </summary>
        public ITransEntity FromMsgString(string msg)
        {
            this.validate=true;

            BizTransQueryEntity ret=new BizTransQueryEntity();

            byte[] xmlBuf=StrUtil.StrToBytes(msg);

            using(MemoryStream ms=new MemoryStream(xmlBuf))
            {
                using (XmlTextReader xr = new XmlTextReader(ms))
                {
                    // No resolver means nothing external is fetched, and a DOCTYPE in msg raises
                    // an XmlException.
                    xr.XmlResolver = null;
                    xr.DtdProcessing = DtdProcessing.Prohibit;
                    XmlUtil nodes = new XmlUtil(xr);
                    while (nodes.Read())
                    {
                        //is element ,with xpath depth==1
                        if (xr.NodeType == XmlNodeType.Element && xr.Depth == 1)
                        {
                          // Only direct children of the root are matched, by qualified name; the
                          // root's name and namespace are not checked.
                          if (xr.Name == "querytype")
                            {
                                // Reads the element's text and moves past its end tag; an element
                                // with child elements throws.
                                ret.querytype = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "omsgtype")
                            {
                                ret.omsgtype = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "oversion")
                            {
                                ret.oversion = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "osubnode")
                            {
                                ret.osubnode = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "oseqid")
                            {
                                ret.oseqid = xr.ReadElementContentAsString();
                            }
                            else if (xr.Name == "lstno")
                            {
                                // ReadElementContentAsInt throws when the text is not an integer,
                                // for example <lstno>abc</lstno> or an empty <lstno/>. A malformed
                                // lstno therefore fails the whole parse instead of leaving the
                                // property null.
                                ret.lstno = xr.ReadElementContentAsInt();
                            }
                        }
                    }
                }
            }

            // The caller gets the parsed copy typed as ITransEntity and must cast it to read the
            // fields.
            return ret;
        }
    }
}
