/*
 * Holds a response's packed forms, its signature and its restored text as plain strings. The class
 * only stores these values: no unpacking, decrypting or signature check happens here.
 */
namespace IxroTra
{
    public class ResponseInfo
    {
        private string _bodyZip;//压缩表体

        public string bodyZip {
            get { return _bodyZip; }
            set { _bodyZip = value; }
        }

        private string _bodyEncrypt;//加密表体

        public string bodyEncrypt {
            get { return _bodyEncrypt; }
            set { _bodyEncrypt = value; }
        }

        private string _signature;//签名

        public string signature {
            get { return _signature; }
            set { _signature = value; }
        }

        private string _orignalMsg;//解压解密后的表体原文

        public string orignalMsg {
            get { return _orignalMsg; }
            set { _orignalMsg = value; }
        }

        private string _msg;//响应信息

        public string msg {
            get { return _msg; }
            set { _msg = value; }
        }

    }
}
