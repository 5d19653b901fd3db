/*
 * Turns a message string into a signed, form-encoded POST, sends it over HTTP and decodes the
 * reply. Send calls SendMsg, which calls PackagePostMsg, which calls PackageMsgBody to compress,
 * encrypt and hex-encode the body before the form fields are signed. PackagePostMsg writes the new
 * signature into the shared header, and ParseMsgBody later verifies against whatever that field
 * then holds. Send undoes compression and encryption on the reply according to its bodyencrypt and
 * bodyzip headers, then hands the text to the caller's TransResponse.
 */
using System;
using System.Text;
using System.Net;
using System.Web;
using System.IO;
using IxroTra.Response;

namespace IxroTra
{
    /// <summary>
    /// 企业直连报文发送器
    /// </summary>
    public class DirectMsgSender
    {
        /// <summary>
        /// 传输参数
        /// </summary>
        private SendParamters _transparamters;

        /// <summary>
        /// 报文头
        /// </summary>
        private MsgHeader _header;

        /// <summary>
        /// 需要发送的报文
        /// </summary>
        private string _msg;

        public SendParamters transparamters
        {
            get { return _transparamters; }
            set { _transparamters = value; }
        }

        public MsgHeader header
        {
            get { return _header; }
            set { _header = value; }
        }

        public String Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public DirectMsgSender(MsgHeader header, String msg, SendParamters transParamters)
        {
            this.header = header;
            this.transparamters = transParamters;
            this.Msg = msg;
        }

        /// <summary>
        /// 报文打包
        /// </summary>
        /// <returns>打包后的报文</returns>
        public string PackageMsgBody()
        {
            string rawMsg = this.Msg;

            // Compression is on for any non-empty zipType other than "0", so "1" and "2" both
            // compress, while null or "" sends the body uncompressed.
            var zip = header.zipType != "0" && !string.IsNullOrEmpty(header.zipType);

            var encrypt = transparamters.encryptFlag;

            var encryptCrtPath = transparamters.encryptCrtPath;

            // The steps run in a fixed order: compress, then encrypt, then hex-encode; the
            // receiving side has to undo them in reverse.
            byte[] transportMsg;
            if (zip)
            {
                transportMsg = Zipper.Compress(rawMsg);
            }
            else
            {
                transportMsg = StrUtil.StrToBytes(rawMsg);
            }
            if (encrypt)
            {
                transportMsg = Encryptor.Encrypt(transportMsg, encryptCrtPath);
            }

            return StrUtil.byteToHexStr(transportMsg);
        }

        /// <summary>
        /// 打包POST数据。
        /// </summary>
        /// <returns></returns>
        public string PackagePostMsg()
        {
            var msgBody = PackageMsgBody();
            var data = new StringBuilder();
            var sendTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The fields are appended in alphabetical order of their names, and each one is
            // present even when its value is empty. The signature covers this exact text, so any
            // change to order, names or formatting changes what is signed.
            data.AppendFormat("gatewayversion={0}&", header.gatewayVersion);
            data.AppendFormat("msgbody={0}&", msgBody);
            data.AppendFormat("msgno={0}&", header.msgNo.ToString());
            data.AppendFormat("msgtype={0}&", header.msgType);
            data.AppendFormat("resptype={0}&", header.respType);
            data.AppendFormat("respurl={0}&", header.respUrl);
            data.AppendFormat("returnencrypt={0}&", header.returnEncrypt ? "1" : "0");
            data.AppendFormat("sendtime={0}&", sendTime);
            data.AppendFormat("subnode={0}&", header.subNode);
            data.AppendFormat("version={0}&", header.version);
            data.AppendFormat("ziptype={0}", header.zipType);

            // The signed text ends at ziptype and leaves out the signature field itself.
            var stringToBeSign = data.ToString();
            var bytesToBeSign = StrUtil.StrToBytes(stringToBeSign);
            var signBytes = Signer.SignBytes(bytesToBeSign, transparamters.signPfxPath, transparamters.signPfxPwd);
            // As a side effect this overwrites header.signature, so after packing the header holds
            // the outgoing signature.
            header.signature = StrUtil.byteToHexStr(signBytes);
            // Only the signature is URL-encoded; the other values are inserted as they are.
            data.AppendFormat("&signature={0}", HttpUtility.UrlEncode(header.signature));
            return data.ToString();

        }

        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="msgBody">报文主体</param>
        /// <returns>解析出的报文</returns>
        public string ParseMsgBody(string msgBody, ReceiveParameters receiveParm)
        {
            // The signature is checked on the received bytes before any decryption, against
            // header.signature at call time and the certificate at verifyCrtPath. A mismatch
            // throws before anything is decrypted.
            byte[] cipher = StrUtil.strToToHexByte(msgBody);
            byte[] raw;
            var isvalid = Signer.VerifyMsg(cipher, header.signature, receiveParm.verifyCrtPath);
            if (!isvalid)
                throw new Exception("验证报文失败");
            if (receiveParm.encryptFlag)
                raw = Encryptor.Decrypt(cipher, receiveParm.decryptPfxPath, receiveParm.decryptPfxPwd);
            else
                raw = cipher;

            // Only zipType "1" triggers decompression here, whereas packing compresses for any
            // non-empty value other than "0".
            if (header.zipType == "1")
            {
                raw = Zipper.DeCompress(raw);
            }
            return StrUtil.BytesToStr(raw);
        }

