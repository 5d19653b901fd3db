/*
 * Carries the header values of one message; MsgReceiver uses signature to verify a body and
 * zipType to decide whether to decompress it. It is a plain holder of public get/set properties
 * with no checks. Only gatewayVersion is set at construction; the rest start at their defaults:
 * null strings, DateTime.MinValue, 0 and false.
 */
using System;

namespace IxroTra
{
	public class MsgHeader
	{
		string _msgType; 
		string _version; 
		string _subNode; 
		DateTime _sendTime; 
		long _msgNo; 
		string _respType; 
		string _zipType; 
		string _respUrl; 
		string _signature; 
		string _gatewayVersion; 
		bool _returnEncrypt; 

		public string msgType
		{
			get { return _msgType; }
			set { _msgType = value; }
		}

		public string version
		{
			get { return _version; }
			set { _version = value; }
		}

		public string subNode
		{
			get { return _subNode; }
			set { _subNode = value; }
		}

		public DateTime sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		public long msgNo
		{
			get { return _msgNo; }
			set { _msgNo = value; }
		}

		public string respType
		{
			get { return _respType; }
			set { _respType = value; }
		}

		public string zipType
		{
			get { return _zipType; }
			set { _zipType = value; }
		}

		public string respUrl
		{
			get { return _respUrl; }
			set { _respUrl = value; }
		}

		public string signature
		{
			get { return _signature; }
			set { _signature = value; }
		}

		public string gatewayVersion
		{
			get { return _gatewayVersion; }
			set { _gatewayVersion = value; }
		}

		public bool returnEncrypt
		{
			get { return _returnEncrypt; }
			set { _returnEncrypt = value; }
		}

		public MsgHeader()
		{
			this.gatewayVersion = "2.0";
		}
	}
}
