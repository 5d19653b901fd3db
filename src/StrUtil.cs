/*
 * String helpers for UTF-8 conversion both ways and for hex. byteToHexStr writes two uppercase
 * digits per byte and returns "" for null.
 */
using System;
using System.Text;

namespace IxroTra
{
	//类功能：字符串工具类
	public static class StrUtil
	{
		public static byte[] StrToBytes(string src)
		{
			return Encoding.UTF8.GetBytes(src);
		}
		public static string BytesToStr(byte[] src)
		{
			return Encoding.UTF8.GetString(src);
		}
		
		//字符串转16进制字节数组 
    public static byte[] strToToHexByte(string hexString) 
    {

				// Spaces are removed first, so "0A 1F" becomes {0x0A, 0x1F}. Odd-length input gets
				// a trailing space, so its last pair is the final digit and a space.
				hexString = hexString.Replace(" ", "");

				
				if ((hexString.Length % 2) != 0)

				hexString += " ";

				
				byte[] bytes = new byte[hexString.Length / 2];

				
				for (int i = 0; i < bytes.Length; i++)

				{

				bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);

				}
		  return bytes;
    }
    //字节数组转16进制字符串 
    public static string byteToHexStr(byte[] bytes) 
    {
         
         StringBuilder sb=new StringBuilder();
         if (bytes!=null) 
         {
            for (int i = 0; i < bytes.Length; i++) 
            {
         	   sb.Append(bytes[i].ToString("X2")); 
            }
           
         }
       return sb.ToString(); 
    }
	}
}
