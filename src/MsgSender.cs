/*
 * Builds, sends and decodes gateway messages over HTTP POST. PackageMsgBody turns the entity into
 * a hex body, compressing and then encrypting it as the header and send parameters ask.
 * PackagePostMsg wraps that body in form fields with alphabetical keys and signs them. Send posts
 * the result, then undoes encryption and compression on the reply as its response headers say, and
 * hands the text to the response object. ParseMsgBody runs the reverse path for an incoming body,
 * checked against whatever header.signature holds.
 */
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System;
using IxroTra.Entity;
using IxroTra.Response;
using System.Text;
using System.Security.Cryptography;

namespace IxroTra
{
    /// <summary>
    /// Every packaging and sending step reads the header, entity and send parameters given to the
    /// constructor.
    /// </summary>
    public class MsgSender
	{
		public SendParamters transparamters{get;set;}
		public MsgHeader header{get;set;}
		public ITransEntity entity{set;get;}
		
		public MsgSender(MsgHeader header, ITransEntity transEntity,SendParamters transParamters)
		{
			this.header = header;
			this.transparamters = transParamters;
			this.entity = transEntity;
		}
		
		public string PackageMsgBody()
		{
			string orimsgbody = entity.ToMsgString();
			string signpfx = transparamters.signPfxPath;
			// Any zipType other than null, empty or "0" turns compression on, e.g. "1".
			bool needCompress = header.zipType!="0" && !string.IsNullOrEmpty(header.zipType);
			bool encryptFlag = transparamters.encryptFlag;
			string encCrtFile =  transparamters.encryptCrtPath;
			Logger.Log("orimsgbody:" + (encryptFlag ? "******" : orimsgbody));
			Logger.Log("signpfx:" + signpfx);
			Logger.Log("signPfxPwd:******");
			Logger.Log("needCompress:" + needCompress.ToString());
			Logger.Log("encryptFlag:" + encryptFlag.ToString());
			Logger.Log("encCrtFile:" + encCrtFile);
			byte[] desmsg;
			if(needCompress)
			{
				desmsg = Zipper.Compress(orimsgbody);
			}
			else
			{
				desmsg = StrUtil.StrToBytes(orimsgbody);
			}
			// Compression runs before encryption, so the receiver must decrypt first and
			// decompress second.
			if(encryptFlag)
			{
				desmsg = Encryptor.Encrypt(desmsg,encCrtFile);
			}
			// Uppercase hex keeps the binary body free of characters that would need URL encoding
			// in the form post.
			string hexString = StrUtil.byteToHexStr(desmsg);
			Logger.Log("desmsgbody:" + hexString);
			return hexString;
		}
		
		public string PackagePostMsg()
		{
			string msgBody = this.PackageMsgBody();
			Logger.Log("package_1");
			StringBuilder builder = new StringBuilder();
			string strSendTime = DateTime.Now.ToString("yyyyMMddHHmmss");
			
			// Keys go in alphabetical order and empty optional fields are left out. Each pair ends
			// with '&' except ziptype, and the signature covers exactly this string.
			if(!string.IsNullOrEmpty(this.header.gatewayVersion))
				builder.AppendFormat("gatewayversion={0}&",this.header.gatewayVersion);
			if(!string.IsNullOrEmpty(msgBody))
				builder.AppendFormat("msgbody={0}&",msgBody);
			builder.AppendFormat("msgno={0}&",this.header.msgNo.ToString());
			if(!string.IsNullOrEmpty(header.msgType))
				builder.AppendFormat("msgtype={0}&",this.header.msgType);
			if(!string.IsNullOrEmpty(header.respType))
				builder.AppendFormat("resptype={0}&",this.header.respType);
			if(!string.IsNullOrEmpty(header.respUrl))
				builder.AppendFormat("respurl={0}&",this.header.respUrl);
			builder.AppendFormat("returnencrypt={0}&",this.header.returnEncrypt?"1":"0");
			if(!string.IsNullOrEmpty(strSendTime))
				builder.AppendFormat("sendtime={0}&",strSendTime);
			if(!string.IsNullOrEmpty(header.subNode))
				builder.AppendFormat("subnode={0}&",this.header.subNode);
			if(!string.IsNullOrEmpty(header.version))
				builder.AppendFormat("version={0}&",this.header.version);
			if(!string.IsNullOrEmpty(header.zipType))
				builder.AppendFormat("ziptype={0}",this.header.zipType);
			
			string tosignXml = builder.ToString();
			Logger.Log("package_2");
			byte[] toSignByteData = StrUtil.StrToBytes(tosignXml);
			Logger.Log("package_3");
		  // Signs the UTF-8 bytes of the field string with the sender's pfx. The signature field
		  // is added only afterwards, so it is not part of the signed data.
		  byte[] signByteData = Signer.SignBytes(toSignByteData,transparamters.signPfxPath,transparamters.signPfxPwd);
		  Logger.Log("package_4");
				                                            
			// Stored on the shared header, so a later ParseMsgBody on this instance verifies
			// against this value unless it is replaced.
			header.signature = StrUtil.byteToHexStr(signByteData);
			Logger.Log("package_5");
			builder.AppendFormat("&signature={0}",HttpUtility.UrlEncode(header.signature));
			Logger.Log("package_6");
			Logger.Log("postdata:" + builder.ToString());
			return builder.ToString();
		}
		
