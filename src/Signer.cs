/*
 * Signs and verifies messages with RSA certificates. Both SignBytes and verify first take an MD5
 * digest of the message and pass that digest to SignData or VerifyData with SHA1. A signature
 * therefore only checks out when both sides follow these same two steps. Signatures travel as
 * uppercase hex.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System;

namespace IxroTra
{
  public static class Signer
  {
  	/// <summary>
    /// 报文签名
    /// </summary>
    /// <param name="msg">报文</param>
    /// <param name="pfxfile">商户私钥证书路径</param>
    /// <param name="pwd">商户私钥证书密码</param>
    /// <returns>签名后的报文</returns>
    public  static string SignMsg(string msg, string pfxfile,string pwd)
    {
    	byte[] message = StrUtil.StrToBytes(msg);
    	byte[] signature = SignBytes(message,pfxfile,pwd);
    	return StrUtil.byteToHexStr(signature);      
    }
    
    public static bool VerifyMsg(string msg,string signature,string certfile,bool isEncrypt)
    {
    	// With isEncrypt the message is hex-decoded before checking, otherwise its UTF-8 bytes are
    	// used. The signature is hex in both cases.
    	if(isEncrypt)
    		return verify(certfile,StrUtil.strToToHexByte(msg),StrUtil.strToToHexByte(signature));
    	else
    		return verify(certfile,StrUtil.StrToBytes(msg),StrUtil.strToToHexByte(signature));
    }
    
    public static bool VerifyMsg(byte[] msg,string signature,string certfile)
    {
    	return verify(certfile,msg,StrUtil.strToToHexByte(signature));
    }
    	
    internal static byte[] SignBytes(byte[] message, string keyFile, string passwd)
    {
      try
      {
      	Logger.Log("sign_1");
        if (!File.Exists(keyFile))
          throw new FileNotFoundException("找不到签名文件");
     	      X509Certificate2 cert = new X509Certificate2(keyFile, passwd, X509KeyStorageFlags.Exportable);
        Logger.Log("sign_2");     
        // The private key is cast to RSACryptoServiceProvider, so a pfx whose key uses another
        // provider type fails here and is reported as a signing error.
        RSACryptoServiceProvider rsa =(RSACryptoServiceProvider) cert.PrivateKey;
        Logger.Log("sign_3");     

        byte[] hashedData = GetHashData(message);
        Logger.Log("sign_4");     

        byte[] signedData = rsa.SignData(hashedData, "SHA1");
        Logger.Log("sign_5");     
        return signedData;
      }
      catch (CryptographicException cryptographicException)
      {
        // Every failure, the missing-file case included, comes out as a CryptographicException
        // with a prefixed message and the original kept as inner exception.
        throw new CryptographicException("签名发生错误：" + cryptographicException.Message, cryptographicException);
      }
      catch (Exception ex)
      {
        throw new CryptographicException("签名发生错误：" + ex.Message, ex);
      }
    }
    
    public static byte[] GetHashData(byte[] data)
    {      
        MD5CryptoServiceProvider hasher = new MD5CryptoServiceProvider();
        return hasher.ComputeHash(data);
    }
    
    private static bool verify(string certFile, byte[] message, byte[] signature)
    {
        byte[] hashedData = GetHashData(message);

        X509Certificate2 cert = new X509Certificate2(certFile);
        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
        // Copies only the public parameters into a fresh provider through its XML form.
        rsa.FromXmlString(cert.PublicKey.Key.ToXmlString(false));
        return rsa.VerifyData(hashedData, "SHA1", signature);
    }
 
  }
}
