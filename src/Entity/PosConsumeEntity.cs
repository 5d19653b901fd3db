/*
 * Holds one POS consumption transaction as string fields plus a decimal amount, and converts it to
 * and from a flat XML message whose root element is PosConsume. ToMsgString writes each non-empty
 * field, and a non-zero amount, as an escaped child element in a fixed order. FromMsgString parses
 * such a message by matching the root's direct children by name, and fills a newly created entity
 * rather than the one it is called on. ToString gives a log-style listing that prints the
 * password, both card tracks and the ID number only as a mask. The properties are plain get/set
 * pairs with no checks, so values are neither validated nor normalised anywhere in this class.
 */
using System.Xml;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;

namespace IxroTra.Entity
{
	/// <summary>
	/// 多人公用POS机消费详细信息类
	/// 对应xsd文件中的PosConsume
	/// </summary>
	public class PosConsumeEntity : ITransEntity
	{
		#region 内部变量
		/// <summary>
		/// The class has no constructor, so every string field starts null. ToString and
		/// ToMsgString treat null and empty alike: a blank line in one, an omitted element in the
		/// other.
		/// </summary>
		private string _subdate;
		private string _outid;
		private string _corpno;
		private string _transcode;
		private string _productcode;
		private string _feeitem;
		private string _paybankno;
		private string _payaccbankno;
		private string _payaccno;
		private string _payaccname;
		private string _acpbankno;
		private string _acpaccbankno;
		private string _acpaccno;
		private string _acpaccname;
		private string _currency;
		/// <summary>
		/// Its default of zero is also the value ToMsgString treats as absent, so an unset amount
		/// and an explicit 0 produce the same message.
		/// </summary>
		private decimal _paymoney;
		private string _memo;
		private string _alternameflag;
		private string _alteredname;
		private string _accttype;
		private string _pwdtype;
		/// <summary>
		/// ToString prints this only as ****** when it is non-empty, so logs built from ToString
		/// carry no password text.
		/// </summary>
		private string _pwd;
		private string _cardtype;
		/// <summary>
		/// Masked in ToString the same way as the password. It is also masked in the track3 line.
		/// </summary>
		private string _track2;
		private string _track3;
		private string _icinfo;
		private string _ic22;
		private string _ic23;
		private string _ic6022;
		private string _ic6023;
		private string _ic6027;
		private string _idtype;
		/// <summary>
		/// Also masked in ToString whenever it is non-empty. The other identity field, idtype,
		/// prints as is.
		/// </summary>
		private string _idnum;
		private string _wrkdate;
		private string _merchantid;
		private string _merchantname;
		private string _industrycode;
		/// <summary>
		/// Starts false on every new instance, including the one FromMsgString returns.
		/// FromMsgString sets it true only on the instance the method is called on.
		/// </summary>
		private bool _validate = false;
		#endregion

		#region TransEntity属性
		/// <summary>
		/// 收支日期(可不填)
		/// </summary>
		public string subdate
		{
			get
			{
				return this._subdate;
			}
			set
			{
				this._subdate = value;
			}
		}
		
		/// <summary>
		/// 交易流水号(可不填) 
		/// </summary>
		public string outid
		{
			get
			{
				return this._outid;
			}
			set
			{
				this._outid = value;
			}
		}
		/// <summary>
		/// 企业单位编号：(0001 为门户),银行专用表示银行编码，会员单位编号由政府统一分配
		/// </summary>
		public string corpno
		{
			get
			{
				return this._corpno;
			}
			set
			{
				this._corpno = value;
			}
		}
		/// <summary>
		/// 交易码
		/// </summary>
		public string transcode
		{
			get
			{
				return this._transcode;
			}
			set
			{
				this._transcode = value;
			}
		}
		/// <summary>
		/// 产品代码预留
		/// </summary>
		public string productcode
		{
			get
			{
				return this._productcode;
			}
			set
			{
				this._productcode = value;
			}
		}
		/// <summary>
		/// 预留
		/// </summary>
		public string feeitem
		{
			get
			{
				return this._feeitem;
			}
			set
			{
				this._feeitem = value;
			}
		}
		/// <summary>
		/// 付款人银行资金账号开户行行联号
		/// </summary>
		public string paybankno
		{
			get
			{
				return this._paybankno;
			}
			set
			{
				this._paybankno = value;
			}
		}
		
