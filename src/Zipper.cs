/*
 * Gzip helpers built on SharpZipLib. Both Compress overloads gzip a byte buffer into memory, the
 * string one after UTF-8 encoding. DeCompress inflates gzip bytes back into a byte array.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace IxroTra
{
    public class Zipper
    {
        //压缩
        public static byte[] Compress(string msg)
        {
        	byte[] bytes = StrUtil.StrToBytes(msg);
        	MemoryStream stream = new MemoryStream();
        	using(GZipOutputStream gzip = new GZipOutputStream(stream))
        	{
        		gzip.Write(bytes, 0, bytes.Length);
        		// Finish writes the remaining compressed data and the gzip trailer before ToArray
        		// reads the stream. ToArray runs before the using block disposes it.
        		gzip.Finish();
        		
        		return stream.ToArray();
        	}
        }
        public static byte[] Compress(byte[] bytesMsg)
        {
        	MemoryStream stream = new MemoryStream();
        	using(GZipOutputStream gzip = new GZipOutputStream(stream))
        	{
        		gzip.Write(bytesMsg, 0, bytesMsg.Length);
        		gzip.Finish();
        		
        		return stream.ToArray();
        	}
        }
    	public static byte[] DeCompress(byte[] msg)
        {
            // Reads in 4 KB chunks until Read returns 0, appending each chunk, so the output size
            // is not limited by the buffer.
            byte[] buf = new byte[1024 * 4];
            Stream gzi = new GZipInputStream(new MemoryStream(msg));
            MemoryStream stream = new MemoryStream();
            while (true)
            {
                int size = gzi.Read(buf, 0, buf.Length);
                if (size > 0)
                {
                    stream.Write(buf, 0, size);
                }
                else
                {
                    break;
                }
            }
            gzi.Close();
			byte[] bytes = stream.ToArray();
            stream.Close();
            return bytes;
        }
    }
}