		/// <summary>
		/// Expects msgBody as hex. The signature is checked on the still-encrypted bytes, which are
		/// then decrypted and, only when zipType is "1", gunzipped before being read as UTF-8.
		/// </summary>
		public string ParseMsgBody(string msgBody,ReceiveParameters receiveParm)
		{
			byte[] strMsgBody = StrUtil.strToToHexByte(msgBody);
			byte[] decMsgBody;
			if(!Signer.VerifyMsg(strMsgBody,header.signature,receiveParm.verifyCrtPath))
				throw new Exception("验证报文失败");
			
			if(receiveParm.encryptFlag)
				decMsgBody = Encryptor.Decrypt(strMsgBody,receiveParm.decryptPfxPath,receiveParm.decryptPfxPwd);
			else
				decMsgBody = strMsgBody;
			
			if(this.header.zipType=="1")
			{
				decMsgBody = Zipper.DeCompress(decMsgBody);
			}
			return StrUtil.BytesToStr(decMsgBody);
		}
		
		private ResponseInfo SendMsg()
		{
			
			HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(transparamters.wsAddr);
			string toPost = this.PackagePostMsg();
			
			byte[] byteData =StrUtil.StrToBytes(toPost);
					
			httpReq.Method ="POST";
			httpReq.ContentLength = byteData.LongLength;
			httpReq.ContentType = "application/x-www-form-urlencoded";
			
			
			Stream postStream = httpReq.GetRequestStream();
			postStream.Write(byteData,0,byteData.Length);
			postStream.Close();
			
			Logger.Log("发送报文完成");
			// The reply body is read as text, and the bodyencrypt, bodyzip and signature response
			// headers are copied into the ResponseInfo.
			HttpWebResponse webResp = (HttpWebResponse)httpReq.GetResponse();
			
			ResponseInfo respInfo = new ResponseInfo();
			StreamReader sr = new StreamReader(webResp.GetResponseStream());
			string strRespData = sr.ReadToEnd();
			sr.Close();
			webResp.Close();
			
			Logger.Log("接收报文完成");
			//parse response http
		  respInfo.bodyEncrypt= webResp.Headers["bodyencrypt"];
			respInfo.bodyZip = webResp.Headers["bodyzip"];
			respInfo.signature = webResp.Headers["signature"];
			respInfo.orignalMsg = strRespData;
			Logger.Log("bodyEncrypt:" + respInfo.bodyEncrypt);
			Logger.Log("bodyZip:" + respInfo.bodyZip);
			Logger.Log("signature:" + respInfo.signature);
			Logger.Log("orignalMsg:" + respInfo.orignalMsg);
			
			return respInfo;
		}
		
		public void Send(TransResponse response)
		{		
			Logger.Log("发送报文开始");
			ResponseInfo info = this.SendMsg();
			try
			{
				response.orignalMsg = info.orignalMsg;
				string decOriginalMsg = info.orignalMsg;
				// Encrypted and zipped: decrypted to bytes, then gunzipped. Encrypted only:
				// decrypted to text. Zipped only: hex-decoded, then gunzipped. Otherwise the raw
				// text is kept. Decryption uses the sender's signing pfx and password.
				if(info.bodyEncrypt=="1")
				{
					if(info.bodyZip=="1")
					{
						byte[] decbytes = Encryptor.DecryptToBytes(info.orignalMsg,this.transparamters.signPfxPath,this.transparamters.signPfxPwd);
						response.orignalMsg = StrUtil.BytesToStr(Zipper.DeCompress(decbytes));
					}
					else
					{
						decOriginalMsg = Encryptor.DecryptToString(info.orignalMsg,this.transparamters.signPfxPath,this.transparamters.signPfxPwd);
						response.orignalMsg =decOriginalMsg;
					}
				}
				else
				{
					if(info.bodyZip=="1")
					{
						response.orignalMsg = StrUtil.BytesToStr(Zipper.DeCompress(StrUtil.strToToHexByte(decOriginalMsg)));
					}
				}
				
				
				Logger.Log("desMsg:" + info.orignalMsg);
				Logger.Log("orignalMsg:" + (info.bodyEncrypt=="1" ? "******" : response.orignalMsg));
			
			}
			catch(Exception ex)
			{
				Logger.Log(ex.Message);
				// Rethrows after logging with the stack intact, leaving response only partly
				// filled.
				throw;
			}

			
			// Parsing runs on the decoded text, and the encrypt, zip and signature fields are set
			// after it.
			response.ParseFromString(response.orignalMsg);
			response.bodyEncrypt = info.bodyEncrypt=="1";
			response.bodyZip = info.bodyZip=="1";
			response.signature = info.signature;
		}
	}
}
