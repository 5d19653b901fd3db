namespace IxroTra
{
	/// <summary>
	/// Settings for signing and encrypting an outgoing message.
	/// </summary>
	public class SendParamters
	{
		public SendParamters()
		{
			// Encryption is on by default, so encryptCrtPath is used unless encryptFlag is turned
			// off.
			this.encryptFlag = true;
		}
		
    /// <summary>
    /// 接收端的URL
    /// </summary>
    public string wsAddr { get; set; }
    /// <summary>
    /// 发送方签名证书绝对路径
    /// </summary>
    public string signPfxPath { get; set; }
    /// <summary>
    /// 发送方签名证书密码
    /// </summary>
    public string signPfxPwd {get;set;}
    /// <summary>
    /// Schema文件路径
    /// </summary>
    public string schemaPath { get; set; }
    /// <summary>
    /// 传输类型为POST或SOAP
    /// </summary>
    public TransferType transferType {get;set;}
    /// <summary>
    /// 是否加密
    /// </summary>
    public bool encryptFlag{get;set;}
    /// <summary>
    /// 加密证书绝对路径
    /// </summary>
    public string encryptCrtPath{get;set;}
    
	}
}
