/*
 * Settings for receiving a message: verification certificate, decryption pfx and password, and
 * whether the body is encrypted.
 */
namespace IxroTra
{
	public class ReceiveParameters
	{
		public ReceiveParameters()
		{
		}
		
		public  string decryptPfxPath {get;set;}
		public string decryptPfxPwd {get;set;}
		public string schemaPath {get;set;}
		public TransferType transferType {get;set;}
		public string verifyCrtPath {get;set;}
		public bool encryptFlag {get;set;}
	}
}