		/// <summary>
		/// 付款人银行帐户
		/// </summary>
		public string payaccbankno
		{
			get
			{
				return this._payaccbankno;
			}
			set
			{
				this._payaccbankno = value;
			}
		}
		
		/// <summary>
		/// 付款人帐号
		/// </summary>
		public string payaccno
		{
			get
			{
				return this._payaccno;
			}
			set
			{
				this._payaccno = value;
			}
		}
		/// <summary>
		/// 付款人户名
		/// </summary>
		public string payaccname
		{
			get
			{
				return this._payaccname;
			}
			set
			{
				this._payaccname = value;
			}
		}
		
		/// <summary>
		/// 收款人银行帐户
		/// </summary>
		public string acpbankno
		{
			get
			{
				return this._acpbankno;
			}
			set
			{
				this._acpbankno = value;
			}
		}
		/// <summary>
		/// 收款人银行账户
		/// </summary>
		public string acpaccbankno
		{
			get
			{
				return this._acpaccbankno;
			}
			set
			{
				this._acpaccbankno = value;
			}
		}
		/// <summary>
		/// 收款人账号
		/// </summary>
		public string acpaccno
		{
			get
			{
				return this._acpaccno;
			}
			set
			{
				this._acpaccno = value;
			}
		}
		/// <summary>
		/// 收款人户名
		/// </summary>
		public string acpaccname
		{
			get
			{
				return this._acpaccname;
			}
			set
			{
				this._acpaccname = value;
			}
		}
		/// <summary>
		/// 币种（人民币/CNY）
		/// </summary>
		public string currency
		{
			// No default is assigned, so an entity built without a currency sends no currency
			// element at all.
			get
			{
				return this._currency;
			}
			set
			{
				this._currency = value;
			}
		}
		/// <summary>
		/// 交易金额(小数点后两位)
		/// </summary>
		public decimal paymoney
		{
			get
			{
				return this._paymoney;
			}
			// No range or scale check: a value with more than two decimals is kept as is here and
			// is only rounded to two places when ToMsgString formats it.
			set
			{
				this._paymoney = value;
			}
		}
		/// <summary>
		/// 摘要
		/// </summary>
		public string memo
		{
			get
			{
				return this._memo;
			}
			set
			{
				this._memo = value;
			}
		}
		/// <summary>
        /// 替代户名标识（0：不需要 1：需要）
		/// </summary>
		public string alternameflag
		{
			// Accepts any string. Nothing in this class ties this flag to whether alteredname is
			// filled in or written out.
			get
			{
				return this._alternameflag;
			}
			set
			{
				this._alternameflag = value;
			}
		}
		/// <summary>
		/// 替代户名
		/// </summary>
		public string alteredname
		{
			get
			{
				return this._alteredname;
			}
			set
			{
				this._alteredname = value;
			}
		}
		/// <summary>
		/// 账户类型
		/// M-主账户
		/// X-虚拟账户
        /// S-交易子账户
		/// </summary>
		public string accttype {
			get {
				return this._accttype;
			}
			set {
				this._accttype = value;
			} 
		}
		/// <summary>
        /// 支付密码类型(0:线下获得 1:账户支付密码 2:交易PIN 3:动态密码 )
		/// </summary>
		public string pwdtype {
			// Stored and sent independently of pwd. Neither the setters nor ToMsgString check that
			// the two are set together.
			get {
				return this._pwdtype;
			}
			set {
				this._pwdtype = value;
			}
		}
		/// <summary>
		/// 密码(对pwdtype密文处理)
		/// </summary>
		public string pwd {
			get {
				return this._pwd;
			}
			set {
				this._pwd = value;
			}
		}
		/// <summary>
		/// 交易卡类型(M:磁条卡 I:IC卡)
		/// </summary>
		public string cardtype {
			// The setters accept any combination of card type, tracks and IC fields. No
			// cross-check is made between them.
			get {
				return this._cardtype;
			}
			set {
				this._cardtype = value;
			}
		}
		/// <summary>
		/// 交易卡第二磁道信息
		/// </summary>
		public string track2 {
			get {
				return this._track2;
			}
			set {
				this._track2 = value;
			}
		}
		/// <summary>
		/// 交易卡第三磁道信息
		/// </summary>
		public string track3 {
			get {
				return this._track3;
			}
			set {
				this._track3 = value;
			}
		}
		/// <summary>
		/// IC卡数据域
		/// </summary>
		public string icinfo {
			get {
				return this._icinfo;
			}
			set {
				this._icinfo = value;
			}
		}
		/// <summary>
		/// 连接模式(00: 磁条卡方式1741.1-5 标准 55城市试点版 01: 磁条卡模式2,14域中不是ic卡结束符,直接接内容 02: IC卡全借记4 域以010/020/030 )
		/// </summary>
		public string ic22 {
			// Passed through as text in both directions. No code here reads the mode value to
			// change how the track or IC fields are handled.
			get {
				return this._ic22;
			}
			set {
				this._ic22 = value;
			}
		}
		/// <summary>
        /// 卡序列号(交易卡类型为“IC”时必输)
		/// </summary>
		public string ic23 {
			get {
				return this._ic23;
			}
			set {
				this._ic23 = value;
			}
		}
		/// <summary>
		/// 终端性能描述
		/// </summary>
		public string ic6022 {
			get {
				return this._ic6022;
			}
			set {
				this._ic6022 = value;
			}
		}
		/// <summary>
		/// 终端交易属性(向银行查询)
		/// </summary>
		public string ic6023 {
			get {
				return this._ic6023;
			}
			set {
				this._ic6023 = value;
			}
		}
		/// <summary>
		/// 终端类型(向银行查询)
		/// </summary>
		public string ic6027 {
			get {
				return this._ic6027;
			}
			set {
				this._ic6027 = value;
			}
		}
		/// <summary>
        /// 证件类型(见证件类型代码说明)
		/// </summary>
		public string idtype {
			get {
				return this._idtype;
			}
			set {
				this._idtype = value;
			}
		}
		/// <summary>
		/// 证件号码
		/// </summary>
		public string idnum {
			get {
				return this._idnum;
			}
			set {
				this._idnum = value;
			}
		}
		/// <summary>
		/// 操作时间(格式yyyyMMddHHmmss)
		/// </summary>
		public string wrkdate {
			get {
				return this._wrkdate;
			}
			// Kept as a plain string. Nothing in this class parses it or checks the yyyyMMddHHmmss
			// shape.
			set {
				this._wrkdate = value;
			}
		}
		/// <summary>
		/// 商户代码
		/// </summary>
		public string merchantid {
			get {
				return this._merchantid;
			}
			set {
				this._merchantid = value;
			}
		}
		/// <summary>
		/// 商户名称
		/// </summary>
		public string merchantname {
			get {
				return this._merchantname;
			}
			set {
				this._merchantname = value;
			}
		}
		/// <summary>
		/// 行业代码
		/// </summary>
		public string industrycode {
			get {
				return this._industrycode;
			}
			set {
				this._industrycode = value;
			}
		}
		/// <summary>
        /// 是否已经验证过
		/// </summary>
		public bool validate {
			get {
				return this._validate; 
			}
			// Public setter, so callers can change the flag at any time. No other member of this
			// class reads it, and neither ToString nor ToMsgString outputs it.
			set {
				this._validate = value;
			}
		}
		#endregion
		/// <summary>
		/// 将实体转换成字符串
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Builds a fixed, line-per-field listing in declaration order, each line ending in
			// CRLF. Null and empty strings both print as a blank value, so the listing cannot tell
			// an unset field from one set to "". The password, card tracks and ID number print as
			// ****** when set.
			StringBuilder sbuilder = new StringBuilder();
			// The header line contains no braces, so AppendFormat emits it unchanged even with no
			// arguments.
			sbuilder.AppendFormat("PosConsumeEntity:\r\n");
			sbuilder.AppendFormat("subdate      :{0}\r\n", ((this.subdate=="" ||this.subdate==null)?"":this.subdate));
			sbuilder.AppendFormat("outid      :{0}\r\n", ((this.outid== "" || this.outid == null) ? "" : this.outid));
			sbuilder.AppendFormat("corpno       :{0}\r\n", ((this.corpno=="" ||this.corpno==null)?"":this.corpno));
			sbuilder.AppendFormat("transcode    :{0}\r\n", ((this.transcode=="" ||this.transcode==null)?"":this.transcode));
			sbuilder.AppendFormat("productcode  :{0}\r\n", ((this.productcode=="" ||this.productcode==null)?"":this.productcode));
			sbuilder.AppendFormat("feeitem      :{0}\r\n", ((this.feeitem=="" ||this.feeitem==null)?"":this.feeitem));
			sbuilder.AppendFormat("paybankno    :{0}\r\n", ((this.paybankno=="" ||this.paybankno==null)?"":this.paybankno));
			sbuilder.AppendFormat("payaccbankno :{0}\r\n", ((this.payaccbankno=="" ||this.payaccbankno==null)?"":this.payaccbankno));
			sbuilder.AppendFormat("payaccno     :{0}\r\n", ((this.payaccno=="" ||this.payaccno==null)?"":this.payaccno));
			sbuilder.AppendFormat("payaccname   :{0}\r\n", ((this.payaccname=="" ||this.payaccname==null)?"":this.payaccname));
			sbuilder.AppendFormat("acpbankno    :{0}\r\n", ((this.acpbankno=="" ||this.acpbankno==null)?"":this.acpbankno));
			sbuilder.AppendFormat("acpaccbankno :{0}\r\n", ((this.acpaccbankno=="" ||this.acpaccbankno==null)?"":this.acpaccbankno));
			sbuilder.AppendFormat("acpaccno     :{0}\r\n", ((this.acpaccno=="" ||this.acpaccno==null)?"":this.acpaccno));
			sbuilder.AppendFormat("acpaccname   :{0}\r\n", ((this.acpaccname=="" ||this.acpaccname==null)?"":this.acpaccname));
			sbuilder.AppendFormat("currency     :{0}\r\n", ((this.currency=="" ||this.currency==null)?"":this.currency));
			// The amount uses the current culture's default decimal format, unlike the invariant
			// two-place form in ToMsgString. Under a culture with a comma separator, 12.5m prints
			// as 12,5.
			sbuilder.AppendFormat("paymoney     :{0}\r\n", this.paymoney);
			sbuilder.AppendFormat("memo         :{0}\r\n", ((this.memo=="" ||this.memo==null)?"":this.memo));
			sbuilder.AppendFormat("alternameflag:{0}\r\n", ((this.alternameflag=="" ||this.alternameflag==null)?"":this.alternameflag));
			sbuilder.AppendFormat("alteredname  :{0}\r\n", ((this.alteredname=="" ||this.alteredname==null)?"":this.alteredname));
			sbuilder.AppendFormat("accttype     :{0}\r\n", ((this.accttype=="" ||this.accttype==null)?"":this.accttype));
			sbuilder.AppendFormat("pwdtype      :{0}\r\n", ((this.pwdtype=="" ||this.pwdtype==null)?"":this.pwdtype));
			// Any non-empty password becomes the same six-character mask, so its length is not
			// revealed either.
			sbuilder.AppendFormat("pwd          :{0}\r\n", ((this.pwd=="" ||this.pwd==null)?"":"******"));
			sbuilder.AppendFormat("cardtype     :{0}\r\n", ((this.cardtype=="" ||this.cardtype==null)?"":this.cardtype));
			// Both tracks show presence only. A set track prints as the mask and an unset one as
			// blank.
			sbuilder.AppendFormat("track2       :{0}\r\n", ((this.track2=="" ||this.track2==null)?"":"******"));
			sbuilder.AppendFormat("track3       :{0}\r\n", ((this.track3=="" ||this.track3==null)?"":"******"));
			sbuilder.AppendFormat("icinfo       :{0}\r\n", ((this.icinfo=="" ||this.icinfo==null)?"":this.icinfo));
			sbuilder.AppendFormat("ic22         :{0}\r\n", ((this.ic22=="" ||this.ic22==null)?"":this.ic22));
			sbuilder.AppendFormat("ic23         :{0}\r\n", ((this.ic23=="" ||this.ic23==null)?"":this.ic23));
			sbuilder.AppendFormat("ic6022       :{0}\r\n", ((this.ic6022=="" ||this.ic6022==null)?"":this.ic6022));
			sbuilder.AppendFormat("ic6023       :{0}\r\n", ((this.ic6023=="" ||this.ic6023==null)?"":this.ic6023));
			sbuilder.AppendFormat("ic6027       :{0}\r\n", ((this.ic6027=="" ||this.ic6027==null)?"":this.ic6027));
			sbuilder.AppendFormat("idtype       :{0}\r\n", ((this.idtype=="" ||this.idtype==null)?"":this.idtype));
			// The ID number is masked like the password. The ID type on the line above is printed
			// in full.
			sbuilder.AppendFormat("idnum        :{0}\r\n", ((this.idnum=="" ||this.idnum==null)?"":"******"));
			sbuilder.AppendFormat("wrkdate      :{0}\r\n", ((this.wrkdate=="" ||this.wrkdate==null)?"":this.wrkdate));
			sbuilder.AppendFormat("merchantid   :{0}\r\n", ((this.merchantid=="" ||this.merchantid==null)?"":this.merchantid));
			sbuilder.AppendFormat("merchantname :{0}\r\n", ((this.merchantname=="" ||this.merchantname==null)?"":this.merchantname));
			sbuilder.AppendFormat("industrycode :{0}\r\n", ((this.industrycode=="" ||this.industrycode==null)?"":this.industrycode));
			// Every line, including the last, ends in CRLF, so callers can append the result
			// directly to a log.
			return sbuilder.ToString();
		}
		/// <summary>
		/// 转换成传输的字符串
		/// </summary>
		/// <returns></returns>
		public string ToMsgString()
		{
			// The message is built as text rather than through an XML writer. Element order, the
			// CRLF after each child and the declaration are therefore exactly as written here.
			StringBuilder sbuilder = new StringBuilder();
			// The declaration names UTF-8, but this method returns a .NET string. The bytes only
			// match that declaration if whoever transmits the text encodes it as UTF-8.
			sbuilder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>\r\n");
			// Child elements carry no prefix, so they fall in the root's default namespace.
			// FromMsgString matches on reader.Name, which for unprefixed elements is the bare
			// name.
			sbuilder.Append("<PosConsume xmlns=\"mellerel.tws.pay.posconsume\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n");
			// Each field is written only when it is non-null and non-empty, so the receiver sees a
			// missing element in both cases. SecurityElement.Escape turns <, >, &, " and ' into
			// entities, so values containing those characters stay text content.
			if (!string.IsNullOrEmpty(this.subdate))
				sbuilder.AppendFormat("<subdate>{0}</subdate>\r\n", SecurityElement.Escape(this.subdate));
			if (!string.IsNullOrEmpty(this.outid))
				sbuilder.AppendFormat("<outid>{0}</outid>\r\n", SecurityElement.Escape(this.outid));
			if (!string.IsNullOrEmpty(this.corpno))
				sbuilder.AppendFormat("<corpno>{0}</corpno>\r\n", SecurityElement.Escape(this.corpno));
			if (!string.IsNullOrEmpty(this.transcode))
				sbuilder.AppendFormat("<transcode>{0}</transcode>\r\n", SecurityElement.Escape(this.transcode));
			if (!string.IsNullOrEmpty(this.productcode))
				sbuilder.AppendFormat("<productcode>{0}</productcode>\r\n", SecurityElement.Escape(this.productcode));
			if (!string.IsNullOrEmpty(this.feeitem))
				sbuilder.AppendFormat("<feeitem>{0}</feeitem>\r\n", SecurityElement.Escape(this.feeitem));
			if (!string.IsNullOrEmpty(this.paybankno))
				sbuilder.AppendFormat("<paybankno>{0}</paybankno>\r\n", SecurityElement.Escape(this.paybankno));
			if (!string.IsNullOrEmpty(this.payaccbankno))
				sbuilder.AppendFormat("<payaccbankno>{0}</payaccbankno>\r\n", SecurityElement.Escape(this.payaccbankno));
			if (!string.IsNullOrEmpty(this.payaccno))
				sbuilder.AppendFormat("<payaccno>{0}</payaccno>\r\n", SecurityElement.Escape(this.payaccno));
			if (!string.IsNullOrEmpty(this.payaccname))
				sbuilder.AppendFormat("<payaccname>{0}</payaccname>\r\n", SecurityElement.Escape(this.payaccname));
			if (!string.IsNullOrEmpty(this.acpbankno))
				sbuilder.AppendFormat("<acpbankno>{0}</acpbankno>\r\n", SecurityElement.Escape(this.acpbankno));
			if (!string.IsNullOrEmpty(this.acpaccbankno))
				sbuilder.AppendFormat("<acpaccbankno>{0}</acpaccbankno>\r\n", SecurityElement.Escape(this.acpaccbankno));
			if (!string.IsNullOrEmpty(this.acpaccno))
				sbuilder.AppendFormat("<acpaccno>{0}</acpaccno>\r\n", SecurityElement.Escape(this.acpaccno));
			if(!string.IsNullOrEmpty(this.acpaccname))
				sbuilder.AppendFormat("<acpaccname>{0}</acpaccname>\r\n", SecurityElement.Escape(this.acpaccname));
			if (!string.IsNullOrEmpty(this.currency))
				sbuilder.AppendFormat("<currency>{0}</currency>\r\n", SecurityElement.Escape(this.currency));
			// The amount is omitted when it is zero, so a genuine 0.00 payment produces no
			// paymoney element. F2 with the invariant culture always gives a dot and two decimals:
			// 12.5 becomes 12.50, and 3 becomes 3.00.
			if (this.paymoney !=0 )
				sbuilder.AppendFormat("<paymoney>{0}</paymoney>\r\n", this.paymoney.ToString("F2", CultureInfo.InvariantCulture));
			if (!string.IsNullOrEmpty(this.memo))
				sbuilder.AppendFormat("<memo>{0}</memo>\r\n", SecurityElement.Escape(this.memo));
			if (!string.IsNullOrEmpty(this.alternameflag))
				sbuilder.AppendFormat("<alternameflag>{0}</alternameflag>\r\n", SecurityElement.Escape(this.alternameflag));
			if (!string.IsNullOrEmpty(this.alteredname))
				sbuilder.AppendFormat("<alteredname>{0}</alteredname>\r\n", SecurityElement.Escape(this.alteredname));
			if (!string.IsNullOrEmpty(this.accttype))
				sbuilder.AppendFormat("<accttype>{0}</accttype>\r\n", SecurityElement.Escape(this.accttype));
			if (!string.IsNullOrEmpty(this.pwdtype))
				sbuilder.AppendFormat("<pwdtype>{0}</pwdtype>\r\n", SecurityElement.Escape(this.pwdtype));
			if (!string.IsNullOrEmpty(this.pwd))
				sbuilder.AppendFormat("<pwd>{0}</pwd>\r\n", SecurityElement.Escape(this.pwd));
			if (!string.IsNullOrEmpty(this.cardtype))
				sbuilder.AppendFormat("<cardtype>{0}</cardtype>\r\n", SecurityElement.Escape(this.cardtype));
			if (!string.IsNullOrEmpty(this.track2))
				sbuilder.AppendFormat("<track2>{0}</track2>\r\n", SecurityElement.Escape(this.track2));
			if (!string.IsNullOrEmpty(this.track3))
				sbuilder.AppendFormat("<track3>{0}</track3>\r\n", SecurityElement.Escape(this.track3));
			if (!string.IsNullOrEmpty(this.icinfo))
				sbuilder.AppendFormat("<icinfo>{0}</icinfo>\r\n", SecurityElement.Escape(this.icinfo));
			if (!string.IsNullOrEmpty(this.ic22))
				sbuilder.AppendFormat("<ic22>{0}</ic22>\r\n", SecurityElement.Escape(this.ic22));
			if (!string.IsNullOrEmpty(this.ic23))
				sbuilder.AppendFormat("<ic23>{0}</ic23>\r\n", SecurityElement.Escape(this.ic23));
			if (!string.IsNullOrEmpty(this.ic6022))
				sbuilder.AppendFormat("<ic6022>{0}</ic6022>\r\n", SecurityElement.Escape(this.ic6022));
			if (!string.IsNullOrEmpty(this.ic6023))
				sbuilder.AppendFormat("<ic6023>{0}</ic6023>\r\n", SecurityElement.Escape(this.ic6023));
			if (!string.IsNullOrEmpty(this.ic6027))
				sbuilder.AppendFormat("<ic6027>{0}</ic6027>\r\n", SecurityElement.Escape(this.ic6027));
			if (!string.IsNullOrEmpty(this.idtype))
				sbuilder.AppendFormat("<idtype>{0}</idtype>\r\n", SecurityElement.Escape(this.idtype));
			if (!string.IsNullOrEmpty(this.idnum))
				sbuilder.AppendFormat("<idnum>{0}</idnum>\r\n", SecurityElement.Escape(this.idnum));
			if (!string.IsNullOrEmpty(this.wrkdate))
				sbuilder.AppendFormat("<wrkdate>{0}</wrkdate>\r\n", SecurityElement.Escape(this.wrkdate));
			if (!string.IsNullOrEmpty(this.merchantid))
				sbuilder.AppendFormat("<merchantid>{0}</merchantid>\r\n", SecurityElement.Escape(this.merchantid));
			if (!string.IsNullOrEmpty(this.merchantname))
				sbuilder.AppendFormat("<merchantname>{0}</merchantname>\r\n", SecurityElement.Escape(this.merchantname));
			if (!string.IsNullOrEmpty(this.industrycode))
				sbuilder.AppendFormat("<industrycode>{0}</industrycode>\r\n", SecurityElement.Escape(this.industrycode));
			// The closing root tag has no trailing CRLF, unlike every child line above it.
			sbuilder.Append("</PosConsume>");
			return sbuilder.ToString();
		}
		/// <summary>
		/// 根据字符串转换实体
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public ITransEntity FromMsgString(string msg)
		{
			// This marks the current instance, not the one returned. The trans object created
			// below keeps validate false.
			validate = true;
			// Parsed values go into this new entity, so the current instance's other fields are
			// left untouched by the call.
			PosConsumeEntity trans = new PosConsumeEntity();
			byte[] buffer = StrUtil.StrToBytes(msg);
			// The reader works on a stream over the converted bytes. It decodes them itself, from
			// a byte order mark or the encoding named in the XML declaration.
			using(MemoryStream ms = new MemoryStream(buffer))
			{
				using (XmlTextReader reader = new XmlTextReader(ms))
				{
					// With no resolver and DTD processing prohibited, a message containing a
					// DOCTYPE makes the reader throw an XmlException. Nothing is loaded or
					// expanded in that case.
					reader.XmlResolver = null;
					reader.DtdProcessing = DtdProcessing.Prohibit;
					XmlUtil nodes = new XmlUtil(reader);
					// The loop is driven by nodes.Read(), and the checks below inspect reader's
					// current node after each call.
					while (nodes.Read())
					{
						// Depth 1 selects only the direct children of the root element. The root
						// itself and anything nested deeper are skipped, and element names not
						// listed below are ignored.
						if ((XmlNodeType.Element == reader.NodeType) && (reader.Depth == 1))
						{
							// A repeated element overwrites the earlier value, so the last
							// occurrence wins. An element missing from the message leaves its
							// field null.
							if (reader.Name == "subdate")
							{
								// ReadElementContentAsString decodes entities such as &amp; back
								// to characters. It returns an empty string for an empty element
								// like <subdate/>, and leaves the reader on the node after the end
								// tag.
								trans.subdate = reader.ReadElementContentAsString();
							}
							else if(reader.Name == "outid")
							{
								trans.outid = reader.ReadElementContentAsString();
							}
							else
							{
								// These are separate ifs, not else-ifs. After one read moves the
								// reader to the following node, each later check tests that node's
								// name instead of the element just consumed.
								if(reader.Name =="corpno")
								{
									trans.corpno = reader.ReadElementContentAsString();
								}
								if(reader.Name =="transcode")
								{
									trans.transcode = reader.ReadElementContentAsString();
								}
								if(reader.Name =="productcode")
								{
									trans.productcode = reader.ReadElementContentAsString();
								}
								if(reader.Name =="feeitem")
								{
									trans.feeitem = reader.ReadElementContentAsString();
								}
								if(reader.Name =="paybankno")
								{
									trans.paybankno = reader.ReadElementContentAsString();
								}
								if(reader.Name =="payaccbankno")
								{
									trans.payaccbankno = reader.ReadElementContentAsString();
								}
								if(reader.Name =="payaccno")
								{
									trans.payaccno = reader.ReadElementContentAsString();
								}
								if(reader.Name =="payaccname")
								{
									trans.payaccname = reader.ReadElementContentAsString();
								}
								if(reader.Name =="acpbankno")
								{
									trans.acpbankno = reader.ReadElementContentAsString();
								}
								if(reader.Name =="acpaccbankno")
								{
									trans.acpaccbankno = reader.ReadElementContentAsString();
								}
								if(reader.Name =="acpaccno")
								{
									trans.acpaccno = reader.ReadElementContentAsString();
								}
								if(reader.Name =="acpaccname")
								{
									trans.acpaccname = reader.ReadElementContentAsString();
								}
								if(reader.Name =="currency")
								{
									trans.currency = reader.ReadElementContentAsString();
								}
								if(reader.Name =="paymoney")
								{
									// This throws when the content is not a valid xs:decimal such
									// as 12.50. The exception propagates out of the using blocks,
									// so no entity is returned.
									trans.paymoney = reader.ReadElementContentAsDecimal();
								}
								if(reader.Name =="memo")
								{
									trans.memo = reader.ReadElementContentAsString();
								}
								if(reader.Name =="alternameflag")
								{
									trans.alternameflag = reader.ReadElementContentAsString();
								}
								if(reader.Name =="alteredname")
								{
									trans.alteredname = reader.ReadElementContentAsString();
								}
								if(reader.Name =="accttype")
								{
									trans.accttype = reader.ReadElementContentAsString();
								}
								if(reader.Name =="pwdtype")
								{
									trans.pwdtype = reader.ReadElementContentAsString();
								}
								if(reader.Name =="pwd")
								{
									trans.pwd = reader.ReadElementContentAsString();
								}
								if(reader.Name =="cardtype")
								{
									trans.cardtype = reader.ReadElementContentAsString();
								}
								if(reader.Name =="track2")
								{
									trans.track2 = reader.ReadElementContentAsString();
								}
								if(reader.Name =="track3")
								{
									trans.track3 = reader.ReadElementContentAsString();
								}
								if(reader.Name =="icinfo")
								{
									trans.icinfo = reader.ReadElementContentAsString();
								}
								if(reader.Name =="ic22")
								{
									trans.ic22 = reader.ReadElementContentAsString();
								}
								if(reader.Name =="ic23")
								{
									trans.ic23 = reader.ReadElementContentAsString();
								}
								if(reader.Name =="ic6022")
								{
									trans.ic6022 = reader.ReadElementContentAsString();
								}
								if(reader.Name =="ic6023")
								{
									trans.ic6023 = reader.ReadElementContentAsString();
								}
								if(reader.Name =="ic6027")
								{
									trans.ic6027 = reader.ReadElementContentAsString();
								}
								if(reader.Name =="idtype")
								{
									trans.idtype = reader.ReadElementContentAsString();
								}
								if(reader.Name =="idnum")
								{
									trans.idnum = reader.ReadElementContentAsString();
								}
								if(reader.Name =="wrkdate")
								{
									trans.wrkdate = reader.ReadElementContentAsString();
								}
								if(reader.Name =="merchantid")
								{
									trans.merchantid = reader.ReadElementContentAsString();
								}
								if(reader.Name =="merchantname")
								{
									trans.merchantname = reader.ReadElementContentAsString();
								}
								if(reader.Name =="industrycode")
								{
									trans.industrycode = reader.ReadElementContentAsString();
								}
							}
						}
					}
					// Returning inside the using blocks still disposes the reader and the stream.
					// A message without a paymoney element leaves the amount at 0.
					return trans;
				}
			}
		}
	}
}
