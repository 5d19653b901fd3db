// Stand-in for the bank gateway: it does the gateway's side of the wire format (signature check,
// decrypt, gunzip, a signed reply that echoes the request's fields) so the library can be run and
// tested without the bank's server. It has no bank business logic.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using IxroTra;

namespace Gateway
{
    public static class Program
    {
        const string Password = "ixrotra";
        static readonly string Certs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certs");

        static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Gateway stand-in listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1:port and answers each POST on a background thread.</summary>
        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                    Answer(listener.GetContext());
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context)
        {
            string post;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                post = reader.ReadToEnd();
            int at = post.IndexOf("&signature=", StringComparison.Ordinal);
            string signed = at < 0 ? post : post.Substring(0, at);
            var fields = HttpUtility.ParseQueryString(signed);
            bool zip = fields["ziptype"] == "1", encrypt = fields["returnencrypt"] == "1";

            bool verified = false;
            try
            {
                verified = at >= 0 && Signer.VerifyMsg(signed, HttpUtility.UrlDecode(post.Substring(at + 11)), Path.Combine(Certs, "corp.crt"), false);
            }
            catch (Exception) { }

            // The post does not say whether the body is encrypted: read it decrypted, else as it was sent.
            XElement request = null;
            byte[] sent = StrUtil.strToToHexByte(fields["msgbody"] ?? "");
            foreach (bool decrypt in new[] { true, false })
                if (request == null)
                    try
                    {
                        byte[] body = decrypt ? Encryptor.Decrypt(sent, Path.Combine(Certs, "bank.pfx"), Password) : sent;
                        if (zip)
                            body = Zipper.DeCompress(body);
                        request = XDocument.Parse(StrUtil.BytesToStr(body)).Root;
                    }
                    catch (Exception) { }

            string status = verified && request != null ? "0" : "1";
            string procode = !verified ? "9001" : request == null ? "9002" : "0000";
            string remark = !verified ? "signature check failed" : request == null ? "body could not be read" : "accepted";
            string root = request == null ? "Reply" : request.Name.LocalName;
            var xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            xml.AppendFormat("<{0}>\r\n<status>{1}</status>\r\n<procode>{2}</procode>\r\n<remark>{3}</remark>\r\n", root, status, procode, remark);
            if (status == "0")
                foreach (var element in request.Elements())
                {
                    string name = element.Name.LocalName;
                    if (!element.HasElements && element.Value != "" && name != "status" && name != "procode" && name != "remark")
                        xml.AppendFormat("<{0}>{1}</{0}>\r\n", name, SecurityElement.Escape(element.Value));
                }
            xml.AppendFormat("</{0}>", root);

            string reply = xml.ToString();
            if (zip || encrypt)
            {
                byte[] bytes = zip ? Zipper.Compress(reply) : StrUtil.StrToBytes(reply);
                if (encrypt)
                    bytes = Encryptor.Encrypt(bytes, Path.Combine(Certs, "corp.crt"));
                reply = StrUtil.byteToHexStr(bytes);
            }
            byte[] data = StrUtil.StrToBytes(reply);
            var response = context.Response;
            response.Headers["bodyzip"] = zip ? "1" : "0";
            response.Headers["bodyencrypt"] = encrypt ? "1" : "0";
            response.Headers["signature"] = Signer.SignMsg(reply, Path.Combine(Certs, "bank.pfx"), Password);
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
            Console.WriteLine("{0} {1} ziptype={2} returnencrypt={3}: {4} {5} {6}", DateTime.Now.ToString("HH:mm:ss"),
                root, fields["ziptype"], fields["returnencrypt"], status, procode, remark);
        }
    }
}
