/*
 * Holds one payment line of a batch (sequence number, payee account, name and bank numbers,
 * amount, memo, and an optional rename flag with a new name) and moves it to and from a detail XML
 * element. ToMsgString writes one instance as a detail fragment. The static ParseDetailList walks
 * a reader over a run of detail elements and builds one instance per element, in document order.
 * Both directions use the same element names, and empty strings are not written, so a receiver
 * cannot tell them from null. The check and rowid members are neither written nor parsed.
 */
namespace IxroTra.Entity
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Security;
    using System.Text;
    using System.Xml;


    /// <summary>
    /// A plain mutable holder. The constructor sets nothing, so a new instance has lstno 0, money
    /// 0, check false, rowid equal to Guid.Empty and every string null.
    /// </summary>
    public class BatSinglePayDetailEntity
    {
        /// <summary>
        /// 表示一笔交易
        /// </summary>
        public BatSinglePayDetailEntity()
        {

        }
        /// <summary>
        /// 在批量交易中的序号（用来唯一确定一笔交易）
        /// </summary>
        private int _lstno;
        /// <summary>
        /// 收款人账号
        /// </summary>
        private string _custaccno;
        /// <summary>
        /// 收款人户名
        /// </summary>
        private string _custaccname;
        /// <summary>
        /// 收款人开户行支付系统行号
        /// </summary>
        private string _custaccbankno;
        /// <summary>
        /// 收款人开户行支付系统行号
        /// </summary>
        private string _custbankno;
        /// <summary>
        /// 交易说明备注
        /// </summary>
        private string _memo;
        /// <summary>
        /// 交易金额
        /// </summary>
        private decimal _money;
        /// <summary>
        /// 客户编号
        /// </summary>
        private string _outid;
        /// <summary>
        /// 合同号、订单号
        /// </summary>
        private string _contractno;

        /// <summary>
        /// 改名标志
        /// </summary>
        private string _alternameflag;

        /// <summary>
        /// 新户名
        /// </summary>
        private string _alteredname;

        /// <summary>
        /// Kept in memory only. Neither ToMsgString nor ParseDetailList reads or writes it, and
        /// ToString does not print it.
        /// </summary>
        private bool _check;
        /// <summary>
        /// ParseDetailList does not set this field, so parsed entries carry Guid.Empty until a
        /// caller assigns one.
        /// </summary>
        private Guid _rowid;

        /// <summary>
        /// ToMsgString always emits it, even when it is 0. It is parsed as an int, so text outside
        /// the Int32 range or with a fraction makes the parse throw.
        /// </summary>
        public int lstno { get { return _lstno; } set { _lstno = value; } }
        public string outid { get { return _outid; } set { _outid = value; } }
        public string contractno { get { return _contractno; } set { _contractno = value; } }
        public string custbankno { get { return _custbankno; } set { _custbankno = value; } }
        public string custaccbankno { get { return _custaccbankno; } set { _custaccbankno = value; } }
        public string custaccno { get { return _custaccno; } set { _custaccno = value; } }
        public string custaccname { get { return _custaccname; } set { _custaccname = value; } }
        /// <summary>
        /// It is sent with two decimals and read back as an XML Schema decimal, so the text must
        /// use a dot and no grouping: "1234.50" parses but "1,234.50" throws.
        /// </summary>
        public decimal money { get { return _money; } set { _money = value; } }
        public string memo { get { return _memo; } set { _memo = value; } }
        public string alternameflag { get { return _alternameflag; } set { _alternameflag = value; } }
        public string alteredname { get { return _alteredname; } set { _alteredname = value; } }
        public bool check { get { return _check; } set { _check = value; } }
        /// <summary>
        /// 服务器端唯一标识,该值不会随着发给客户端
        /// </summary>
        public Guid rowid { get { return _rowid; } set { _rowid = value; } }

        /// <summary>
        /// 打印出主要的信息
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Placeholder 8 is outid, so it prints second although it is the last argument. The
            // amount uses N2 in the current culture, so 1234.5 shows as "1,234.50" under en-US,
            // unlike the message form. The rename fields, check and rowid are not printed.
            sb.AppendFormat("   lstno:{0};outid:{8};contractno{1};custbankno:{2};custaccbankno:{3};custaccno:{4};custaccname:{5};money:{6};memo:{7}\r\n",
                this.lstno.ToString(),
                this.contractno,
                this.custbankno,
                this.custaccbankno,
                this.custaccno,
                this.custaccname,
                this.money.ToString("N2"),
                this.memo,
                this.outid
                );
            return sb.ToString();
        }
        /// <summary>
        /// 以奖发送消息的格式，联行批量交易
        /// </summary>
        /// <returns></returns>
        public string ToMsgString()
        {
            StringBuilder sb = new StringBuilder();
            // The result is a lone detail element with CRLF line ends and no declaration or root,
            // so it is well-formed XML only once it is placed inside an enclosing element.
            sb.AppendLine("  <detail>");

            sb.AppendFormat("       <lstno>{0}</lstno>\r\n", this.lstno);                                                       //序号要求无论如何都要有

            // Each optional string passes through SecurityElement.Escape, which turns &, <, >,
            // quote and apostrophe into entities, so "A&B" goes out as "A&amp;B". A null or empty
            // value drops the whole element.
            if (string.IsNullOrEmpty(this.outid) == false)
                sb.AppendFormat("       <outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));                           //非必输项，客户编号

            if (string.IsNullOrEmpty(this.contractno) == false)
                sb.AppendFormat("       <contractno>{0}</contractno>\r\n", SecurityElement.Escape(this.contractno));            //非必输项，合同编号

            if (string.IsNullOrEmpty(this.custbankno) == false)
                sb.AppendFormat("       <custbankno>{0}</custbankno>\r\n", SecurityElement.Escape(this.custbankno));            //开户行行号

            if (string.IsNullOrEmpty(this.custaccbankno) == false)
                sb.AppendFormat("       <custaccbankno>{0}</custaccbankno>\r\n", SecurityElement.Escape(this.custaccbankno));   //收款人开户行行号

            if (string.IsNullOrEmpty(this.custaccno) == false)
                sb.AppendFormat("       <custaccno>{0}</custaccno>\r\n", SecurityElement.Escape(this.custaccno));               //收款人账号

            if (string.IsNullOrEmpty(this.custaccname) == false)
                sb.AppendFormat("       <custaccname>{0}</custaccname>\r\n", SecurityElement.Escape(this.custaccname));         //收款人户名

            if (string.IsNullOrEmpty(this.alternameflag) == false)
                sb.AppendFormat("       <alternameflag>{0}</alternameflag>\r\n", SecurityElement.Escape(this.alternameflag));   //改名标志

            if (string.IsNullOrEmpty(this.alteredname) == false)
                sb.AppendFormat("       <alteredname>{0}</alteredname>\r\n", SecurityElement.Escape(this.alteredname));         //新户名

            // It is written even when zero. F2 with the invariant culture gives a dot and no group
            // separator, so 1234.5 becomes "1234.50", and an amount with more decimals is rounded
            // to two places.
            sb.AppendFormat("       <money>{0}</money>\r\n", this.money.ToString("F2", CultureInfo.InvariantCulture));                                        //交易金额

            if (string.IsNullOrEmpty(this.memo) == false)
                sb.AppendFormat("       <memo>{0}</memo>\r\n", SecurityElement.Escape(this.memo));                              //交易摘要

            sb.AppendLine("  </detail>");
            return sb.ToString();
        }

        /// <summary>
        /// 使用xmlreader进行字节分析
        /// 深市特有的tag：
        /// lstno         序号
        /// outid         客户编号
        /// contractno    合同编号
        /// custbankno    收款人开户行行号
        /// custaccbankno 收款人开户行所在联行行号
        /// custaccno     收款人账号
        /// custaccname   收款人户名
        /// money         交易金额
        /// memo          摘要
        /// </summary>
        /// <param name="subreader"></param>
        /// <returns></returns>
        public static List<BatSinglePayDetailEntity> ParseDetailList(XmlReader subreader)
        {
            // Returns an empty list, not null, when no detail element is found. Entries keep
            // document order, are not sorted by lstno, and duplicate lstno values are kept.
            List<BatSinglePayDetailEntity> lstTmp = new List<BatSinglePayDetailEntity>();
            // Read moves the reader before the first test, so the reader must stand before the
            // first detail; if it is already on a detail start tag, that element is stepped into
            // and not parsed. A detail element at any depth starts an entry.
            while (subreader.Read())
            {
                if (subreader.NodeType == XmlNodeType.Element && subreader.Name == "detail")
                {
                    BatSinglePayDetailEntity trEntity = new BatSinglePayDetailEntity();
                    // ReadSubtree confines detailReader to this one detail element, so the inner
                    // loop stops at its closing tag and fields cannot spill into the next entry.
                    // Moving detailReader also moves subreader, since both read the same stream.
                    XmlReader detailReader = subreader.ReadSubtree();
                    XmlUtil nodes = new XmlUtil(detailReader);
                    while (nodes.Read())
                    {
                        if (detailReader.NodeType == XmlNodeType.Element)
                        {
                            // lstno is tested first and the other names only in the else branch.
                            // Empty or non-numeric content makes ReadElementContentAsInt throw,
                            // which ends the whole parse with no list returned.
                            if (detailReader.Name == "lstno")
                            { trEntity.lstno = detailReader.ReadElementContentAsInt(); }
                            else
                            {
                                // These are separate ifs. A ReadElementContentAs call leaves the
                                // reader on the node after the element, so a later test in the
                                // same pass may take the next sibling if its name is listed. Depth
                                // is not checked, so a listed name nested deeper inside detail
                                // also sets its field, and a repeated element replaces the earlier
                                // value.
                                if (detailReader.Name == "outid")  //客户编号
                                { trEntity.outid = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "contractno")  //合同编号
                                { trEntity.contractno = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "contractno")  //合同编号
                                { trEntity.contractno = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "custaccbankno")
                                { trEntity.custaccbankno = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "custaccname")
                                { trEntity.custaccname = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "custaccno")
                                { trEntity.custaccno = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "custbankno")
                                { trEntity.custbankno = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "alternameflag")
                                { trEntity.alternameflag = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "alteredname")
                                { trEntity.alteredname = detailReader.ReadElementContentAsString(); }
                                if (detailReader.Name == "custbankno")
                                { trEntity.custbankno = detailReader.ReadElementContentAsString(); }
                                // Parsed as an XML Schema decimal whatever the culture, so an
                                // empty money element throws.
                                if (detailReader.Name == "money")
                                { trEntity.money = detailReader.ReadElementContentAsDecimal(); }
                                if (detailReader.Name == "memo")
                                { trEntity.memo = detailReader.ReadElementContentAsString(); }
                            }
                        }
                    }
                    // Added even if no known child was found, which gives an entry with lstno 0,
                    // money 0 and null strings.
                    lstTmp.Add(trEntity);
                }
            }

            return lstTmp;
        }

    }
}
