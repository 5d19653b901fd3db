/*
 * Holds one transfer line of a batch (sequence number, customer and contract ids, payee bank
 * numbers, account and name, amount and memo) and moves it to and from a detail XML element.
 * ToMsgString writes one instance as a detail fragment. The static ParseDetailList scans a reader
 * and builds one instance for each detail element it meets, in document order. Both directions use
 * the same element names, and null or empty strings are simply not written. The check and rowid
 * members are neither sent nor parsed.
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
    /// The empty constructor leaves lstno and money at 0, check false, rowid at Guid.Empty and
    /// every string null. Parsed entries keep these defaults for any element that is absent.
    /// </summary>
    public class BatchTrnDetailEntity
    {
        /// <summary>
        /// 表示一笔交易
        /// </summary>
        public BatchTrnDetailEntity()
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
        /// check has no role in the message or the parser, and ToString leaves it out as well.
        /// </summary>
        private bool _check;
        /// <summary>
        /// ParseDetailList never sets rowid, so every parsed entry starts with Guid.Empty.
        /// </summary>
        private Guid _rowid;

        /// <summary>
        /// Always written, even as 0, and read with ReadElementContentAsInt, so a value outside
        /// Int32 or with a fraction makes the parse throw.
        /// </summary>
        public int lstno { get { return _lstno; } set { _lstno = value; } }
        public string outid { get { return _outid; } set { _outid = value; } }
        public string contractno { get { return _contractno; } set { _contractno = value; } }
        public string custbankno { get { return _custbankno; } set { _custbankno = value; } }
        public string custaccbankno { get { return _custaccbankno; } set { _custaccbankno = value; } }
        public string custaccno { get { return _custaccno; } set { _custaccno = value; } }
        public string custaccname { get { return _custaccname; } set { _custaccname = value; } }
        /// <summary>
        /// Read back as an XML Schema decimal, so "1234.50" parses while "1,234.50" or an empty
        /// element throws.
        /// </summary>
        public decimal money { get { return _money; } set { _money = value; } }
        public string memo { get { return _memo; } set { _memo = value; } }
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
            // outid is placeholder 8 but prints second. The amount uses N2 in the current culture,
            // so en-US prints 1234.5 as "1,234.50", unlike the invariant F2 form sent in messages.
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
            // Only a detail element with CRLF line ends is produced, with no declaration or root,
            // so it is well-formed XML only inside an enclosing element.
            sb.AppendLine("  <detail>");

            sb.AppendFormat("       <lstno>{0}</lstno>\r\n", this.lstno);                                                       //序号要求无论如何都要有

            // Strings go through SecurityElement.Escape, which turns &, <, >, quote and apostrophe
            // into entities ("A&B" becomes "A&amp;B"). A null or empty value drops its element,
            // and the order of these statements fixes the element order.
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

            // money is always written and uses "F2" with no group separator, so 1234.5 goes out as
            // "1234.50" and 0 as "0.00", with a dot whatever the current culture.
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
        public static List<BatchTrnDetailEntity> ParseDetailList(XmlReader subreader)
        {
            // The result is never null. An input with no detail element yields an empty list, and
            // entries keep document order, with duplicate lstno values left as they are.
            List<BatchTrnDetailEntity> lstTmp = new List<BatchTrnDetailEntity>();
            // Read advances before the test, so the reader must stand before the first detail; a
            // reader already on a detail start tag steps into it and that entry is not built. A
            // detail element at any depth starts an entry.
            while (subreader.Read())
            {
                if (subreader.NodeType == XmlNodeType.Element && subreader.Name == "detail")
                {
                    BatchTrnDetailEntity trEntity = new BatchTrnDetailEntity();
                    // ReadSubtree bounds detailReader to this detail element, so the inner loop
                    // ends at its closing tag. Reading it also advances subreader, because both
                    // read the same stream.
                    XmlReader detailReader = subreader.ReadSubtree();
                    XmlUtil nodes = new XmlUtil(detailReader);
                    while (nodes.Read())
                    {
                        if (detailReader.NodeType == XmlNodeType.Element)
                        {
                            // lstno is checked first and the other names only in the else branch.
                            // Non-numeric content throws and ends the whole parse.
                            if (detailReader.Name == "lstno")
                            { trEntity.lstno = detailReader.ReadElementContentAsInt(); }
                            else
                            {
                                // These are separate ifs rather than else-if. After a
                                // ReadElementContent call the reader has moved to the next node,
                                // so a later test in the same pass can match and read that sibling
                                // too; the next pass goes on from wherever the reader stands.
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
                                if (detailReader.Name == "money")
                                { trEntity.money = detailReader.ReadElementContentAsDecimal(); }
                                if (detailReader.Name == "memo")
                                { trEntity.memo = detailReader.ReadElementContentAsString(); }
                            }
                        }
                    }
                    // Added even when nothing matched, which gives lstno 0 and money 0. Depth is
                    // not checked inside detail, so a listed name nested deeper also sets its
                    // field, and a repeated name keeps its last value.
                    lstTmp.Add(trEntity);
                }
            }

            return lstTmp;
        }

    }
}
