/*
 * Turns a received message body back into an entity. The Base64 text is decoded and its signature
 * checked, then it is decrypted if the receive parameters ask for it, decompressed if the header
 * says so, turned into a string and parsed. ParseMsgBody reads both the header and the parameters,
 * so the constructor must be given both.
 */
using System;
using IxroTra.Entity;

namespace IxroTra
{
	public class MsgReceiver
	{
		MsgHeader _header; 
		ITransEntity _entity;
		ReceiveParameters _receiveParameters;


		public MsgHeader header
		{
			get { return _header; }
			set { _header = value; }

		}

		public ITransEntity entity
		{
			get { return _entity; }
			set { _entity = value; }

		}

		public ReceiveParameters receiveParameters
		{
			get { return _receiveParameters; }
			set { _receiveParameters = value; }

		}

		public MsgReceiver(MsgHeader header, ReceiveParameters receiveParm)
		{
			this.header = header;
			this.receiveParameters = receiveParm;
		}

		/// <summary>
		/// 解析报文体
		/// </summary>
		/// <param name="msgBody">被Base64转码的压缩、加密的原始通讯报文</param>
		/// <returns>ITransEntity</returns>
		public ITransEntity ParseMsgBody(string msgBody)
		{
			// Base64解码
			byte[] buffer = Convert.FromBase64String(msgBody);

			//验证报文体签名
			if (!Signer.VerifyMsg(buffer, header.signature, receiveParameters.verifyCrtPath))
			{
				// The signature is checked over the bytes exactly as received, before decryption
				// and decompression, so the check covers the encrypted, compressed form; any
				// failure stops here with nothing decoded further.
				throw new Exception("验证报文签名失败");
			}

			byte[] decryptData;

			// 解密
			if (receiveParameters.encryptFlag)
			{
				decryptData = Encryptor.Decrypt(buffer, receiveParameters.decryptPfxPath, receiveParameters.decryptPfxPwd);
			}
			else
			{
				decryptData = buffer;
			}

			// 解压缩
			if (header.zipType == "1")
			{
				// Decompression happens only for the exact string 1; null or any other value
				// leaves the data as it is.
				decryptData = Zipper.DeCompress(decryptData);
			}

			// 将原始通讯报文字节数组转换为字符串
			string msg = StrUtil.BytesToStr(decryptData);

			// The entity set on this receiver reads the message; without one it is an AcctVerifyEntity.
			ITransEntity entity = this.entity ?? new AcctVerifyEntity();
			// The result is whatever FromMsgString returns; for FundProcApplyEntity that is a
			// fresh object, and the entity set on this receiver is left unchanged.
			return entity.FromMsgString(msg);
		}
	}
}