        /// <summary>
        /// 发送报文
        /// </summary>
        /// <returns></returns>
        private ResponseInfo SendMsg()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(transparamters.wsAddr);
            var data = PackagePostMsg();
            byte[] byteArray = StrUtil.StrToBytes(data);
            request.Method = "POST";
            request.ContentLength = byteArray.LongLength;
            request.ContentType = "application/x-www-form-urlencoded";
            Stream newStream = request.GetRequestStream();
            // Send the data.
            newStream.Write(byteArray, 0, byteArray.Length);
            newStream.Close();

            // GetResponse throws a WebException for error status codes, so only successful replies
            // reach the reading below.
            HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();
            ResponseInfo response = new ResponseInfo();
            StreamReader reader = new StreamReader(httpResponse.GetResponseStream());
            var content = reader.ReadToEnd();
            reader.Close();
            httpResponse.Close();
            // A missing header leaves its field null, which Send treats like any value other than
            // "1".
            response.bodyEncrypt = httpResponse.Headers["bodyencrypt"];
            response.bodyZip = httpResponse.Headers["bodyzip"];
            response.signature = httpResponse.Headers["signature"];
            response.orignalMsg = content;

            return response;
        }

        public void Send(TransResponse response)
        {
            // SendMsg runs outside the try block, so network and packing errors propagate without
            // being logged.
            ResponseInfo res = SendMsg();
            try
            {
                var result = res.orignalMsg;
                // There are four cases. Encrypted but not zipped decrypts straight to text.
                // Encrypted and zipped decrypts to bytes, then decompresses. Zipped only
                // hex-decodes, then decompresses. Neither keeps the body as received. Decryption
                // uses the signing key file and password from the send parameters.
                if (res.bodyEncrypt == "1" && res.bodyZip != "1")
                    result = Encryptor.DecryptToString(res.orignalMsg, transparamters.signPfxPath,
                        transparamters.signPfxPwd);
                if (res.bodyZip == "1")
                {
                    var zipped = res.bodyEncrypt == "1"
                        ? Encryptor.DecryptToBytes(res.orignalMsg, transparamters.signPfxPath, transparamters.signPfxPwd)
                        : StrUtil.strToToHexByte(result);
                    result = StrUtil.BytesToStr(Zipper.DeCompress(zipped));
                }
                res.msg = result;
            }
            catch (Exception ex)
            {
                // This logs only the message and rethrows with the original stack trace.
                Logger.Log(ex.Message);
                throw;
            }
            // Parsing runs outside the try block, so its failures are not logged here.
            response.ParseFromString(res.msg);
        }
    }
}
